/*
 * Drives a draggable sponge. After a slide-in it follows the mouse, and on each drag frame it
 * casts a ray to find a spot tagged "Water" and feeds that spot's C_Spots progress until the spot
 * reports done and is hidden. Releasing the sponge glides it back along the return curves, and
 * five cleared spots send it off and move the washing aircraft to its next instrument. StartGame
 * must run first: it resets the count and starts the slide-in that records the rest pose.
 */
using UnityEngine;
using System.Collections;

public class C_CleaningInstrument : MonoBehaviour
{
    [SerializeField] private C_WashingAircraft c_washingAircraft;
    [SerializeField] private C_Arrows c_arrows;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private GameObject[] mh_mud;
    [SerializeField] private AnimationCurve ac_xPosStart;
    [SerializeField] private AnimationCurve ac_scaleStart;
    [SerializeField] private AnimationCurve ac_scaleDone;
    [SerializeField] private AnimationCurve ac_returnX;
    [SerializeField] private AnimationCurve ac_returnY;
    [SerializeField] private AnimationCurve mac_SpotProgress; 
    [SerializeField] private BoxCollider mh_boxCollider;
    private Vector3 _pos;
    /// <summary>
    /// Spots cleared this round. It is compared to 5 only after a return glide, so the stage ends
    /// on the release that follows the fifth spot.
    /// </summary>
    private int _count;
    private RaycastHit m_hit;

    public void StartGame()
    {
        C_Audio.f_SetPeriod(52, 0.68f);
        transform.localPosition = new Vector3(0.23f, 0.4f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        _count = 0;
        mh_boxCollider.enabled = true;
        StartCoroutine("IEActivInstrument");
    }

    private void OnMouseDown()
    {
        // With its own collider off, the sponge can't be clicked again mid-drag and the drag
        // raycast can't stop on it. Stopping IEReturn keeps an unfinished glide from pulling
        // against the drag.
        mh_boxCollider.enabled = false;
        StopCoroutine("IEReturn");
        c_arrows.DiectivArrow();
        C_Audio.f_PlayOneShot(26);
        C_Audio.f_SetPeriod(52, 0.68f);
    }

    private void OnMouseDrag()
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _pos.z = 4;
        transform.position = _pos;
        // The ray starts at the camera's depth, 0.21 units above the cursor, and points forward.
        // Only its nearest hit within 15 units is tested for the tag.
        if (Physics.Raycast(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
            Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.21f, Camera.main.transform.position.z), 
            Vector3.forward,
            out m_hit, 15f))
        {
            if (m_hit.collider.CompareTag("Water"))
            {
                C_Audio.f_PlayPeriod();
                // A true result means the spot is finished, so the looped sound stops and the spot
                // is counted and hidden.
                if (m_hit.collider.GetComponent<C_Spots>().f_SetProgress(mac_SpotProgress))
                {
                    C_Audio.f_StopPeriod();
                    Clear();
                    m_hit.collider.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Clear()
    {
        _count++;
        c_particle.ActivParticle(new Vector3(transform.position.x, transform.position.y + 0.2f,
            transform.position.z), 0.1f);
    }

    private void OnMouseUp()
    {
        mh_boxCollider.enabled = true;
        StartCoroutine("IEReturn");
    }

    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(26);
        // Key 0 of each return curve becomes the release point, so the glide starts where the
        // sponge was let go. The step rises 2 per second, giving a glide of about 0.5 s.
        Keyframe _xPos = new Keyframe(0,transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        float _step = 0f;
        while (_step < 1)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), 
                ac_returnY.Evaluate(_step), 0);
            yield return null;
        }
        if (_count == 5)
        {
            // The leaving sponge can't be grabbed, so the stage hands on once.
            mh_boxCollider.enabled = false;
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            StartCoroutine("IEDone");
        }
    }

    private IEnumerator IEActivInstrument()
    {
        var _step = 0f;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step),
                ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }
        // The pose reached at the end of the slide-in becomes key 1 of the return curves, which is
        // the point every later glide ends at.
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        c_arrows.ActivArrow(mh_mud);
    }

    private IEnumerator IEDone()
    {
        c_washingAircraft.NextInstrument();
        var _step = 1f;
        while (_step > 0f)
        {
            // The step runs from 1 down to 0 at 0.8 per second, about 1.25 s, so the sponge
            // retraces its entry path while shrinking along ac_scaleDone.
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step),
                ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}

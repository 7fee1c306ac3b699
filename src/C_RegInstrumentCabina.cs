/*
 * Runs the cleaning cloth of the cabin task. StartGame resets both mud patches to full alpha,
 * places the cloth and slides it in, then arrows point at the mud. The player can drag it at any
 * time. After about a second of contact with a patch, the cloth calls that patch's Clear whenever
 * _time climbs back past 1 and the cloth has moved on both axes since the last Clear. On release,
 * IEReturn brings the cloth home, and once two patches have called Count it hands on to the next
 * tool and slides out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_RegInstrumentCabina : MonoBehaviour
{
    [SerializeField]
    private C_CabinaController c_cabinaController;
    [SerializeField]
    private C_MudCabine[] c_mudCabina;
    [SerializeField]
    private GameObject[] mh_mudCabina;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private AnimationCurve ac_xPosStart;
    [SerializeField]
    private AnimationCurve ac_scaleStart;
    [SerializeField]
    private AnimationCurve ac_scaleDone;
    [SerializeField]
    private AnimationCurve ac_returnX;
    [SerializeField]
    private AnimationCurve ac_returnY;
    [SerializeField]
    private C_Particle c_particle;

    private float _step;
    private float _time;
    private int _count;
    /// <summary>
    /// Local position at the last Clear; the cloth must differ from it on both x and y before the
    /// next Clear, so holding still does not clean.
    /// </summary>
    private Vector3 _pos;
    private bool _activSaund;


    public void StartGame()
    {
        C_Audio.f_SetPeriod(65, 3.21f);
        transform.localPosition = new Vector3(.235f, .565f, -3.1f);
        transform.localScale = new Vector3(.7f, .7f, 1);
        mh_mudCabina[0].SetActive(true);
        mh_mudCabina[1].SetActive(true);

        c_mudCabina[0].StartGame();
        c_mudCabina[1].StartGame();
        _count = 0;
        _activSaund = false;
        // The collider is turned back on here because the final slide-out turns it off.
        GetComponent<BoxCollider>().enabled = true;
        StartCoroutine("IEActivGame");
    }
    public void Count(Vector3 pos)
    {
        _count += 1;
        c_particle.ActivParticle(pos, -.5f);
    }


    private void OnMouseDown()
    {
        _time = 0;
        // A click stops a return that is still running, so the cloth can be grabbed partway back.
        StopCoroutine("IEReturn");
        c_arrows.DiectivArrow();
        C_Audio.f_SetPeriod(65, 3.21f);
        C_Audio.f_PlayOneShot(26);
    }
    private void OnMouseDrag()
    {
        Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _pos.z = 7;
        transform.position = _pos;
    }
    private void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
        _activSaund = false;
        StartCoroutine("IEReturn");
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Mud"))
        {
            C_Audio.f_PlayPeriod();
            _time += 1 * Time.deltaTime;
            if (_time > 1)
            {
                if (_pos.x != transform.localPosition.x)
                {
                    if (_pos.y != transform.localPosition.y)
                    {
                        other.gameObject.GetComponent<C_MudCabine>().Clear();
                        // Resetting to 0.9 rather than 0 spaces Clear calls by about 0.1 s of
                        // contact. At 60 frames per second _time goes from 0.9 to about 1.017 in 7
                        // frames, and each Clear removes only about 0.017 alpha. A patch therefore
                        // needs about 60 Clears, roughly seven more seconds of moving contact.
                        _time = .9f;
                        _pos = transform.localPosition;
                    }
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Mud"))
        {
            C_Audio.f_StopPeriod();
            C_Audio.f_SetPeriod(65, 3.21f);
            _activSaund = false;
        }
    }


    private IEnumerator IEActivGame()
    {
        C_Audio.f_PlayOneShot(26);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), .565f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }
        // The resting spot after the slide-in becomes key 1 of both return curves, so every return
        // ends here.
        var _xPos = new Keyframe(1, transform.localPosition.x);
        var _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        // The mud objects themselves are the arrow targets; cleared patches are deactivated, not
        // removed from this array.
        c_arrows.ActivArrow(mh_mudCabina);
    }
    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(26);
        // Key 0 takes the release point, so the return starts where the cloth was dropped and
        // lasts about half a second.
        var _xPos = new Keyframe(0, transform.localPosition.x);
        var _yPos = new Keyframe(0, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        _step = 0;
        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
            yield return null;
        }
        // This is checked only after a return finishes, so the hand-off waits until the player
        // releases the cloth after the second patch is cleared.
        if (_count == 2)
        {
            // The leaving cloth can't be grabbed, so its slide-out runs to the end and hands on
            // once.
            GetComponent<BoxCollider>().enabled = false;
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            c_cabinaController.NextInstrument();
            _step = 1;
            while (_step > 0)
            {
                _step -= .8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), .565f, -3.1f);
                // The exit plays ac_xPosStart backwards for x while the size comes from
                // ac_scaleDone, over about 1.25 seconds.
                transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);
                yield return null;
            }
            gameObject.SetActive(false);
        }
    }
}

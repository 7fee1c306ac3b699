/*
 * Brings the shower in, lets the player drag it, glides it back on release, and takes it out once
 * enough bubbles have reported. StartGame resets it and runs IEActivInstrument, which slides and
 * grows the shower in along the start curves, stores its resting spot as the last keys of the
 * return curves, and points the arrows at the aircraft. A press sets _activ and turns the drop
 * collider on. A release turns that collider off and starts IEReturn, which glides the shower back
 * to rest and clears _activ. IEDone starts from AddCount while the shower is at rest, or at the
 * end of a return if the count was reached meanwhile.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The shower in the aircraft-washing stage. While it is dragged its water drops pop the soap
/// bubbles; once every bubble is gone it leaves and the stage ends.
/// </summary>
public class C_ShowerInstrument : MonoBehaviour
{
    [SerializeField] private C_WashingAircraft c_washingAircraft;
    [SerializeField] private C_Arrows c_arrows;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private GameObject mh_aircraft;
    [SerializeField] private BoxCollider mh_boxCollider;
    [SerializeField] private BoxCollider mh_dropCollider;
    [SerializeField] private AnimationCurve ac_xPosStart;
    [SerializeField] private AnimationCurve ac_scaleStart;
    [SerializeField] private AnimationCurve ac_scaleDone;
    [SerializeField] private AnimationCurve ac_returnX;
    [SerializeField] private AnimationCurve ac_returnY;
    /// <summary>
    /// Must equal the number of the washcloth's bubbles.
    /// </summary>
    [SerializeField] private int _countBuble;
    private Vector3 _pos;
    private int _count;
    private bool _activ;

    public void StartGame()
    {
        C_Audio.f_SetPeriod(54, 1f);
        transform.localPosition = new Vector3(0.23f, 0.4f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        mh_boxCollider.enabled = true;
        mh_dropCollider.enabled = false;
        _count = 0;
        _activ = false;
        StartCoroutine("IEActivInstrument");
    }

    /// <summary>
    /// Called by each bubble once it has shrunk away.
    /// </summary>
    public void AddCount()
    {
        _count++;
        // A bubble popped while the shower is held or returning is checked when the return ends.
        if (_count == _countBuble && !_activ)
        {
            StartCoroutine("IEDone");
        }
    }

    private void OnMouseDown()
    {
        StopCoroutine("IEReturn");
        // _activ stays true until a return ends, so a bubble that pops now leaves the finish check
        // to IEReturn.
        _activ = true;
        mh_dropCollider.enabled = true;
        c_arrows.DiectivArrow();
        C_Audio.f_PlayOneShot(26);
        C_Audio.f_SetPeriod(54, 1f);
    }

    private void OnMouseDrag()
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The depth from the pointer is replaced by a fixed world z of 4.
        _pos.z = 4;
        transform.position = _pos;
        C_Audio.f_PlayPeriod();
    }

    private void OnMouseUp()
    {
        mh_dropCollider.enabled = false;
        C_Audio.f_StopPeriod();
        // Started by name so that the StopCoroutine("IEReturn") of a new press can stop it, since
        // Unity stops by name only coroutines that were started by name.
        StartCoroutine("IEReturn");
    }

    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(26);
        // Key 0 of the return curves becomes the released spot, and key 1 was set to the resting
        // spot when the shower came in; released at x 1.2, x runs from 1.2 to the resting x.
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        float _step = 0f;
        while (_step < 1)
        {
            // At 2 per second the return takes about half a second, about 30 frames at 60 fps.
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step),
                ac_returnY.Evaluate(_step), -3.1f);
            yield return null;
        }
        _activ = false;
        if (_count == _countBuble)
        {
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
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        c_arrows.ActivArrow(mh_aircraft);
    }

    private IEnumerator IEDone()
    {
        // The collider goes off so the shower cannot be grabbed while it leaves.
        mh_boxCollider.enabled = false;
        C_Audio.f_PlayOneShot(13);
        c_particle.NextPlayer();
        c_washingAircraft.NextInstrument();
        var _step = 1f;
        while (_step > 0f)
        {
            // This runs the entry curve backwards at 0.8 per second, about 1.25 seconds, so the
            // shower leaves the way it came while ac_scaleDone sets its size.
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step),
                ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}

/*
 * Runs the draggable wrench of the cabin task. StartGame fills l_arrowParen with the bolts and
 * slides the wrench in; once it is in place, arrows point at the bolts and dragging is allowed.
 * Holding the wrench over a bolt for more than a second calls that bolt's SetBolt, which calls
 * Count back. Count removes the bolt and restarts the wrench from x -1. Releasing a drag plays
 * IEReturn, which carries the wrench back to the spot recorded at the end of the slide-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_BoltInstrument : MonoBehaviour
{
    [SerializeField]
    private C_CabinaController c_cabinaController;
    [SerializeField]
    private GameObject[] mh_bolt;
    [SerializeField]
    private C_Bolt[] c_bolt;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private AnimationCurve ac_move;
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

    /// <summary>
    /// Holds the bolts not yet set; it is handed to the arrows each time the wrench becomes usable.
    /// </summary>
    List<GameObject> l_arrowParen = new List<GameObject>();
    private float _step;
    private float _time;
    /// <summary>
    /// Counts set bolts; the hand-off to the next tool happens only when it equals exactly 5.
    /// </summary>
    private int _count;
    private bool _activ;
    /// <summary>
    /// True while IEReturn carries the wrench back, so a click during the return can grab it at
    /// once.
    /// </summary>
    private bool _return;


    public void StartGame()
    {
        transform.localPosition = new Vector3(-1, 0, 0);
        _time = 0;
        _activ = false;
        for (int i = 0; i < mh_bolt.Length; i++)
        {
            l_arrowParen.Add(mh_bolt[i]);
        }
        // Dragging stays off until this slide-in finishes and sets _activ.
        StartCoroutine("IEActivGame");
    }
    public void Count(GameObject obj)
    {
        c_arrows.DiectivArrow();

        // Taking the set bolt out of the list keeps the arrows from pointing at it again.
        l_arrowParen.Remove(obj);
        _count += 1;
        c_particle.ActivParticle(transform.position, 0.1f);
        _activ = false;
        _return = false;
        // This cancels a return or slide-in that may still be running, so only IEReloadet moves
        // the wrench afterwards.
        StopAllCoroutines();
        transform.localPosition = new Vector3(-1, 0, 0);
        StartCoroutine("IEReloadet");
    }

    private void OnMouseDown()
    {
        _time = 0;
        C_Audio.f_PlayOneShot(66);
        // Stopped by name, which only works because IEReturn is started by name. A return cut
        // short hands the wrench back at once.
        StopCoroutine("IEReturn");
        if (_return)
        {
            _return = false;
            _activ = true;
        }
    }
    private void OnMouseDrag()
    {
        if (_activ)
        {
            Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is fixed at 7, so the wrench stays on one depth plane while it follows the cursor.
            _pos.z = 7;
            transform.position = _pos;
        }
    }
    private void OnMouseUp()
    {
        if (_activ)
        {
            StartCoroutine("IEReturn");
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Bolt"))
        {
            // _time grows only while over a bolt and is cleared on exit or click; at 60 frames per
            // second it passes 1 after about 61 frames, and the bolt is set.
            _time += 1 * Time.deltaTime;
            if(_time > 1)
            {
                other.gameObject.GetComponent<C_Bolt>().SetBolt();
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Bolt"))
        {
            _time = 0;
        }
    }


    private IEnumerator IEActivGame()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += .8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.16f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }
        // The resting spot reached by the slide-in becomes key 1 of both return curves, so every
        // later return ends here.
        var _xPos = new Keyframe(1, transform.localPosition.x);
        var _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        c_arrows.ActivArrow(l_arrowParen.ToArray());
        _activ = true;
    }
    private IEnumerator IEReloadet()
    {
        _activ = false;
        _step = 0;
        while (_step < 1)
        {
            _step += Time.deltaTime;
            // The reload slide lasts about one second, with x from ac_move at fixed y 0.16 and z
            // 0.
            transform.localPosition = new Vector3(ac_move.Evaluate(_step), 0.16f, 0);
            yield return null;
        }
        // The fifth set bolt ends the wrench stage; otherwise dragging resumes, with arrows for
        // the bolts left.
        if(_count == 5)
        {
            c_cabinaController.NextInstrument();
            // Playing the start curves from 1 back to 0 slides and shrinks the wrench out the way
            // it came in, over about 1.25 seconds.
            _step = 1;
            while (_step > 0)
            {
                _step -= .8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.16f, -3.1f);
                transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
                yield return null;
            }
            gameObject.SetActive(false);
        }
        else
        {
            _activ = true;
            c_arrows.ActivArrow(l_arrowParen.ToArray());
        }
    }
    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(66);
        _activ = false;
        _return = true;
        // Key 0 takes the release point, so the return begins where the player let go; at speed 2
        // it lasts about half a second.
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
        _return = false;
        _activ = true;
    }
}

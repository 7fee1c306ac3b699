/*
 * Slides four icons in and out horizontally. StartGame resets the border and puts each icon at its
 * startPos. ActivIcons runs a pass forward over the curves and DiectivIcons runs the same pass
 * backward. In each frame of a pass, icon i moves to the x that ac_icon[i] gives for the current
 * _step, keeping startPos[i].y and z 0.
 */
using UnityEngine;
using System.Collections;

public class C_IconMoved : MonoBehaviour {

    [SerializeField] C_BorderAuto c_borderAuto;

    [SerializeField] Transform[] mh_icon;
    [SerializeField] AnimationCurve[] ac_icon;
    [SerializeField] [Range(0,2)] float _speed;

    public Vector3[] startPos;

    private float _step;
	public void StartGame () {

        c_borderAuto.StartGame ();

        // Indices 0 to 3 of mh_icon, startPos and ac_icon are used throughout, so each needs at
        // least four entries.
        mh_icon[0].localPosition = startPos[0];
        mh_icon[1].localPosition = startPos[1];
        mh_icon[2].localPosition = startPos[2];
        mh_icon[3].localPosition = startPos[3];
    }

    public void ActivIcons () {

        // Stopping all coroutines first cancels an unfinished opposite slide, so the two passes
        // never move the icons at once.
        StopAllCoroutines ();
        StartCoroutine ("IEActivIcons");
    }

    private IEnumerator IEActivIcons () {

        C_Audio.f_PlayOneShot(26);

        _step = 0;
        while (_step < 1) {

            // A pass lasts about 1/_speed seconds, for example 0.5 s at _speed 2; at _speed 0 the
            // step never advances and the loop runs until stopped.
            _step += _speed * Time.deltaTime;

            mh_icon[0].localPosition = new Vector3 (ac_icon [0].Evaluate (_step), startPos [0].y, 0);
            mh_icon[1].localPosition = new Vector3 (ac_icon [1].Evaluate (_step), startPos [1].y, 0);
            mh_icon[2].localPosition = new Vector3 (ac_icon [2].Evaluate (_step), startPos [2].y, 0);
            mh_icon[3].localPosition = new Vector3 (ac_icon [3].Evaluate (_step), startPos [3].y, 0);
            yield return null;
        }
    }

    public void DiectivIcons () {
        StopAllCoroutines ();
        StartCoroutine ("IEDiectivIcons");
    }

    private IEnumerator IEDiectivIcons ()
    {
        C_Audio.f_PlayOneShot (26);

        // Running _step from 1 down to 0 replays the curves in reverse, taking the icons back to
        // the curve values at 0.
        _step = 1;
        while(_step > 0) {
             _step -= _speed * Time.deltaTime;

             mh_icon[0].localPosition = new Vector3 (ac_icon[0].Evaluate (_step), startPos[0].y,0);
             mh_icon[1].localPosition = new Vector3 (ac_icon[1].Evaluate (_step), startPos[1].y,0);
             mh_icon[2].localPosition = new Vector3 (ac_icon[2].Evaluate (_step), startPos[2].y,0);
             mh_icon[3].localPosition = new Vector3 (ac_icon[3].Evaluate (_step), startPos[3].y,0);
             yield return null;
        }
    }

}

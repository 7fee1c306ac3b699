/*
 * Parks a set of arrow markers over target objects and bobs them up and down. ActivArrow parents
 * arrows to the targets and calls Restart. Restart's coroutine drives every arrow's height along
 * ac_activ for about one second and then restarts itself. The loop runs until DiectivArrow stops
 * it and StartGame returns each arrow to mh_parentStart.
 */
using UnityEngine;
using System.Collections;

public class C_Arrows : MonoBehaviour {

    [SerializeField] Transform[] mh_arrow;
    [SerializeField] GameObject mh_parentStart;
    [SerializeField] AnimationCurve ac_activ;
    private int _count;

    private float _step;

    public void StartGame () {


        // Local zero under mh_parentStart is the parked position for arrows that no target uses.
        for (int a = 0; a < mh_arrow.Length; a++) {
                mh_arrow[a].parent = mh_parentStart.transform;
                mh_arrow[a].localPosition = new Vector3(0,0,0);
        
        }
    }
	
	public void ActivArrow (GameObject[] parrent) {

              // Arrow a goes to target a, so parrent must not have more entries than mh_arrow.
              _count  = parrent.Length; 

        for (int a = 0; a < _count; a++){
            mh_arrow[a].parent = parrent[a].transform;
            // Only z is kept from the old local position; x is centred on the new parent and y
            // starts 0.5 above it.
            mh_arrow[a].localPosition = new Vector3(0,0.5f, mh_arrow[a].localPosition.z );
        }
            Restart ();
	}

    public void ActivArrow(GameObject parrent)
    {

        // The single-target form always uses arrow 0.
        _count = 0;

            mh_arrow[0].parent = parrent.transform;
            mh_arrow[0].localPosition = new Vector3 (0, 0.5f, mh_arrow[0].localPosition.z);
    

        Restart();
    }

    public void DiectivArrow(){
        StopCoroutine ("IEActivArrow");

        StartGame ();
    }

	private void Restart () {

        // Started by name so that DiectivArrow's StopCoroutine("IEActivArrow") can stop it.
        StartCoroutine ("IEActivArrow");
	}

	private IEnumerator IEActivArrow ()
    {
        _step = 0;

        while (_step < 1) {
            // _step gains deltaTime each frame, so a pass reaches 1 after about one second at any
            // frame rate.
            _step += 1 * Time.deltaTime;

            // Indices 0 to 11 are written every frame, so mh_arrow needs at least twelve entries;
            // all of them take the same curve height and bob in step.
            mh_arrow[0].localPosition = new Vector3(0, ac_activ.Evaluate(_step), mh_arrow[0].localPosition.z );
            mh_arrow[1].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[1].localPosition.z);
            mh_arrow[2].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[2].localPosition.z);
            mh_arrow[3].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[3].localPosition.z);
            mh_arrow[4].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[4].localPosition.z);
            mh_arrow[5].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[5].localPosition.z);
            mh_arrow[6].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[6].localPosition.z);
            mh_arrow[7].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[7].localPosition.z);
            mh_arrow[8].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[8].localPosition.z);

            mh_arrow[9].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[9].localPosition.z);
            mh_arrow[10].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[10].localPosition.z);
            mh_arrow[11].localPosition = new Vector3 (0, ac_activ.Evaluate (_step), mh_arrow[11].localPosition.z);

            yield return null;
        }

        // Calling Restart at the end begins a fresh pass, so the bobbing repeats until stopped.
        Restart ();
    }



}

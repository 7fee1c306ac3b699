/*
 * Each banknote in the cash-register task rises to a staggered spot when activated, then can be
 * dragged onto a target. A release over an object named nameBanknotes settles the note into the
 * used pile and reports to C_Kassa; any other release glides it back. IEMove writes the resting
 * point into the end key of the return curves, and IEReturn writes the release point into their
 * start key, so a return always runs from the drop point to the last resting point. _activ gates
 * all mouse handling and is false while any animation plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Banknotes : MonoBehaviour
{
    /// <summary>
    /// Told once for each note that lands on its target; it counts down the notes still to place.
    /// </summary>
    [SerializeField]
    private C_Kassa c_kassa;

    [SerializeField]
    private GameObject mh_parent;
    [SerializeField]
    private BoxCollider mb_boxCollider;
    [SerializeField]
    private GameObject mh_usedParent;

    [SerializeField]
    private AnimationCurve ac_startMove;
    [SerializeField]
    private AnimationCurve ac_sizeScaler;
    [SerializeField]
    private AnimationCurve ac_rotate;

    [SerializeField]
    private AnimationCurve ac_returnX;
    [SerializeField]
    private AnimationCurve ac_returnY;

    /// <summary>
    /// True only while the note rests and may be grabbed; cleared on reset and during the return
    /// and done animations.
    /// </summary>
    bool _activ;

    /// <summary>
    /// Resting x and z from Activ; y comes from ac_startMove instead, and z is restored after a
    /// drag.
    /// </summary>
    Vector3 _startPos;

    public string nameBanknotes = string.Empty;

    /// <summary>
    /// Puts the note back on the stack in its idle state without starting any motion; a random z
    /// component of up to 0.2 gives the pile a loose tilt.
    /// </summary>
    public void StartGame()
    {
        StopAllCoroutines();

        transform.parent = mh_parent.transform;

        mb_boxCollider.enabled = true;

        transform.localScale = new Vector3(0.8f, 0.8f, 1);
        transform.localRotation = new Quaternion(0,0, Random.Range(-0.2f, 0.2f), 1);
        transform.localPosition = new Vector3(0.85f, 2.5f, 0);

        _activ = false;
    }

    public void Activ(float xPos, float yPos)
    {
        StopAllCoroutines();

        transform.parent = mh_parent.transform;


        mb_boxCollider.enabled = true;

        transform.localScale = new Vector3(0.8f, 0.8f, 1);
        transform.localRotation = new Quaternion(0, 0, Random.Range(-0.2f, 0.2f), 1);
        transform.localPosition = new Vector3(0.85f, 2.5f, 0);

        _activ = false;

        // yPos is stored as z: the note later rises in local y while keeping these x and z.
        _startPos = new Vector3(xPos, 0, yPos);

        StartCoroutine("IEMove");
    }

    private void OnMouseDown()
    {
        if (_activ)
        {
            C_Audio.f_PlayOneShot(23);
            // Stopping coroutines here halts a return still in progress, so the note can be caught
            // mid-flight.
            StopAllCoroutines();
        }
    }

    private void OnMouseDrag()
    {
        if (_activ)
        {
            Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _pos.z = 2;
            transform.position = _pos;

            transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
    }

    private void OnMouseUp()
    {
        if (_activ)
        {
            StopCoroutine("IEMove");
            transform.localScale = new Vector3(0.8f, 0.8f, 1);
            // The collider goes off before the raycast so the ray from the cursor passes this note
            // and hits what lies under it.
            mb_boxCollider.enabled = false;

            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(_ray, out hit, 20f))
            {
                // Only an exact name match counts; a different object, or no hit within 20 units,
                // sends the note back.
                if(hit.collider.gameObject.name == nameBanknotes)
                {
                    StartCoroutine("IEDone");
                }
                else
                {
                    StartCoroutine("IEReturn");
                }
            }
            else
            {
                StartCoroutine("IEReturn");
            }
        }
    }

    IEnumerator IEMove()
    {
        float _step = 0;

        while(_step < 1)
        {
            // 1.5 per second, so the rise lasts about 0.67 s.
            _step += 1.5f * Time.deltaTime;
            transform.localPosition = new Vector3(_startPos.x, ac_startMove.Evaluate(_step), _startPos.z);
            yield return null;
        }

        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);

        // Key 1 is the end of the return path, so later returns come back to this spot.
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);

        _activ = true;
    }

    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(25);

        _activ = false;

        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);

        // Key 0 becomes the drop point, so the curves run from here at step 0 to the resting point
        // at step 1, in about 0.5 s.
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);

        float _step = 0;

        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;

            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), transform.localPosition.z);

            yield return null;
        }

        // The drag forced world z to 2; this restores the stacking depth set by Activ.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, _startPos.z);

        _activ = true;
        mb_boxCollider.enabled = true;
    }

    IEnumerator IEDone()
    {
        C_Audio.f_PlayOneShot(24);

        _activ = false;
        mb_boxCollider.enabled = false;
        float _step = 0;
        // Reparented with its collider left off, so a placed note cannot be picked up again.
        transform.parent = mh_usedParent.transform;

        transform.localPosition = new Vector3(0, 0, -0.2f);

        Keyframe _zRot = new Keyframe(0, transform.localRotation.z);

        // Starting the spin from the current tilt avoids a jump at step 0.
        ac_rotate.MoveKey(0, _zRot);

        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;

            transform.localScale = new Vector3(ac_sizeScaler.Evaluate(_step), ac_sizeScaler.Evaluate(_step), 1);

            transform.localRotation = new Quaternion(0, 0, ac_rotate.Evaluate(_step), 1);

            yield return null;
        }

        transform.localPosition = new Vector3(0, 0, -0.04f);

        // Reported only after the roughly one-second shrink and spin ends.
        c_kassa.Count();
    }
}

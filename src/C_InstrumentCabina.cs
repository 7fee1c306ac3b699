/*
 * Handles one tool icon in the cabin selection panel. StartGame shows it locked, with the done
 * mark hidden at zero scale. Activ turns on its collider and removes the lock. A click reports
 * idInstrument to the cabin controller and hides the tool picture. UsedInstrument turns the
 * collider off again and, after about 1.25 seconds, shows the picture and grows the done mark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_InstrumentCabina : MonoBehaviour
{
    [SerializeField]
    private C_CabinaController c_cabinaController;
    [SerializeField]
    private BoxCollider mh_boxCollider;
    [SerializeField]
    private GameObject mh_iconsDone, mh_close, mh_instrument;
    [SerializeField]
    private AnimationCurve ac_scaleIcon;

    /// <summary>
    /// Passed to ActivInstrument on click, so it must match a case of the cabin controller's switch
    /// (0, 1 or 2).
    /// </summary>
    public int idInstrument;




    public void StartGame()
    {
        mh_instrument.SetActive(true);
        mh_boxCollider.enabled = false;
        mh_iconsDone.SetActive(false);
        mh_close.SetActive(true);
        // Zero x and y scale keep the done mark invisible until the scale curve grows it.
        mh_iconsDone.transform.localScale = new Vector3(0, 0, 1);
    }
    public void Activ()
    {
        mh_boxCollider.enabled = true;
        mh_close.SetActive(false);
    }
    public void UsedInstrument()
    {
        mh_boxCollider.enabled = false;
        StartCoroutine("IEUsedInstrument");
    }

    private void OnMouseDown()
    {
        C_Audio.f_PlayOneShot(37);
        // Clicks arrive only while the collider is on, that is between Activ and UsedInstrument.
        c_cabinaController.ActivInstrument(idInstrument);
        mh_instrument.SetActive(false);
    }
    private IEnumerator IEUsedInstrument()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += .8f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(19);
        mh_iconsDone.SetActive(true);
        mh_instrument.SetActive(true);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_iconsDone.transform.localScale = new Vector3(ac_scaleIcon.Evaluate(_step), ac_scaleIcon.Evaluate(_step), 1);
            yield return null;
        }
    }
}

/*
 * Runs the cabin repair stage. ActivGame resets the panels, hides the three tools and unlocks the
 * first tool icon, then after a one-second pause plays the panel curves forward. Clicking an icon
 * calls ActivInstrument, which shows and starts the matching tool while the panels play backward.
 * NextInstrument marks the current icon done, unlocks the next one and plays the panels forward
 * again. DoneWorkInstrument marks the current icon and raises the tumbler after a panel round
 * trip, and DiectivTumbler lowers it and starts the lever. Every animation here writes the shared
 * _step field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_CabinaController : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_BorderAuto[] c_borderAuto;
    [SerializeField]
    private C_InstrumentCabina[] c_instrumentCabina;
    [SerializeField]
    private GameObject[] mh_instrument;
    [SerializeField]
    private C_RegInstrumentCabina c_regInstrument;
    [SerializeField]
    private C_BoltInstrument c_boltInstrument;
    [SerializeField]
    private C_Screwdriver c_screwdriver;
    [SerializeField]
    private Transform[] mh_instrumentSelection;
    [SerializeField]
    private Transform mh_tumblerTransform;
    [SerializeField]
    private C_TumblerController c_tumblerController;
    [SerializeField]
    private C_Ruchag c_ruchag;
    [SerializeField]
    private C_Road c_road;
    [SerializeField]
    private AnimationCurve[] ac_moveSelection;
    [SerializeField]
    private AnimationCurve ac_tumblerMuved;


    private float _step;
    /// <summary>
    /// Index of the tool in use, set by ActivInstrument; NextInstrument reads the icon at
    /// _idInstrument + 1, which must exist.
    /// </summary>
    private int _idInstrument;


    public void StartGame()
    {
        // Three icons are prepared, so c_instrumentCabina must hold at least three.
        for (int i = 0; i < 3; i++) c_instrumentCabina[i].StartGame();
    }
    public void ActivGame()
    {
        c_borderAuto[0].StartGame();
        c_borderAuto[1].StartGame();
        // Panels start at x -2.5, and each keeps its fixed height (0.71, 0.32, -0.08) in every
        // panel animation below.
        mh_instrumentSelection[0].localPosition = new Vector3(-2.5f, 0.71f, 0);
        mh_instrumentSelection[1].localPosition = new Vector3(-2.5f, 0.32f, 0);
        mh_instrumentSelection[2].localPosition = new Vector3(-2.5f, -0.08f, 0);
        mh_tumblerTransform.localPosition = new Vector3(0, 2, -6);
        mh_instrument[0].SetActive(false);
        mh_instrument[1].SetActive(false);
        mh_instrument[2].SetActive(false);
        c_tumblerController.StartGame();
        c_ruchag.StartGame();
        // Only the first icon is unlocked here; the others open one at a time through
        // NextInstrument.
        c_instrumentCabina[0].Activ();
        StartCoroutine("IEActivGame");
    }
    public void ActivInstrument(int id)
    {
        _idInstrument = id;
        // StartCoroutine runs the coroutine at once up to its first yield, so the tool is shown
        // and started within this call.
        StartCoroutine("IEActivInstrument");
    }
    public void NextInstrument()
    {
        c_instrumentCabina[_idInstrument].UsedInstrument();
        // The finished icon is marked and the next is unlocked in the same call, before the panels
        // play forward to show them.
        c_instrumentCabina[_idInstrument + 1].Activ();
        StartCoroutine("IENextInstrument");
    }
    public void DoneWorkInstrument()
    {
        c_instrumentCabina[_idInstrument].UsedInstrument();
        StartCoroutine("IEDoneWorkInstrument");
    }
    public void DiectivTumbler()
    {
        StartCoroutine("IEDiectivTumbler");
    }
    public void DoneWorkCabina()
    {
        c_gameMananger.NextLevel(7);
    }



    private IEnumerator IEActivGame()
    {
        // This loop only waits about one second, timed by _step, before the panels move.
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(45);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
    }
    private IEnumerator IEActivInstrument()
    {
        // An id outside 0 to 2 shows no tool, but the panels still play backward.
        switch (_idInstrument)
        {
            case 0:
                mh_instrument[0].SetActive(true);
                c_regInstrument.StartGame();
                break;
            case 1:
                mh_instrument[1].SetActive(true);
                c_boltInstrument.StartGame();
                break;
            case 2:
                mh_instrument[2].SetActive(true);
                c_screwdriver.StartGame();
                break;
        }
        // Playing the curves from 1 down to 0 reverses the forward panel motion.
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
    }
    private IEnumerator IENextInstrument()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
    }
    private IEnumerator IEDoneWorkInstrument()
    {
        C_Audio.f_PlayOneShot(26);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
        // This loop pauses about 1.25 seconds between the panels going forward and coming back.
        _step = 0;
        while (_step < 1)
        {
            _step += .8f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(26);
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
        // The tumbler rises only after the panels have come back, because this start sits at the
        // end of the coroutine.
        StartCoroutine("IETumblerActiv");
    }
    private IEnumerator IETumblerActiv()
    {
        C_Audio.f_PlayOneShot(45);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_tumblerTransform.localPosition = new Vector3(0, ac_tumblerMuved.Evaluate(_step), -6);
            yield return null;
        }
    }
    private IEnumerator IEDiectivTumbler()
    {
        C_Audio.f_PlayOneShot(45);
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_tumblerTransform.localPosition = new Vector3(0, ac_tumblerMuved.Evaluate(_step), -6);
            yield return null;
        }
        // The lever starts only once the tumbler has fully lowered.
        c_ruchag.ActivGame();
    }
    public void DiectivGame()
    {
        // Cancels every coroutine on this component only; icons and tools keep their own.
        StopAllCoroutines();
    }
}

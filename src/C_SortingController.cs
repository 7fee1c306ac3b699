/*
 * Runs the sorting stage. StartGame places the progress bar and two rows of three transforms at
 * their starting spots. ActivGame starts a C_Audio loop and IEActiv, which slides them in and then
 * calls Work to start conveyors 1 and 2 and all three mechanisms. Each correctly sorted bag calls
 * AddCount, which grows the progress bar by a tenth and then shows particles at the transform for
 * the piston id. At the fifth bag every conveyor switches to one bag per cycle. At the tenth bag
 * the mechanisms are locked and IEDiectivScaner slides everything back out before calling
 * c_gameMananger.NextLevel(3).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_SortingController : MonoBehaviour
{
    [SerializeField] private C_GameMananger c_gameMananger = null;
    [SerializeField] private C_Conveyor[] c_conveyor = null;
    [SerializeField] private C_Mechanism[] c_mechanism = null;
    [SerializeField] private C_BorderAuto c_progresBar = null;
    [SerializeField] private C_Particle c_particle = null;
    [SerializeField] private Transform mh_progresBarFon = null;
    [SerializeField] private Transform[] mh_basketAndMehanizmTran = null;
    [SerializeField] private Transform mh_progresBar = null;
    [SerializeField] private AnimationCurve _progressBarPos = null, _progressBarAdd = null;
    [SerializeField] private AnimationCurve[] _basketAndMehanizmCurve = null;
    [SerializeField, Range(0, 2)] private float _speed = 0f;

	/// <summary>
	/// Number of bags sorted this round, reset by StartGame and used as tenths of the progress bar.
	/// </summary>
	private int _count = 0;
    /// <summary>
    /// Index into mh_basketAndMehanizmTran for the next particle burst. Each AddCount overwrites
    /// it, so a fill that is still running uses the latest id.
    /// </summary>
    private int _id = 0;

    private List<C_BaggageSorting> cl_bagage = new List<C_BaggageSorting>();

    public void StartGame()
	{
        mh_progresBarFon.localPosition = new Vector3(1.0f, 0.85f, 0.0f);
        mh_progresBar.localScale = new Vector3(0.0f, 1.0f, 1.0f);

        // Transforms 0 to 2 start at y 2 and 3 to 5 at y -2. IEActiv then moves them along
        // _basketAndMehanizmCurve[0] and [1] respectively.
        mh_basketAndMehanizmTran[0].localPosition = new Vector3(-0.986f, 2.0f, -0.5f);
        mh_basketAndMehanizmTran[1].localPosition = new Vector3(-0.387f, 2.0f, -0.5f);
        mh_basketAndMehanizmTran[2].localPosition = new Vector3(0.216f, 2.0f, -0.5f);
        mh_basketAndMehanizmTran[3].localPosition = new Vector3(-0.986f, -2.0f, -3.0f);
        mh_basketAndMehanizmTran[4].localPosition = new Vector3(-0.387f, -2.0f, -3.0f);
        mh_basketAndMehanizmTran[5].localPosition = new Vector3(0.216f, -2.0f, -3.0f);

        _count = 0;
        cl_bagage.Clear();
    }

    public void ActivGame()
    {
        c_progresBar.StartGame();
        StartCoroutine("IEActiv");
    }

    public void Work()
    {
        c_conveyor[1].StartGame();
        c_conveyor[2].StartGame();

        c_mechanism[0].StartGame();
        c_mechanism[1].StartGame();
        c_mechanism[2].StartGame();
    }

    public void AddCount(C_BaggageSorting bagage, int id)
    {
        _count++;
        _id = id;
        cl_bagage.Add(bagage);

        // Bags past the tenth are still counted and listed but no longer animate the bar.
        if (_count < 11)
        {
            StartCoroutine("IEAddCount");

            // From the fifth bag each conveyor spawns one bag per cycle. The change takes effect
            // at each conveyor's next Restart, since the count is read only when bags are spawned.
            if(_count == 5)
            {
                c_conveyor[0]._changeBagage = 1;
                c_conveyor[1]._changeBagage = 1;
                c_conveyor[2]._changeBagage = 1;
            }
        }

        // The tenth bag locks all three mechanisms against clicks and starts the exit sequence.
        if (_count == 10)
        {
            c_mechanism[0]._done = true;
            c_mechanism[1]._done = true;
            c_mechanism[2]._done = true;

            StartCoroutine("IEDiectivScaner");
        }
    }

    private IEnumerator IEActiv()
    {
        C_Audio.f_SetLoopVolume(40, 0.55f);
        C_Audio.f_PlayLoopVolume();

        float _step = 0.0f;

        while (_step < 1.0f)
        {
            // A pause of 1/_speed seconds, then the slide-in over another 1/_speed seconds; for
            // example, _speed 0.5 gives 2 seconds each.
            _step += _speed * Time.deltaTime;

            yield return null;
        }

        _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += _speed * Time.deltaTime;

            // The bar background sits at y 0.73 while sliding in, whereas StartGame and the exit
            // use 0.85.
            mh_progresBarFon.localPosition = new Vector3(_progressBarPos.Evaluate(_step), 0.73f, 0.0f);

            mh_basketAndMehanizmTran[0].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[1].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[2].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[3].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[1].Evaluate(_step), -3.0f);
            mh_basketAndMehanizmTran[4].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[1].Evaluate(_step), -3.0f);
            mh_basketAndMehanizmTran[5].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[1].Evaluate(_step), -3.0f);

            yield return null;
        }

        Work();
    }

    private IEnumerator IEAddCount()
    {
        float _step = 0.0f;

        // The curve is rewritten each time so it runs from the current width to 0.1 for each bag
        // sorted so far, e.g. 0.3 to 0.4, even while an earlier fill is still running.
        Keyframe startKey = new Keyframe(0.0f, mh_progresBar.localScale.x);
        Keyframe endKey = new Keyframe(1.0f, _count * 0.1f);
        _progressBarAdd.MoveKey(0, startKey);
        _progressBarAdd.MoveKey(1, endKey);

        while (_step < 1.0f)
        {
            _step += 1.0f * Time.deltaTime;

            mh_progresBar.localScale = new Vector3(_progressBarAdd.Evaluate(_step), 1.0f, 1.0f);

            yield return null;
        }

        // After the one-second fill, particles appear at the world position of transform _id.
        c_particle.ActivParticle(mh_basketAndMehanizmTran[_id].position, -3.0f);
    }

    private IEnumerator IEDiectivScaner()
    {
        float _step = 0.0f;

        while (_step < 1.0f)
        {
            // A two-second delay before the conveyors are told to finish their work.
            _step += 0.5f * Time.deltaTime;

            yield return null;
        }

        c_conveyor[0].DoneWork();
        c_conveyor[1].DoneWork();
        c_conveyor[2].DoneWork();

        _step = 1.0f;

        // Plays the same curves backwards, from step 1 down to 0, moving everything back toward
        // the curves' start values.
        while (_step > 0.0f)
        {
            _step -= _speed * Time.deltaTime;

            mh_progresBarFon.localPosition = new Vector3(_progressBarPos.Evaluate(_step), 0.85f, 0.0f);

            mh_basketAndMehanizmTran[0].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[1].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[2].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[3].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[1].Evaluate(_step), -3.0f);
            mh_basketAndMehanizmTran[4].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[1].Evaluate(_step), -3.0f);
            mh_basketAndMehanizmTran[5].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[1].Evaluate(_step), -3.0f);

            yield return null;
        }

        C_Audio.f_PlayOneShot(13);
        c_particle.DoneLevel();
        c_gameMananger.NextLevel(3);
    }

    public void DiectivGame()
	{
        // Stops the slide, fill and exit coroutines alike, so a pending NextLevel call does not
        // happen, then calls C_Audio.f_StopLoopVolume.
        StopAllCoroutines();
        C_Audio.f_StopLoopVolume();
    }
}

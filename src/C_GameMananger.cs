/*
 * Runs the game's stage sequence behind a fading black mask. StartGame sets up the menu scene.
 * StartPlay begins at stage 0 with a chosen player id, and NextLevel jumps to a given stage index.
 * Both restart the StartPreloader coroutine, which plays that stage's music, waits, fades the mask
 * in, swaps the previous stage's objects and controller for the next one, fades the mask out, and
 * after stage 9 reloads the first scene. _indexLevel is the shared state that tells the coroutine
 * which swap to make.
 */
using UnityEngine;
using System.Collections;

public class C_GameMananger : MonoBehaviour {

    [SerializeField] C_AircraftSpawner c_aircraftSpawner;
    [SerializeField] C_KassaController c_kassaController;
    [SerializeField] C_TamognyController c_tamognyController;
    [SerializeField] C_SortingController c_sortingController;
    [SerializeField] C_RepairAircraftController c_repairAircraftController;
    [SerializeField] C_WashingAircraft c_washingAircraft;
    [SerializeField] C_AircraftCleaning c_aircraftCleaning;
    [SerializeField] C_CabinaController c_cabinaController;
    [SerializeField] C_BagageController c_bagageController;
    [SerializeField] C_TaxiController c_taxiController;
    [SerializeField] C_Player c_player;

    [SerializeField] GameObject mh_aircraftSpawner;
    [SerializeField] GameObject mh_maskObject;

    [SerializeField] GameObject mh_menyObgect;
    [SerializeField] GameObject mh_registrationObgect;
    [SerializeField] GameObject mh_tamognyObgect;
    [SerializeField] GameObject mh_sortingObgect;
    [SerializeField] GameObject mh_repairObgect;
    [SerializeField] GameObject mh_washingAircraft;
    [SerializeField] GameObject mh_aircraftCleaning;
    [SerializeField] GameObject mh_cabinaAircraft;
    [SerializeField] GameObject mh_bagage;
    [SerializeField] GameObject mh_taxi;

    [SerializeField] Transform mh_players;

    [SerializeField] SpriteRenderer mh_maskaSpriteRenderer;
    [SerializeField] AnimationCurve _colorCurveMaska;

    private Color _colorMaska;
    private int _indexLevel;
    private int _idPlayer;

    public void StartGame () {

        // Cancels any transition still running, so a pending stage swap cannot overtake the menu
        // setup.
        StopCoroutine ("StartPreloader");

        c_player.DiectivPlayer ();

        mh_aircraftSpawner.SetActive (true);
        mh_maskObject.SetActive (true);

        mh_menyObgect.SetActive (true);
        mh_registrationObgect.SetActive (false);
        mh_tamognyObgect.SetActive (false);
        mh_sortingObgect.SetActive (false);
        mh_repairObgect.SetActive (false);
        mh_washingAircraft.SetActive (false);
        mh_aircraftCleaning.SetActive (false);
        mh_cabinaAircraft.SetActive (false);
        mh_bagage.SetActive (false);
        mh_taxi.SetActive (false);

        mh_aircraftSpawner.transform.localPosition = new Vector3 (0, 0.15f, 5);

        StartCoroutine ("IEWaitStart");
    }

    private IEnumerator IEWaitStart ()
    {
        yield return new WaitForSeconds (2f);
        // The mask covers the scene for the first two seconds after StartGame and is then hidden.
        mh_maskObject.SetActive (false);
    }

    public void StartPlay (int id) {

        // Stopping by name before starting again keeps a single transition coroutine running at a
        // time.
        StopCoroutine ("StartPreloader");

        c_player.StartGame (id);
        _indexLevel = 0;
        _idPlayer = id;
        StartCoroutine ("StartPreloader");
    }


    public void NextLevel (int id) {
        StopCoroutine ("StartPreloader");
        _indexLevel = id;

        // From stage 2 on, the background aircraft is stopped and its object hidden; stages 0 and
        // 1 keep it flying.
        if (_indexLevel > 1) {
            c_aircraftSpawner.StopSpawn ();
            mh_aircraftSpawner.SetActive (false);
        }

        StartCoroutine ("StartPreloader");
    }

    private IEnumerator StartPreloader () {

       // Stage k plays music track k+1, so stage 0 uses track 1; stage 9, the return to the menu,
       // starts no track here.
       if(_indexLevel < 9)  C_Audio.f_PlayMusic (_indexLevel + 1);
 
        float _step = 0;

        while (_step < 1f) {

            // About one second passes before the fade starts, since _step gains deltaTime per
            // frame.
            _step += 1 * Time.deltaTime;

            yield return null;
        }

        _step = 0;
        // The mask starts as fully transparent black, so enabling it does not darken the scene in
        // a single frame.
        _colorMaska = new Color (0, 0, 0, 0);
        mh_maskObject.SetActive (true);
        mh_maskaSpriteRenderer.color = _colorMaska;

        while (_step < 1f) {
           
            // Half speed makes the fade-in last about two seconds; alpha follows _colorCurveMaska
            // rather than rising linearly.
            _step += 0.5f * Time.deltaTime;

            _colorMaska.a = _colorCurveMaska.Evaluate (_step);
            mh_maskaSpriteRenderer.color = _colorMaska;
            yield return null;
        }

        // The interstitial is requested only on odd stages 1, 3, 5 and 7, after the fade-in and
        // before the stage swap.
        if(_indexLevel == 1 || _indexLevel == 3 || _indexLevel == 5 || _indexLevel == 7) YSupport.InterstitialShow ();

        // Each case turns off the stage before it and turns on its own, so stages are entered in
        // order: NextLevel(3), for example, deactivates sorting (stage 2) and activates repair. A
        // skipped number would leave the earlier stage's objects active.
        switch (_indexLevel) {

            case 0:
                mh_menyObgect.SetActive (false);

                mh_registrationObgect.SetActive (true);
                mh_aircraftSpawner.transform.localPosition = new Vector3 (0, 0.35f, 5);
                mh_players.localPosition = new Vector3 (0, 0f, 7);

                c_kassaController.ActivRegistration (_idPlayer);

                break;
            case 1:


                c_kassaController.DiectivGame ();

                mh_registrationObgect.SetActive (false);
                mh_tamognyObgect.SetActive (true);

                mh_aircraftSpawner.transform.localPosition = new Vector3 (0, 0.25f, 5);

                c_tamognyController.ActivTamogny ();

                break;

            case 2:

                c_tamognyController.DiectivGame ();

                mh_tamognyObgect.SetActive (false);
                mh_sortingObgect.SetActive (true);

                c_sortingController.ActivGame ();

                break;

            case 3:

                c_sortingController.DiectivGame ();

                mh_sortingObgect.SetActive (false);
                mh_repairObgect.SetActive (true);

                c_repairAircraftController.ActivGame ();

                break;

            case 4:

                c_repairAircraftController.DiectivGame ();

                mh_repairObgect.SetActive (false);
                mh_washingAircraft.SetActive (true);

                c_washingAircraft.ActivGame ();

                break;
            case 5:

                c_washingAircraft.DiectivGame ();

                mh_washingAircraft.SetActive (false);
                mh_aircraftCleaning.SetActive (true);

                c_aircraftCleaning.ActivGame ();
                break;

            case 6:

                c_player.DiectivPlayer ();
                c_aircraftCleaning.DiectivGame ();

                mh_aircraftCleaning.SetActive (false);
                mh_cabinaAircraft.SetActive (true);

                c_cabinaController.ActivGame ();
                break;
            case 7:

                c_cabinaController.DiectivGame ();
                c_player.DiectivPlayer ();

                mh_cabinaAircraft.SetActive (false);
                mh_bagage.SetActive (true);

                c_bagageController.ActivGame ();
                break;
            case 8:

                // Stage 8 stops the looping sound and moves the players back to the position set
                // at stage 0.
                C_Audio.f_StopLoop ();
                mh_players.localPosition = new Vector3 (0, 0f, 7);

                c_player.DiectivPlayer ();
                c_bagageController.DiectivGame ();

                mh_bagage.SetActive (false);
                mh_taxi.SetActive (true);

                c_taxiController.ActivGame ();
                break;

            // Stage 9 brings the menu back; the scene reload comes only after the fade-out below.
            case 9:
                c_taxiController.DiectivGame ();
                c_player.DiectivPlayer ();

                mh_taxi.SetActive (false);
                mh_menyObgect.SetActive (true);

                break;

        }
       
        _step = 1f;

        // Alpha begins at 1, but the loop replaces it with the curve value on its first frame.
        _colorMaska = new Color (0, 0, 0, 1);
            while (_step > 0f) {

                // At the same half speed the fade-out also lasts about two seconds, running _step
                // from 1 down to 0.
                _step -= 0.5f * Time.deltaTime;
                _colorMaska.a = _colorCurveMaska.Evaluate (_step);
                mh_maskaSpriteRenderer.color = _colorMaska;

                yield return null;
            }

        mh_maskObject.SetActive (false);

        // After the final stage the scene at build index 0 is loaded again.
        if(_indexLevel == 9) Application.LoadLevel (0);
    }


}

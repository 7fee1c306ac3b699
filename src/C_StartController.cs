/*
 * Starts the scene. Start initializes audio, sets the purchase status in PlayerPrefs to "wait",
 * and calls StartGame on the game manager, UI, arrows, spawner, borders and each stage controller.
 * It then starts menu music and, when YManager.Create returns true, creates the purchase instance
 * and initializes YFirebase. The static helpers read and write that purchase status, which the UI
 * polls before it shows its buttons.
 */
using UnityEngine;

public class C_StartController : MonoBehaviour {

    [SerializeField] C_UIController c_uiController;
    [SerializeField] C_GameMananger c_gameMananger;
    [SerializeField] C_AircraftSpawner c_aircraftSpawner;
    [SerializeField] C_BorderAuto c_leftBouarder;
    [SerializeField] C_BorderAuto c_rightBouarder;
    [SerializeField] C_KassaController c_kassaController;
    [SerializeField] C_TamognyController c_tamognyController;
    [SerializeField] C_SortingController c_sortingController;
    [SerializeField] C_RepairAircraftController c_repairAircraftController;
    [SerializeField] C_WashingAircraft c_washingAircraft;
    [SerializeField] C_AircraftCleaning c_aircraftCleaning;
    [SerializeField] C_CabinaController c_cabinaController;
    [SerializeField] C_BagageController c_bagageController;
    [SerializeField] C_TaxiController c_taxiController;
    [SerializeField] C_Arrows c_arrows;
    [SerializeField] C_Audio mc_audio;





    /// <summary>
    /// C_UIController reads this key through the same literal string, so the two must stay equal.
    /// </summary>
    public const string mk_isWaitingInitPurchage = "mk_isWaitingInitPurchage";

    public void Start () {
        // Audio is initialized first because the StartGame calls below, such as the UI's, already
        // play sounds through C_Audio.
        mc_audio.f_Init ();

        CheckPlayerPrefabs ();

        c_gameMananger.StartGame ();
        c_uiController.StartGame ();
        c_arrows.StartGame ();

        c_aircraftSpawner.StartGame ();
        c_kassaController.StartGame ();
        c_tamognyController.StartGame ();
        c_sortingController.StartGame ();
        c_repairAircraftController.StartGame ();
        c_washingAircraft.StartGame ();
        c_leftBouarder.StartGame ();
        c_rightBouarder.StartGame ();
        c_aircraftCleaning.StartGame ();
        c_cabinaController.StartGame ();
        c_bagageController.StartGame ();
        c_taxiController.StartGame ();

        C_Audio.f_PlayMusic(0);

        if (YManager.Create ()){

             YPurchase.getInstance.Create();
             YFirebase.Init ();


        }
    }

    public static void CheckPlayerPrefabs () {
        if (!PlayerPrefs.HasKey (mk_isWaitingInitPurchage)) PlayerPrefs.SetString (mk_isWaitingInitPurchage, "wait");

        // The key ends up as "wait" on every launch, whether or not it already existed.
        PlayerPrefs.SetString (mk_isWaitingInitPurchage, "wait");
    }

    public static void SetStatusPurchageAds(string _status){
        Debug.LogError("YPur_ _status="+_status );
        // Any value other than "wait" lets the UI's waiting loop finish and show the menu buttons.
        PlayerPrefs.SetString (mk_isWaitingInitPurchage, _status);
    }

    public static bool GetStatusPurchageAds() {
        // Returns false only for "open"; "wait" or any other stored value gives true, which makes
        // the UI show the ads button.
        return PlayerPrefs.GetString (mk_isWaitingInitPurchage) == "open" ? false : true;
    }
}

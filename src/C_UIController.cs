/*
 * Drives the start menu and routes button clicks. StartGame plays the intro animations and waits
 * in IEWaitStart until the purchase status stored in PlayerPrefs leaves "wait". It then shows the
 * menu buttons, adding the ads button only when C_StartController.GetStatusPurchageAds returns
 * true. ClickAction maps each E_Enums value to one action: starting a game, forwarding to
 * c_kassaController or c_tamognyController, choosing a country, or calling YManager and YPurchase.
 */
using UnityEngine;
using System.Collections;



public class C_UIController : MonoBehaviour {

	[SerializeField] C_StartController c_startController;
	[SerializeField] C_GameMananger c_gameMananger;
	[SerializeField] C_Player c_player;
    [SerializeField] C_KassaController c_kassaController;
    [SerializeField] C_TamognyController c_tamognyController;

    [SerializeField] C_ButtonMove mc_buttonPlay;
    [SerializeField] C_ButtonMove mc_buttonQuit;
    [SerializeField] C_ButtonMove mc_buttonDradetec;
    [SerializeField] C_ButtonMove mc_buttonRate;
    [SerializeField] C_ButtonMove mc_buttonAds;

    /// <summary>
    /// Indices 0 to 5 are read, so c_playerStart needs at least six entries.
    /// </summary>
    [SerializeField] C_Animation[] c_playerStart;
  





    public void StartGame () {

        c_player.StartScene ();
        C_Audio.f_PlayLoop (12);
        c_playerStart [0].ActivStart ();
		c_playerStart[1].ActivStart(); 
		c_playerStart[2].ActivStart(); 
		c_playerStart[3].ActivStart();
		c_playerStart[4].ActivStart();
		c_playerStart[5].ActivStart();
		



        StartCoroutine ("IEWaitStart");

	}

	private IEnumerator IEWaitStart()
	{

        // If the status never leaves "wait", this loop keeps waiting and no menu button appears.
        while (PlayerPrefs.GetString ("mk_isWaitingInitPurchage")=="wait" ) {
            yield return null;
        }

        // A short pause after the status is known, before the buttons come in.
        yield return new WaitForSeconds (0.8f);

        mc_buttonPlay.ActiveButton();
        mc_buttonQuit.ActiveButton();
        mc_buttonDradetec.ActiveButton();
        mc_buttonRate.ActiveButton();


        Debug.LogError("YPur_ C_StartController.GetStatusPurchageAds()="+C_StartController.GetStatusPurchageAds() );

        // This is true for any status except "open", so the ads button stays hidden only once the
        // status is "open".
        if (C_StartController.GetStatusPurchageAds()) {
            mc_buttonAds.ActiveButton ();
        
        } 

    }


	public void ClickAction( E_Enums enumeState){




		switch (enumeState) {

		// Hides the menu buttons, stops the intro animations and starts the stage sequence at
		// stage 0 with a random player.
		case E_Enums.play:

            mc_buttonPlay.DiectivButton ();
            mc_buttonQuit.DiectivButton ();
            mc_buttonDradetec.DiectivButton ();
            mc_buttonRate.DiectivButton ();

            Debug.LogError("YPur_ C_StartController.GetStatusPurchageAds()="+C_StartController.GetStatusPurchageAds() );

            // The ads button is deactivated only when its _activ flag is set, since it may never
            // have been shown.
            if (mc_buttonAds._activ) {
                mc_buttonAds.DiectivButton ();
            }
            c_playerStart[0].DiactivStart();
			c_playerStart[1].DiactivStart();
			c_playerStart[2].DiactivStart();
			c_playerStart[3].DiactivStart();
			c_playerStart[4].DiactivStart();
			c_playerStart[5].DiactivStart();

            // Integer Random.Range excludes 3, so the id is 0, 1 or 2, the same ids the player0 to
            // player2 buttons pass.
            c_gameMananger.StartPlay(Random.Range(0,3));

            break;
            case E_Enums.mapButton:

            C_Audio.f_PlayOneShot (17);

            c_kassaController.ActivMap();

            break;

            case E_Enums.kassaButton:

            C_Audio.f_PlayOneShot (21);

            c_kassaController.ActivKassa();

            break;

            case E_Enums.printingButton:

            C_Audio.f_PlayOneShot (10);



            c_kassaController.ActivPrinting();

            break;

            // The twelve country values map in order to indices 0 to 11, USA first and Australia
            // last; the index is what c_kassaController receives.
            case E_Enums.USA:

            c_kassaController.SelectСountry(0);

            break;

            case E_Enums.Brazil:

            c_kassaController.SelectСountry(1);

            break;

            case E_Enums.England:

            c_kassaController.SelectСountry(2);

            break;

            case E_Enums.France:

            c_kassaController.SelectСountry(3);

            break;

            case E_Enums.Russia:

            c_kassaController.SelectСountry(4);

            break;

            case E_Enums.Egypt:

            c_kassaController.SelectСountry(5);

            break;

            case E_Enums.OAE:

            c_kassaController.SelectСountry(6);

            break;


            case E_Enums.Tanzania:

            c_kassaController.SelectСountry(7);

            break; 

            case E_Enums.China:

            c_kassaController.SelectСountry(8);

            break;


            case E_Enums.India:

            c_kassaController.SelectСountry(9);

            break;


            case E_Enums.Japan:

            c_kassaController.SelectСountry(10);

            break;


            case E_Enums.Australia:

            c_kassaController.SelectСountry(11);

            break;

            case E_Enums.scaner:

            c_tamognyController.ActivScaner();

            break;

            // player0, player1 and player2 repeat the play case with a fixed player id in place of
            // the random one.
            case E_Enums.player0:

            mc_buttonPlay.DiectivButton ();
            mc_buttonQuit.DiectivButton ();
            mc_buttonDradetec.DiectivButton ();
            mc_buttonRate.DiectivButton ();

            if (mc_buttonAds._activ) {
                mc_buttonAds.DiectivButton ();
            }

            c_playerStart [0].DiactivStart ();
			c_playerStart[1].DiactivStart(); 
			c_playerStart[2].DiactivStart(); 
			c_playerStart[3].DiactivStart();
			c_playerStart[4].DiactivStart();
			c_playerStart[5].DiactivStart();

			c_gameMananger.StartPlay(0);

            break;
            case E_Enums.player1:

            mc_buttonPlay.DiectivButton ();
            mc_buttonQuit.DiectivButton ();
            mc_buttonDradetec.DiectivButton ();
            mc_buttonRate.DiectivButton ();

            if (mc_buttonAds._activ) {
                mc_buttonAds.DiectivButton ();
            }

            c_playerStart [0].DiactivStart ();
			c_playerStart[1].DiactivStart(); 
			c_playerStart[2].DiactivStart(); 
			c_playerStart[3].DiactivStart();
			c_playerStart[4].DiactivStart();
			c_playerStart[5].DiactivStart();

			c_gameMananger.StartPlay(1);

            break;
            case E_Enums.player2:

            mc_buttonPlay.DiectivButton ();
            mc_buttonQuit.DiectivButton ();
            mc_buttonDradetec.DiectivButton ();
            mc_buttonRate.DiectivButton ();

            if (mc_buttonAds._activ) {
                mc_buttonAds.DiectivButton ();
            }

            c_playerStart [0].DiactivStart ();
			c_playerStart[1].DiactivStart(); 
			c_playerStart[2].DiactivStart(); 
			c_playerStart[3].DiactivStart();
			c_playerStart[4].DiactivStart();
			c_playerStart[5].DiactivStart();

			c_gameMananger.StartPlay(2);

            break;

            // This case and the rate and quit cases hand off straight to YManager, with no sound
            // or menu change here.
            case E_Enums.dradetec:

            YManager.OpenSite();

            break;
            case E_Enums.rate:

            YManager.RateApp();

            break;

            case E_Enums.quit:

            YManager.AppTryExit();

            break;

            case E_Enums.ads:

            // Uses the YPurchase instance that C_StartController creates at startup when
            // YManager.Create returns true.
            YPurchase.getInstance.BuyNonConsumable (YPurchase.NonConsumable.disableads);

            break;









		}


	}






}

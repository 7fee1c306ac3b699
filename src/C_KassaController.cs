using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the ticket desk: the map icon opens the map, a country goes on the ticket, the register
/// icon opens the register, and once it is paid the printer icon prints the ticket.
/// </summary>
public class C_KassaController : MonoBehaviour {

    [SerializeField] C_GameMananger c_gameMananger;
    [SerializeField] C_Kassa c_kassa;
    [SerializeField] C_IconMoved c_iconMoved;

    [SerializeField] C_ButtonMove mc_buttonMap;
    [SerializeField] C_ButtonMove mc_buttonKassa;
    [SerializeField] C_ButtonMove mc_buttonPrinting;

    [SerializeField] GameObject mh_map;
    [SerializeField] GameObject mh_ticket;
    [SerializeField] SpriteRenderer mh_playerTicketSpriteRenderer;
    [SerializeField] SpriteRenderer mh_countryTicketSpriteRenderer;
    [SerializeField] TextMesh mh_priceTextMesh;

    [SerializeField] Sprite[] ms_player;
    [SerializeField] Sprite[] ms_country;

    [SerializeField] AnimationCurve ac_ticketMove;
    [SerializeField] [Range(0,2)] float _speed;

    private int _idPlayer;

    public void StartGame () {

        c_kassa.StartGame ();
        c_iconMoved.StartGame ();

        mh_map.SetActive (false);
        mh_ticket.SetActive (false);
        mh_priceTextMesh.text = string.Empty;
    }

    /// <summary>
    /// id is the traveller (0 to 2); it picks the traveller's sprite on the printed ticket.
    /// </summary>
    public void ActivRegistration (int id) {

        _idPlayer = id;

        c_iconMoved.ActivIcons ();
        mc_buttonMap.ActiveButton ();
    }

    public void ActivMap () {

        mc_buttonMap.DiectivButton ();
        mh_map.SetActive (true);
    }

    /// <summary>
    /// id is the country index 0 to 11, in the order of the country cases in C_UIController.
    /// </summary>
    public void SelectСountry (int id) {

        mh_map.SetActive (false);
        mh_countryTicketSpriteRenderer.sprite = ms_country [id];

        mc_buttonKassa.ActiveButton ();
    }

    public void ActivKassa () {

        mc_buttonKassa.DiectivButton ();

        // RandomBancnotes deals the notes, so it must run before C_Kassa.ActivKassa counts them.
        mh_priceTextMesh.text = c_kassa.RandomBancnotes ().ToString ();
        c_kassa.ActivKassa ();
    }

    /// <summary>
    /// Called by C_Kassa once every note is placed and the register has closed.
    /// </summary>
    public void DiectivKassa () {

        mc_buttonPrinting.ActiveButton ();
    }

    public void ActivPrinting () {

        mc_buttonPrinting.DiectivButton ();

        mh_playerTicketSpriteRenderer.sprite = ms_player [_idPlayer];
        mh_ticket.SetActive (true);

        StartCoroutine ("IEPrinting");
    }

    /// <summary>
    /// The ticket slides out along the curve in local y, keeping its x and z; after a short look
    /// the icons slide out and the next stage is called.
    /// </summary>
    private IEnumerator IEPrinting () {

        float _step = 0;

        while (_step < 1) {

            _step += _speed * Time.deltaTime;

            mh_ticket.transform.localPosition = new Vector3 (mh_ticket.transform.localPosition.x, ac_ticketMove.Evaluate (_step), mh_ticket.transform.localPosition.z);

            yield return null;
        }

        _step = 0;
        while (_step < 1) {

            _step += 1 * Time.deltaTime;
            yield return null;
        }

        c_iconMoved.DiectivIcons ();
        c_gameMananger.NextLevel (1);
    }

    public void DiectivGame () {
        StopAllCoroutines ();
    }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// The party of four travellers: traveller 0 is the one chosen in the menu. They walk up to and
/// through the customs scanner one at a time, and board and leave the taxi. Positions are local to
/// the travellers' parent.
/// </summary>
public class C_Player : MonoBehaviour
{
    [SerializeField] private Transform[] mh_player;
    [SerializeField] private SpriteRenderer mh_leadSpriteRenderer;
    [SerializeField] private AudioSource[] mh_saundIddle;
    [SerializeField] private Sprite[] ms_leadPlayer;
    /// <summary>
    /// Customs: the start off screen, before the scanner, in the scanner, and the exit.
    /// </summary>
    [SerializeField] private Vector3[] _tamognyPos;
    /// <summary>
    /// Taxi: where each traveller waits, the door they board by, the door they get out by and
    /// where each one goes after getting out.
    /// </summary>
    [SerializeField] private Vector3[] _taxiPos;
    [SerializeField] private Vector3 _taxiDoor;
    [SerializeField] private Vector3 _taxiGoDoor;
    [SerializeField] private Vector3[] _taxiGoPos;
    [SerializeField] private AnimationCurve ac_walk;
    [SerializeField] [Range(0,2)] private float _speed;

    private int _idTamogny;

    public void StartScene()
    {
        DiectivPlayer();
        f_OffSaundIddle(0, false);
        f_OffSaundIddle(1, false);
        f_OffSaundIddle(2, false);
        f_OffSaundIddle(3, false);
    }

    /// <summary>
    /// id is the look of the lead traveller, 0 to 2.
    /// </summary>
    public void StartGame(int id)
    {
        mh_leadSpriteRenderer.sprite = ms_leadPlayer[id];
    }

    public void DiectivPlayer()
    {
        StopAllCoroutines();
        mh_player[0].gameObject.SetActive(false);
        mh_player[1].gameObject.SetActive(false);
        mh_player[2].gameObject.SetActive(false);
        mh_player[3].gameObject.SetActive(false);
    }

    public void ActivTamogny(int id)
    {
        _idTamogny = id;
        mh_player[id].gameObject.SetActive(true);
        StartCoroutine(IEWalk(id, _tamognyPos[0], _tamognyPos[1], false));
    }

    public void ActivScaner()
    {
        StartCoroutine(IEWalk(_idTamogny, _tamognyPos[1], _tamognyPos[2], false));
    }

    public void DiectivTamogny()
    {
        StartCoroutine(IEWalk(_idTamogny, _tamognyPos[2], _tamognyPos[3], true));
    }

    public void TaxiActiv()
    {
        for (int i = 0; i < 4; i++)
        {
            mh_player[i].gameObject.SetActive(true);
            mh_player[i].localPosition = _taxiPos[i];
            f_OffSaundIddle(i, true);
        }
    }

    public void TaxiActivPlayer(int id)
    {
        StartCoroutine(IEWalk(id, _taxiPos[id], _taxiDoor, true));
    }

    public void TaxiGo(int id)
    {
        mh_player[id].gameObject.SetActive(true);
        StartCoroutine(IEWalk(id, _taxiGoDoor, _taxiGoPos[id], false));
    }

    public void f_OffSaundIddle(int id, bool on)
    {
        if (on)
        {
            mh_saundIddle[id].Play();
        }
        else
        {
            mh_saundIddle[id].Stop();
        }
    }

    /// <summary>
    /// Walks one traveller from start to end, the curve giving the share of the way (0 to 1); hide
    /// takes it out of view at the end. Started with its arguments, so travellers can walk at once.
    /// </summary>
    private IEnumerator IEWalk(int id, Vector3 start, Vector3 end, bool hide)
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            mh_player[id].localPosition = Vector3.Lerp(start, end, ac_walk.Evaluate(_step));
            yield return null;
        }
        if (hide) mh_player[id].gameObject.SetActive(false);
    }
}

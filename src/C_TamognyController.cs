/*
 * Runs the customs stage, bringing in player after player until _countPlayer reaches four. Each
 * player's baggage is dropped item by item into a basket, and the running count in _count decides
 * when the scan button comes back and when the round ends. A button press with fewer than three
 * items scans the baggage, runs the belt and lifts the basket across to the right. A press at
 * three or more slides the basket left and scans the player. The sixth item resets the count and
 * starts IEDiectivScaner, which returns the basket and then either starts the next player after a
 * pause or ends the level; only StopScaner raises _countPlayer.
 */
using UnityEngine;
using System.Collections;

public class C_TamognyController : MonoBehaviour
{
    [SerializeField] private C_GameMananger c_gameMananger;
    [SerializeField] private C_Player c_player;
    [SerializeField] private C_ButtonMove c_buttonMuve;
    [SerializeField] private C_Baggage c_baggage;
    [SerializeField] private C_Scaner c_scaner;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private SpriteRenderer mh_buttonSpriteRenderer;
    [SerializeField] private SpriteRenderer mh_lentaSpriteRenderer;
    [SerializeField] private Sprite[] ms_buttnoSprite;
    [SerializeField] private Sprite[] ms_lentaSprite;
    [SerializeField] private Transform mh_korzina;
    [SerializeField] private AnimationCurve ac_korzinaLeft;
    [SerializeField] private AnimationCurve ac_korzinaRight;
    [SerializeField] private AnimationCurve ac_korzinaStop;
    [SerializeField] private AnimationCurve ac_korzinaUp;
    /// <summary>
    /// Rate for the basket lift, the side moves and the opening wait. Each such loop takes 1/_speed
    /// seconds, for example two seconds at 0.5.
    /// </summary>
    [SerializeField] [Range(0,2)] private float _speed;
    public int _countPlayer;
    private int _count;
    /// <summary>
    /// Depth handed to each placed item. It starts at -0.01 and drops by 0.0001 per item, so no two
    /// items of one round share a depth.
    /// </summary>
    private float _laerObj;
    public void StartGame()
    {
        _countPlayer = 0;
        _count = 0;
        c_scaner.StartGame();
        mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[0];
        _laerObj = -0.01f;
    }

    public void ActivTamogny()
    {
        mh_korzina.localPosition = new Vector3(0,-1.5f,-6.5f);
        mh_lentaSpriteRenderer.sprite = ms_lentaSprite[0];
        StartCoroutine("IEActivTamogny");
    }

    public void CheckBaggage()
    {
        mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[0];
        C_Audio.f_PlayOneShot(37);
        c_buttonMuve.ActiveButton();
    }

    public void ActivScaner()
    {
        mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[1];
        C_Audio.f_PlayOneShot(39);
        c_buttonMuve.DiectivButton();
        if (_count < 3)
        {
            c_baggage.ScanBaggege();
            StartCoroutine("IELentaMove");
            StartCoroutine("IEActivScaner");
        }
        else
        {
            StartCoroutine("IELeftScaner");
        }
    }

    public float AddCount()
    {
        // Items 1 and 2 change nothing. Item 3 re-enables the button and switches the scanner
        // light. Item 6 wraps the count to 0 and starts the unload.
        _count++;
        if (_count == 6)
        {
            _count = 0;
            c_scaner.LightActiv(3,1);
            StartCoroutine("IEDiectivScaner");
        }
        else if(_count == 3)
        {
            c_buttonMuve.ActiveButton();
            mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[0];
            c_scaner.LightActiv(1,0);
        }
        // The depth keeps falling across the wrap at 6. It goes back to -0.01 only in StartGame or
        // when a new player starts.
        _laerObj -= 0.0001f;
        return _laerObj;
    }

    public void StopScaner()
    {
        _countPlayer++;
    }

    private IEnumerator IEDiectivScaner()
    {
        C_Audio.f_PlayOneShot(36);
        var _step = 0f;
        while (_step < 1)
        {
            _step += 1f * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(ac_korzinaStop.Evaluate(_step), -0.65f, -6.5f);
            yield return null;
        }
        C_Audio.f_PlayOneShot(37);
        // The basket is lowered by running ac_korzinaUp backwards from 1 to 0.
        _step = 1;
        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(0, ac_korzinaUp.Evaluate(_step), -6.5f);
            yield return null;
        }
        c_baggage.DoneScane();
        StartCoroutine("IELentaDone");
        // With fewer than four finished players the next one is brought in; at exactly four the
        // level ends.
        if (_countPlayer < 4)
        {
            c_player.DiectivTamogny();
            c_particle.NextPlayer();
            C_Audio.f_PlayOneShot(13);
            _step = 0f;
            while (_step < 1)
            {
                // The step rises 0.2 per second, so this is a five-second pause before the
                // scanner, player and baggage are restarted.
                _step += 0.2f * Time.deltaTime;
                yield return null;
            }
            c_scaner.StartGame();
            c_player.ActivTamogny(_countPlayer);
            c_baggage.ActivBaggage();
            _laerObj = -0.01f;
        }
        else if(_countPlayer == 4)
        {
            c_player.DiectivTamogny();
            c_particle.DoneLevel();
            C_Audio.f_PlayOneShot(14);
            _step = 0f;
            while (_step < 1)
            {
                _step += 0.2f * Time.deltaTime;
                yield return null;
            }
            c_scaner.DoneLevel();
            c_gameMananger.NextLevel(2);
        }
    }

    private IEnumerator IELentaMove()
    {
        var _step = 0f;
        while (_step < 1)
        {
            _step += 1f*Time.deltaTime;
            yield return null;
        }
        // The belt cycles through sprites 0 to 2 at about seven frames a second, and the index is
        // reset once it reaches 3 so that it stays inside the three-entry array.
        float _index = 0;
        _step = 0f;
        while (_step < 1)
        {
            _step += 0.6f * Time.deltaTime;
            _index += 7f*Time.deltaTime;
            if (_index >= 3f)
            {
                _index = 0;
            }
            mh_lentaSpriteRenderer.sprite = ms_lentaSprite[(int)_index];
            yield return null;
        }
    }

    private IEnumerator IELentaDone()
    {
        var _step = 0f;
        float _index = 0;
        while (_step < 1)
        {
            _step += 0.5f * Time.deltaTime;
            _index += 7f * Time.deltaTime;
            if (_index >= 3f)
            {
                _index = 0;
            }
            mh_lentaSpriteRenderer.sprite = ms_lentaSprite[(int)_index];
            yield return null;
        }
    }

    private IEnumerator IEActivScaner()
    {
        var _step = 0f;
        while (_step < 1)
        {
            // After a two-second wait, the basket rises along ac_korzinaUp and then moves right
            // along ac_korzinaRight, each at _speed.
            _step += 0.5f * Time.deltaTime;
            yield return null;
        }
        _step = 0f;
        C_Audio.f_PlayOneShot(37);
        while (_step < 1)
        {
            _step += _speed*Time.deltaTime;
            mh_korzina.localPosition = new Vector3(0, ac_korzinaUp.Evaluate(_step), -6.5f);
            yield return null;
        }
        C_Audio.f_PlayOneShot(36);
        _step = 0f;
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(ac_korzinaRight.Evaluate(_step), -0.65f, -6.5f);
            yield return null;
        }
    }

    private IEnumerator IELeftScaner()
    {
        c_player.ActivScaner();
        C_Audio.f_PlayOneShot(36);
        var _step = 0f;
        while (_step < 1)
        {
            // The basket leaves to the left over one second. A further second passes before the
            // scanner works on the player.
            _step += 1f * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(ac_korzinaLeft.Evaluate(_step), -0.65f, -6.5f);
            yield return null;
        }
        _step = 0f;
        while (_step < 1)
        {
            _step += 1f * Time.deltaTime;
            yield return null;
        }
        c_scaner.ScanerWork();
        c_baggage.ScanPlayer();
    }

    private IEnumerator IEActivTamogny()
    {
        var _step = 0f;
        while (_step < 1)
        {
            _step += _speed*Time.deltaTime;
            yield return null;
        }
        c_player.ActivTamogny(_countPlayer);
        c_baggage.ActivBaggage();
    }

    public void DiectivGame()
    {
        // Stops every running move, wait and belt loop, leaving the basket and belt where they
        // are.
        StopAllCoroutines();
    }
}

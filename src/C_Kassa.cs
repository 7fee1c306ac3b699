/*
 * Runs the cash-register round: RandomBancnotes picks how many notes of each value (1, 5, 10, 20)
 * to hand out and returns their total. ActivKassa then fades in the background, lifts the lid and
 * releases the chosen notes one by one through C_Banknotes.Activ. Each note that reaches its
 * target calls Count, and when the last arrives the desk, lid and background animate back in
 * reverse before C_KassaController.DiectivKassa is called. StartGame must run before the first
 * opening, since it resets the notes and the fan-out offsets, and RandomBancnotes must run before
 * ActivKassa, which reads its counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Kassa : MonoBehaviour
{
    [SerializeField]
    private C_KassaController c_kassaController;

    [SerializeField]
    private C_Banknotes[] c_banknotes_1;
    [SerializeField]
    private C_Banknotes[] c_banknotes_5;
    [SerializeField]
    private C_Banknotes[] c_banknotes_10;
    [SerializeField]
    private C_Banknotes[] c_banknotes_20;

    [SerializeField]
    private SpriteRenderer mh_fonSpriteRenderer;
    [SerializeField]
    private Transform mh_kassaTop;
    [SerializeField]
    private Transform mh_kassaDesk;

    [SerializeField]
    private Transform[] mh_banknotesUsed;

    [SerializeField]
    private AnimationCurve _kassaMove;
    [SerializeField]
    private AnimationCurve _deskMove;
    [SerializeField]
    private AnimationCurve _foonCurve;
    /// <summary>
    /// Progress per second for the lid, desk and fade, e.g. 0.5 makes each take 2 s; at 0 those
    /// loops never advance.
    /// </summary>
    [Range(0, 2)]
    [SerializeField]
    private float _speed;



    /// <summary>
    /// Offsets for the next released note: x grows by 0.03 and z falls by 0.1 per note, giving a
    /// fanned stack.
    /// </summary>
    float _xPos;
    float _zPos;

    /// <summary>
    /// Notes still to be placed; set by ActivKassa and decremented by Count.
    /// </summary>
    int _count;
    int _countBanknotes;

    int random_1;
    int random_5;
    int random_10;
    int random_20;

    public void StartGame()
    {
        // Indexes 0 to 3 are called directly, so each array needs at least four notes.
        c_banknotes_1[0].StartGame();
        c_banknotes_1[1].StartGame();
        c_banknotes_1[2].StartGame();
        c_banknotes_1[3].StartGame();

        c_banknotes_5[0].StartGame();
        c_banknotes_5[1].StartGame();
        c_banknotes_5[2].StartGame();
        c_banknotes_5[3].StartGame();

        c_banknotes_10[0].StartGame();
        c_banknotes_10[1].StartGame();
        c_banknotes_10[2].StartGame();
        c_banknotes_10[3].StartGame();

        c_banknotes_20[0].StartGame();
        c_banknotes_20[1].StartGame();
        c_banknotes_20[2].StartGame();
        c_banknotes_20[3].StartGame();

        for(int i = 0; i < mh_banknotesUsed.Length; i++)
        {
            mh_banknotesUsed[i].localRotation = new Quaternion(0, 0, Random.Range(-0.2f, 0.2f), 1);
        }

        _xPos = 0.85f;
        _zPos = 0;
        _countBanknotes = 0;
    }

    public void ActivKassa()
    {
        // A count of notes, not of value: with counts 2, 1, 3, 1 it is 7, so seven calls to Count
        // close the register.
        _count = random_1 + random_5 + random_10 + random_20;

        StartCoroutine("IEOpenKassa");
    }

    public int RandomBancnotes()
    {
        // Random.Range with ints excludes the upper bound, so with four notes each count is 1 to
        // 3.
        random_1 = Random.Range(1, c_banknotes_1.Length);
        random_5 = Random.Range(1, c_banknotes_5.Length);
        random_10 = Random.Range(1, c_banknotes_10.Length);
        random_20 = Random.Range(1, c_banknotes_20.Length);

        // Total value, e.g. counts 2, 1, 3, 1 give 2 + 5 + 30 + 20 = 57.
        _countBanknotes = random_1 + (random_5 * 5) + (random_10 * 10) + (random_20 * 20);

        return _countBanknotes;
    }

    public void Count()
    {
        _count--;

        // Only the exact drop to zero closes; stopping first keeps a single closing run.
        if (_count == 0)
        {
            StopCoroutine("IECloseKassa");
            StartCoroutine("IECloseKassa");
        }

    }

    IEnumerator IEOpenKassa()
    {
        float _step = 0;

        Color _color = new Color(1, 1, 1, 0);

        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;

            _color.a = _foonCurve.Evaluate(_step);

            mh_fonSpriteRenderer.color = _color;

            yield return null;
        }

        C_Audio.f_PlayOneShot(21);

        _step = 0;

        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;

            mh_kassaTop.localPosition = new Vector3(-0.4f, _kassaMove.Evaluate(_step), -0.1f);

            yield return null;
        }

        // Each note waits about 0.1 s (10 per second) before it is activated; e.g. the third note
        // of a group gets x 0.91 and z -0.2.
        for (int i = 0; i < random_1; i++)
        {
            _step = 0;
            while(_step < 1)
            {
                _step += 10 * Time.deltaTime;
                yield return null;
            }           
            
            c_banknotes_1[i].Activ(_xPos, _zPos);

            _xPos += 0.03f;
            _zPos -= 0.1f;
        }

        C_Audio.f_PlayOneShot(24);

        // Every later group restarts its fan at 0.85, 0; the first group relies on StartGame for
        // this.
        _xPos = 0.85f;
        _zPos = 0;

        for (int i = 0; i < random_5; i++)
        {
            _step = 0;
            while (_step < 1)
            {
                _step += 10 * Time.deltaTime;
                yield return null;
            }

            c_banknotes_5[i].Activ(_xPos, _zPos);

            _xPos += 0.03f;
            _zPos -= 0.1f;
        }

        _xPos = 0.85f;
        _zPos = 0;

        for (int i = 0; i < random_10; i++)
        {
            _step = 0;
            while (_step < 1)
            {
                _step += 10 * Time.deltaTime;
                yield return null;
            }

            c_banknotes_10[i].Activ(_xPos, _zPos);

            _xPos += 0.03f;
            _zPos -= 0.1f;
        }

        C_Audio.f_PlayOneShot(24);

        _xPos = 0.85f;
        _zPos = 0;

        for (int i = 0; i < random_20; i++)
        {
            _step = 0;
            while (_step < 1)
            {
                _step += 10 * Time.deltaTime;
                yield return null;
            }

            c_banknotes_20[i].Activ(_xPos, _zPos);

            _xPos += 0.03f;
            _zPos -= 0.1f;
        }

        _step = 0;
        // Roughly 0.67 s pause after the last note before the desk moves.
        while(_step < 1)
        {
            _step += 1.5f * Time.deltaTime;
            yield return null;
        }

        C_Audio.f_PlayOneShot(22);

        _step = 0;

        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;

            mh_kassaDesk.localPosition = new Vector3(0, _deskMove.Evaluate(_step), 0.05f);

            yield return null;
        }
    }

    IEnumerator IECloseKassa()
    {
        C_Audio.f_PlayOneShot(22);

        // Steps run from 1 down to 0 so each curve plays backward, undoing the opening in reverse
        // order: desk, lid, then background.
        float _step = 1;

        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;

            mh_kassaDesk.localPosition = new Vector3(0, _deskMove.Evaluate(_step), 0.05f);

            yield return null;
        }

        C_Audio.f_PlayOneShot(21);

        _step = 1;

        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;

            mh_kassaTop.localPosition = new Vector3(-0.4f, _kassaMove.Evaluate(_step), -0.1f);

            yield return null;
        }

        _step = 1;

        Color _color = new Color(1, 1, 1, 1);

        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;

            _color.a = _foonCurve.Evaluate(_step);

            mh_fonSpriteRenderer.color = _color;

            yield return null;
        }

        // Called only after the fade-out has finished.
        c_kassaController.DiectivKassa();
    }
}

/*
 * Runs the taxi stage as one chain of coroutines. The doors open, the four players board one at a
 * time in random order, the doors close and the taxi drives in. The players then leave one at a
 * time in a fresh random order, after which the taxi drives off and the next level is requested.
 * l_countPlayer holds the player indices not yet used in the current pass, and an empty list moves
 * the chain to its next phase. The coroutines share _step, and each one resets it before its loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_TaxiController : MonoBehaviour
{
    [SerializeField] private C_GameMananger c_gameMananger;
    [SerializeField] private C_Player c_player;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private C_Taxi c_taxi;
    [SerializeField] private Transform mh_taxi;
    [SerializeField] private Transform[] mh_door;
    [SerializeField] private AnimationCurve ac_taxiStart;
    [SerializeField] private AnimationCurve ac_taxiDone;
    [SerializeField] private AnimationCurve ac_leftDoor;
    [SerializeField] private AnimationCurve ac_rightDoor;
    private float _step;
    /// <summary>
    /// Refilled with 0 to 3 by AddListPlayer. Each random pick removes the chosen value, so every
    /// index is used once per pass.
    /// </summary>
    private List<int> l_countPlayer = new List<int>();
    public void StartGame()
    {

    }

    public void ActivGame()
    {
        c_player.TaxiActiv();
        AddListPlayer();
        StartCoroutine("IEActivGame");
    }

    private void AddListPlayer()
    {
        l_countPlayer.Clear();
        for (int i = 0; i < 4; i++)
        {
            l_countPlayer.Add(i);
        }
    }

    private IEnumerator IEActivGame()
    {
        C_Audio.f_PlayOneShot(73);
        _step = 0f;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_door[0].localPosition = new Vector3(ac_leftDoor.Evaluate(_step), mh_door[0].localPosition.y, 
                mh_door[0].localPosition.z);
            mh_door[1].localPosition = new Vector3(ac_rightDoor.Evaluate(_step), mh_door[1].localPosition.y,
                mh_door[1].localPosition.z);
            yield return null;
        }
        ActivPlayer();
    }

    public void ActivPlayer()
    {
        if (l_countPlayer.Count > 0)
        {
            // For example, with [0, 2, 3] left, Random.Range(0, 3) picks an index from 0 to 2. The
            // player at that index is boarded, leaving two entries.
            int _index = Random.Range(0, l_countPlayer.Count);
            c_player.TaxiActivPlayer(l_countPlayer[_index]);
            l_countPlayer.Remove(l_countPlayer[_index]);
            StartCoroutine("IEWait");
        }
        else
        {
            // Refilling here gives the leaving phase its own full set of four indices. The idle
            // sounds of all four players are switched off before the doors close.
            AddListPlayer();
            c_player.f_OffSaundIddle(0, false);
            c_player.f_OffSaundIddle(1, false);
            c_player.f_OffSaundIddle(2, false);
            c_player.f_OffSaundIddle(3, false);
            StartCoroutine("IEDoorClose");
        }
    }

    public void ActivPlayerDone()
    {
        if (l_countPlayer.Count > 0)
        {
            int _index = Random.Range(0, l_countPlayer.Count);
            c_player.TaxiGo(l_countPlayer[_index]);
            l_countPlayer.Remove(l_countPlayer[_index]);
            StartCoroutine("IEWaitDone");
        }
        else
        {
            StartCoroutine("IEDone");
        }
    }

    private IEnumerator IEDone()
    {
        // After a one-second pause the finish effects play and the taxi drives off along
        // ac_taxiDone over five seconds. Only then is NextLevel called.
        yield return new WaitForSeconds(1);
        C_Audio.f_PlayOneShot(14);
        c_particle.DoneLevel();
        c_taxi.ActivTaxi();
        _step = 0f;
        while (_step < 1)
        {
            _step += 0.2f * Time.deltaTime;
            mh_taxi.localPosition = new Vector3(ac_taxiDone.Evaluate(_step), -0.3f, -8);
            yield return null;
        }
        c_gameMananger.NextLevel(9);
    }

    private IEnumerator IEWait()
    {
        _step = 0f;
        while (_step < 1)
        {
            // The step rises 0.15 per second, so boardings are about 6.7 s apart. Leavings in
            // IEWaitDone are about 3.3 s apart.
            _step += 0.15f * Time.deltaTime;
            yield return null;
        }
        ActivPlayer();
    }

    private IEnumerator IEDoorClose()
    {
        C_Audio.f_PlayOneShot(73);
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_door[0].localPosition = new Vector3(ac_leftDoor.Evaluate(_step), mh_door[0].localPosition.y,
                mh_door[0].localPosition.z);
            mh_door[1].localPosition = new Vector3(ac_rightDoor.Evaluate(_step), mh_door[1].localPosition.y,
                mh_door[1].localPosition.z);
            yield return null;
        }
        c_taxi.ActivTaxi();
        _step = 0f;
        while (_step < 1)
        {
            _step += 0.2f * Time.deltaTime;
            mh_taxi.localPosition = new Vector3(ac_taxiStart.Evaluate(_step), -0.3f, -8);
            yield return null;
        }
        ActivPlayerDone();
    }

    private IEnumerator IEWaitDone()
    {
        _step = 0f;
        while (_step < 1)
        {
            _step += 0.3f * Time.deltaTime;
            yield return null;
        }
        ActivPlayerDone();
    }

    public void DiectivGame()
    {
        StopAllCoroutines();
    }
}

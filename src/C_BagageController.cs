using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the baggage claim: each round brings the bags in with different looks, one of them is the
/// party's, and tapping it ends the round. After four rounds the level is done.
/// </summary>
public class C_BagageController : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_BagageDone[] c_bagageDone;
    /// <summary>
    /// The number of bag kinds, the length of ms_bagageSprite in every C_BagageDone. It and
    /// _color.Length must not be smaller than c_bagageDone.Length, since no two bags share a look.
    /// </summary>
    [SerializeField]
    private int _countBagageSprite;

    private int _count;
    private List<int> l_idColor = new List<int>();
    private List<int> l_idBagage = new List<int>();

    public void StartGame()
    {
        _count = 0;

        for (int i = 0; i < c_bagageDone.Length; i++)
        {
            c_bagageDone[i].StartGame();
        }
    }

    public void ActivGame()
    {
        _count = 0;
        ActivBagage();
    }

    /// <summary>
    /// Deals each bag a colour and a kind that no other bag of the round has, then marks one at
    /// random as the party's and points the arrows at it.
    /// </summary>
    private void ActivBagage()
    {
        l_idColor.Clear();
        l_idBagage.Clear();

        for (int i = 0; i < c_bagageDone[0]._color.Length; i++)
        {
            l_idColor.Add(i);
        }

        for (int i = 0; i < _countBagageSprite; i++)
        {
            l_idBagage.Add(i);
        }

        for (int i = 0; i < c_bagageDone.Length; i++)
        {
            int t_idColor = Random.Range(0, l_idColor.Count);
            int t_idBagage = Random.Range(0, l_idBagage.Count);

            c_bagageDone[i].ActivGame(l_idColor[t_idColor], l_idBagage[t_idBagage]);

            l_idColor.RemoveAt(t_idColor);
            l_idBagage.RemoveAt(t_idBagage);
        }

        // ActivGame clears _used, so the party's bag is marked after every bag is dealt.
        int _index = Random.Range(0, c_bagageDone.Length);
        c_bagageDone[_index]._used = true;

        c_arrows.ActivArrow(c_bagageDone[_index].gameObject);
    }

    /// <summary>
    /// Called by the party's bag when it is tapped.
    /// </summary>
    public void SelectionBagage()
    {
        c_arrows.DiectivArrow();

        for (int i = 0; i < c_bagageDone.Length; i++)
        {
            c_bagageDone[i].DieactivBagage();
        }

        _count++;

        StopCoroutine("IESelectionBagage");
        StartCoroutine("IESelectionBagage");
    }

    /// <summary>
    /// Waits about 2.5 seconds for the bags to leave (their exits take 2 seconds), then brings the
    /// next round or ends the level after the fourth bag.
    /// </summary>
    private IEnumerator IESelectionBagage()
    {
        float _step = 0;

        while (_step < 1)
        {
            _step += 0.4f * Time.deltaTime;
            yield return null;
        }

        if (_count < 4)
        {
            ActivBagage();
        }
        else
        {
            C_Audio.f_PlayOneShot(14);
            c_particle.DoneLevel();
            c_gameMananger.NextLevel(8);
        }
    }

    public void DiectivGame()
    {
        StopAllCoroutines();
    }
}

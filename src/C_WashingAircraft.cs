using UnityEngine;
using System.Collections;

/// <summary>
/// The aircraft-washing stage. Three tools come in turn: the sponge wipes the mud spots, the
/// washcloth lathers the aircraft and the shower rinses the bubbles off.
/// </summary>
public class C_WashingAircraft : MonoBehaviour
{
    [SerializeField] private C_GameMananger c_gameMananger;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private C_CleaningInstrument c_cleaningInstrument;
    [SerializeField] private C_WashclothInstrument c_washclothInstrument;
    [SerializeField] private C_ShowerInstrument c_showerInstrument;
    [SerializeField] private C_Spots[] c_spots;
    [SerializeField] private GameObject[] mh_instrument;
    private int _idInstrument;

    public void StartGame()
    {
        _idInstrument = 0;
        mh_instrument[0].SetActive(false);
        mh_instrument[1].SetActive(false);
        mh_instrument[2].SetActive(false);
        for (int i = 0; i < c_spots.Length; i++)
        {
            c_spots[i].StartGame();
        }
    }

    public void ActivGame()
    {
        _idInstrument = 0;
        mh_instrument[0].SetActive(true);
        c_cleaningInstrument.StartGame();
    }

    /// <summary>
    /// Called by each tool when its work is done: sponge, then washcloth, then shower, then the
    /// stage ends.
    /// </summary>
    public void NextInstrument()
    {
        _idInstrument++;
        switch (_idInstrument)
        {
            case 1:
                mh_instrument[1].SetActive(true);
                c_washclothInstrument.StartGame();
                break;
            case 2:
                mh_instrument[2].SetActive(true);
                c_showerInstrument.StartGame();
                break;
            default:
                StartCoroutine("IEDone");
                break;
        }
    }

    private IEnumerator IEDone()
    {
        // Leaves the shower about a second to slide out before the stage's done effect.
        yield return new WaitForSeconds(1f);
        C_Audio.f_PlayOneShot(14);
        c_particle.DoneLevel();
        c_gameMananger.NextLevel(5);
    }

    public void DiectivGame()
    {
        StopAllCoroutines();
    }
}

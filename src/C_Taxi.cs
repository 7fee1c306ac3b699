/*
 * After a 0.2 s delay, starts a looped sound that Invoke stops seven seconds later. Over five
 * seconds it moves the taxi vertically along one curve while scaling its shadow with another.
 */
using UnityEngine;
using System.Collections;

public class C_Taxi : MonoBehaviour
{
    [SerializeField] private Transform mh_teni;
    [SerializeField] private Transform mh_taxi;
    [SerializeField] private AnimationCurve ac_moveTaxi;
    [SerializeField] private AnimationCurve ac_moveTeni;
    private float _step;
    public void ActivTaxi()
    {
        StartCoroutine("IEActivTaxi");
    }
    private IEnumerator IEActivTaxi()
    {
        _step = 0f;
        while (_step < 1)
        {
            _step += 5 * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_SetPeriod(74, 19.3f);
        C_Audio.f_PlayPeriod();
        // The sound is stopped by this timer, not by the end of the five-second move.
        Invoke("AudioStop", 7f);
        _step = 0f;
        while (_step < 1)
        {
            _step += 0.2f * Time.deltaTime;
            mh_taxi.localPosition = new Vector3(0,ac_moveTaxi.Evaluate(_step),0);
            mh_teni.localScale = new Vector3(ac_moveTeni.Evaluate(_step), ac_moveTeni.Evaluate(_step), 1);
            yield return null;
        }
    }

    private void AudioStop()
    {
        C_Audio.f_StopPeriod();
    }
}

/*
 * Controls the scanner sprite and four lights, which are cleared in pairs 0–1 and 2–3. LightActiv
 * stores the light and pair. It then either blinks the light through IEActivLight or clears the
 * stored pair and lights the given one steadily. ScanerWork sweeps the scanner along _scanerCurve
 * and back, blinking light 2 at the turn, then calls c_tamognyController.StopScaner. DoneLevel
 * stops every coroutine and turns all lights off.
 */
using System.Collections;
using UnityEngine;

public class C_Scaner : MonoBehaviour
{
	[SerializeField] private C_TamognyController c_tamognyController = null;
	[SerializeField] private SpriteRenderer mh_scanerSpriteRenderer = null;
	[SerializeField] private GameObject[] mh_light = null;
    [SerializeField] private AnimationCurve _scanerCurve = null;

    /// <summary>
    /// _lightId picks the light to turn on and _id picks which pair LightOff clears. IEActivLight
    /// reads both, so a later LightActiv call changes what a running blink uses.
    /// </summary>
    private int _lightId = 0, _id = 0;

    public void StartGame()
	{
        transform.localPosition = new Vector3(-0.06f, -0.6f, -0.6f);
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        mh_scanerSpriteRenderer.enabled = false;

        mh_light[0].SetActive(false);
        mh_light[1].SetActive(false);
        mh_light[2].SetActive(false);
        mh_light[3].SetActive(false);
    }

    public void LightActiv(int id, int idScane)
	{
        _lightId = id;
        _id = idScane;

        // Ids 0 and 2 blink; any other id lights steadily after its stored pair is cleared.
        if(id == 0 || id == 2)
		{
            StartCoroutine("IEActivLight");
		}
        else
		{
            LightOff();
            C_Audio.f_PlayOneShot(33);
            mh_light[id].SetActive(true);
		}
    }

    public void LightOff()
	{
		// Pair values other than 0 and 1 turn nothing off.
		switch (_id)
		{
            case 0:
                mh_light[0].SetActive(false);
                mh_light[1].SetActive(false);
                break;
            case 1:
                mh_light[2].SetActive(false);
                mh_light[3].SetActive(false);
                break;
        }
	}

    public void DoneLevel()
	{
        StopAllCoroutines();

        mh_light[0].SetActive(false);
        mh_light[1].SetActive(false);
        mh_light[2].SetActive(false);
        mh_light[3].SetActive(false);
    }

    public void ScanerWork()
	{
        mh_scanerSpriteRenderer.enabled = true;
        StartCoroutine("Work");
	}

    private IEnumerator Work()
	{
        C_Audio.f_PlayOneShot(32);
        float _step = 0.0f;

        while (_step < 1.0f)
        {
            // Each sweep direction takes 2 seconds at rate 0.5.
            _step += 0.5f * Time.deltaTime;

            transform.localPosition = new Vector3(-0.06f, _scanerCurve.Evaluate(_step), -3.0f);
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            yield return null;
        }

        LightActiv(2, 1);

        _step = 1.0f;

        while (_step > 0.0f)
        {
            _step -= 0.5f * Time.deltaTime;

            transform.localPosition = new Vector3(-0.06f, _scanerCurve.Evaluate(_step), -3.0f);
            // On the way back the y scale is -1, which flips the sprite vertically.
            transform.localScale = new Vector3(1.0f, -1.0f, 1.0f);

            yield return null;
        }

        c_tamognyController.StopScaner();
        mh_scanerSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Three flashes of about 0.2 seconds each (1 / 5), separated by 0.2-second gaps. The light is
    /// left on at the end.
    /// </summary>
    private IEnumerator IEActivLight()
	{
        C_Audio.f_PlayOneShot(34);
        LightOff();
        mh_light[_lightId].SetActive(true);

        float _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += 5.0f * Time.deltaTime;

            yield return null;
        }
        LightOff();
        _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += 5.0f * Time.deltaTime;

            yield return null;
        }

        C_Audio.f_PlayOneShot(34);
        mh_light[_lightId].SetActive(true);
        _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += 5.0f * Time.deltaTime;

            yield return null;
        }
        LightOff();
        _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += 5.0f * Time.deltaTime;

            yield return null;
        }

        C_Audio.f_PlayOneShot(34);
        mh_light[_lightId].SetActive(true);
    }
}

/*
 * Animates one bubble sprite. ActivBuble places the bubble and grows its child from zero, then a
 * looping pulse keeps rescaling the child. When a collider tagged "Drop" lingers in the bubble's
 * trigger, the whole bubble shrinks away, reports once to the shower instrument through AddCount
 * and hides itself. Every scale curve is read from the shared C_WashclothInstrument.mc_this, so
 * that instance must exist before any animation runs. StartGame must be called to clear the _used
 * latch before the bubble can be popped again.
 */
using UnityEngine;
using System.Collections;

public class C_Buble : MonoBehaviour
{
    [SerializeField] private C_ShowerInstrument c_showerInstrument;
    [SerializeField] private SpriteRenderer mh_bubleSpriteRenderer;
    [SerializeField] private Transform mh_cildBuble;
    /// <summary>
    /// Latch set on the first pop. It makes the shrink and the AddCount call happen once per
    /// bubble, even though OnTriggerStay fires on every physics step of an overlap.
    /// </summary>
    private bool _used;
    public void StartGame()
    {
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0, -2.5f, 0);
        transform.localScale = new Vector3(1, 1, 1);
        _used = false;
    }

    public void ActivBuble(Vector3 pos, Sprite _sprite)
    {
        transform.position = pos;
        // The child starts at zero scale so IEActivBuble can grow it in over about 0.67 s, since
        // the step rises 1.5 per second.
        mh_cildBuble.localScale = new Vector3(0,0,0);
        mh_cildBuble.localRotation = new Quaternion(0, 0, 
            Random.Range(-1f, 1f), 1f);
        mh_bubleSpriteRenderer.sprite = _sprite;
        StartCoroutine("IEActivBuble");
    }

    public void DiectivBuble()
    {
        if (!_used)
        {
            _used = true;
            StartCoroutine("IEDiectivBuble");
        }
    }

    private IEnumerator IEDiectivBuble()
    {
        var _step = 1f;
        while (_step > 0)
        {
            // The step falls 0.3 per second, so the shrink lasts about 3.3 s before AddCount runs.
            _step -= 0.3f * Time.deltaTime;
            transform.localScale = new Vector3(C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step),
                C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step), 1);
            yield return null;
        }
        c_showerInstrument.AddCount();
        StopCoroutine("IEWorkBuble");
        gameObject.SetActive(false);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Drop"))
        {
            DiectivBuble();
        }
    }

    private IEnumerator IEActivBuble()
    {
        // Stops a pulse left running from an earlier activation, so the grow animation is not
        // fighting it for the child's scale.
        StopCoroutine("IEWorkBuble");
        var _step = 0f;
        while (_step < 1)
        {
            _step += 1.5f* Time.deltaTime;
            mh_cildBuble.localScale = new Vector3(C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step),
                C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step), 1);
            yield return null;
        }
        ReloadetWork();
    }

    private void ReloadetWork()
    {
        StartCoroutine("IEWorkBuble");
    }

    private IEnumerator IEWorkBuble()
    {
        var _step = 0f;
        while (_step < 1)
        {
            _step += 0.3f* Time.deltaTime;
            mh_cildBuble.localScale = new Vector3(C_WashclothInstrument.mc_this.ac_scaleWork.Evaluate(_step),
                C_WashclothInstrument.mc_this.ac_scaleWork.Evaluate(_step), 1);
            yield return null;
        }
        // Restarts itself after each cycle of about 3.3 s, so the pulse loops until it is stopped
        // by name.
        ReloadetWork();
    }
}

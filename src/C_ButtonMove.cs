using UnityEngine;
using System.Collections;

/// <summary>
/// A tappable button. ActiveButton opens its collider and scales it in along the curve,
/// DiectivButton closes it and scales it out; a tap passes its E_Enums value to the UI controller.
/// </summary>
public class C_ButtonMove : MonoBehaviour
{
    [SerializeField] private C_UIController c_uiController;
    [SerializeField] private E_Enums value;
    [SerializeField] private BoxCollider mh_boxCollider;
    [SerializeField] private AnimationCurve ac_scale;
    [SerializeField] [Range(0,2)] private float _speed;

    public bool _activ;

    public void ActiveButton()
    {
        _activ = true;
        mh_boxCollider.enabled = true;
        StopCoroutine("IEDiectivButton");
        StartCoroutine("IEActiveButton");
    }

    public void DiectivButton()
    {
        _activ = false;
        mh_boxCollider.enabled = false;
        StopCoroutine("IEActiveButton");
        StartCoroutine("IEDiectivButton");
    }

    private void OnMouseDown()
    {
        c_uiController.ClickAction(value);
    }

    private IEnumerator IEActiveButton()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            transform.localScale = new Vector3(ac_scale.Evaluate(_step), ac_scale.Evaluate(_step), 1);
            yield return null;
        }
    }

    /// <summary>
    /// Runs the same curve backwards, from 1 down to 0.
    /// </summary>
    private IEnumerator IEDiectivButton()
    {
        float _step = 1;
        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;
            transform.localScale = new Vector3(ac_scale.Evaluate(_step), ac_scale.Evaluate(_step), 1);
            yield return null;
        }
    }
}

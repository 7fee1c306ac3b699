using UnityEngine;
using System.Collections;

/// <summary>
/// A traveller in the menu: ActivStart shows it and walks it in along x by the curve; DiactivStart
/// stops it and hides it.
/// </summary>
public class C_Animation : MonoBehaviour
{
    [SerializeField] private AnimationCurve ac_walk;
    [SerializeField] [Range(0,2)] private float _speed;

    public void ActivStart()
    {
        gameObject.SetActive(true);
        StartCoroutine("IEActivStart");
    }

    public void DiactivStart()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }

    private IEnumerator IEActivStart()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            transform.localPosition = new Vector3(ac_walk.Evaluate(_step), transform.localPosition.y, transform.localPosition.z);
            yield return null;
        }
    }
}

using UnityEngine;

/// <summary>
/// One mud spot on the aircraft. The sponge rubs it, it fades along the sponge's curve and reports
/// when it is wiped.
/// </summary>
public class C_Spots : MonoBehaviour
{
    [SerializeField] private SpriteRenderer mh_spriteRenderer;
    private float _progress;

    public void StartGame()
    {
        gameObject.SetActive(true);
        _progress = 0;
        mh_spriteRenderer.color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Called every frame the sponge is over the spot; the curve runs from alpha 1 at time 0 to
    /// alpha 0 at its last key, and the spot is wiped once the progress passes that key.
    /// </summary>
    public bool f_SetProgress(AnimationCurve ac_progress)
    {
        _progress += Time.deltaTime;
        mh_spriteRenderer.color = new Color(1, 1, 1, ac_progress.Evaluate(_progress));
        return _progress > ac_progress.keys[ac_progress.keys.Length - 1].time;
    }
}

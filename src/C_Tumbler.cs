/*
 * A switch that shows sprite 0 when off and sprite 1 when on, and reports to C_TumblerController
 * when it becomes on, at most once per StartGame.
 */
using UnityEngine;

public class C_Tumbler : MonoBehaviour
{
    [SerializeField]
    private C_TumblerController c_tumblerController;

    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;
    [SerializeField]
    private Sprite[] ms_sprite;

    bool _activ;

    public void StartGame(bool activ)
    {
        _activ = activ;

        if (!_activ)
        {
            mh_spriteRenderer.sprite = ms_sprite[0];
        }
        else
        {
            mh_spriteRenderer.sprite = ms_sprite[1];

            c_tumblerController.Count();
        }
    }

    private void OnMouseDown()
    {
        // Switches that started on, or were already clicked, ignore further clicks.
        if (!_activ)
        {
            C_Audio.f_PlayOneShot(69);

            mh_spriteRenderer.sprite = ms_sprite[1];

            c_tumblerController.Count();


            _activ = true;
        }
    }
}

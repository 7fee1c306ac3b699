/*
 * Controls one mud patch that fades while the cloth rubs it. Each Clear call lowers its alpha by
 * one frame's time; when alpha reaches zero, it reports its position to the cloth's Count and
 * deactivates itself.
 */
using UnityEngine;

public class C_MudCabine : MonoBehaviour
{
    [SerializeField]
    private C_RegInstrumentCabina c_regInstrumentCabina;
    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;

    public void StartGame()
    {
        mh_spriteRenderer.color = new Color(1,1,1, 1);
    }
    public void Clear()
    {
        mh_spriteRenderer.color = new Color(1, 1, 1, mh_spriteRenderer.color.a - Time.deltaTime);
        if(mh_spriteRenderer.color.a <= 0)
        {
            mh_spriteRenderer.color = new Color(1, 1, 1, 0);
            C_Audio.f_PlayOneShot(13);
            c_regInstrumentCabina.Count(transform.position);
            gameObject.SetActive(false);
        }
    }
}

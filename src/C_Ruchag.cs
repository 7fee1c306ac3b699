/*
 * A lever that, once armed by ActivGame, takes one click: it is pulled down along ac_move,
 * triggers the level-done particles and the road animation, and about 5.84 s later hands control
 * back to C_CabinaController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Ruchag : MonoBehaviour
{
    [SerializeField]
    private C_CabinaController c_cabinaController;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_Road c_road;
    
    [SerializeField]
    private BoxCollider mh_boxCollider;


    [SerializeField]
    private AnimationCurve ac_move;

    public void StartGame()
    {
        transform.localPosition = new Vector3(0.005f, 0.28f, -0.1f);

        // Off until ActivGame, so OnMouseDown cannot fire early.
        mh_boxCollider.enabled = false;
    }

    public void ActivGame()
    {
        c_arrows.ActivArrow(gameObject);
        mh_boxCollider.enabled = true;
    }

    private void OnMouseDown()
    {
        C_Audio.f_PlayOneShot(30);
        c_arrows.DiectivArrow();

        // Disabled at once so a second click cannot restart the pull.
        mh_boxCollider.enabled = false;

        StartCoroutine("IEDown");
    }

    IEnumerator IEDown()
    {
        float _step = 0;
        while(_step < 1)
        {
            // About one second of pulling.
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(0.01f, ac_move.Evaluate(_step), -0.1f);
            yield return null;
        }

        C_Audio.f_PlayOneShot(14);

        c_particle.DoneLevel();

        c_road.StartGame();

        yield return new WaitForSeconds(1.44f);

        C_Audio.f_PlayOneShot(70);

        yield return new WaitForSeconds(4.4f);

        c_cabinaController.DoneWorkCabina();
    }
}

/*
 * Animates one bolt in the wrench task. SetBolt is called by the wrench after it hovers over the
 * bolt. It shows the first sprite, makes the wrench count the bolt, turns the collider off and
 * plays a one-second turn. ActivBolt turns the collider back on. UsedBolt swaps to the second
 * sprite and runs a two-second turn and scale, then emits particles and calls the screwdriver's
 * DoneWork.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Bolt : MonoBehaviour
{
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_BoltInstrument c_boltInstrument;
    [SerializeField]
    private C_Screwdriver c_screwdriver;
    [SerializeField]
    private BoxCollider mh_boxCollider;
    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;
    [SerializeField]
    private Sprite[] ms_sprite;
    [SerializeField]
    private AnimationCurve ac_setBolt;
    [SerializeField]
    private AnimationCurve ac_workBolt;
    [SerializeField]
    private AnimationCurve ac_boltScale;

    private float _step;


    public void SetBolt()
    {
        mh_spriteRenderer.sprite = ms_sprite[0];
        c_boltInstrument.Count(gameObject);
        // With the collider off, the wrench's trigger no longer sees this bolt, so it is not
        // counted again.
        mh_boxCollider.enabled = false;
        StartCoroutine("IESetBolt");
    }
    public void ActivBolt()
    {
        mh_boxCollider.enabled = true;
    }
    public void UsedBolt()
    {
        mh_boxCollider.enabled = false;
        mh_spriteRenderer.sprite = ms_sprite[1];
        transform.localScale = new Vector3(1.3f, 1.3f, 1f);
        StartCoroutine("IEUsedBolt");
    }
    private IEnumerator IESetBolt()
    {
        _step = 0;
        C_Audio.f_PlayOneShot(67);
        while (_step < 1)
        {
            _step += 1* Time.deltaTime;
            // The curve value is written straight into the quaternion's z with w at 1, so curve
            // values are quaternion components, not degrees.
            transform.localRotation = new Quaternion(0, 0, ac_setBolt.Evaluate(_step), 1);
            yield return null;
        }
    }
    private IEnumerator IEUsedBolt()
    {
        _step = 0;
        C_Audio.f_PlayOneShot(68);
        while (_step < 1)
        {
            _step += 0.5f * Time.deltaTime;
            transform.localRotation = new Quaternion(0, 0, ac_workBolt.Evaluate(_step), 1);
            // From the first frame the scale curve overrides the 1.3 scale set in UsedBolt, using
            // the same value for x and y.
            transform.localScale = new Vector3(ac_boltScale.Evaluate(_step), ac_boltScale.Evaluate(_step), 1);
            yield return null;
        }
        C_Audio.f_PlayOneShot(13);
        c_particle.ActivParticle(transform.position, -0.5f);
        // The screwdriver is told only after the full two-second animation has played.
        c_screwdriver.DoneWork();
    }
}

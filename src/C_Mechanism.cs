/*
 * Runs a clickable mechanism. A click is accepted only while the mechanism is neither running nor
 * marked _done; it then swaps the button sprite, enables mh_boxCollider and plays the _move curve
 * up and back down. WrongBagage interrupts that and plays _moveWrong instead. Both paths end by
 * clearing _activ and restoring the first button sprite, so the next click is accepted. StartGame
 * resets position, sprite, collider and both flags.
 */
using System.Collections;
using UnityEngine;

public class C_Mechanism : MonoBehaviour
{
    [SerializeField] private Transform mh_mechanism = null;
    [SerializeField] private BoxCollider mh_boxCollider = null;
    [SerializeField] private SpriteRenderer mh_buttonSpriteRenderer = null;
    [SerializeField] private Sprite[] ms_sprite = null;
    [SerializeField] private AnimationCurve _move = null, _moveWrong = null;
    [SerializeField, Range(0, 2)] private float _speed = 0f;

    private bool _activ = false;
    /// <summary>
    /// Set from outside once the round is over; it blocks clicks until StartGame clears it.
    /// </summary>
    public bool _done = false;

	public void StartGame()
	{
        mh_mechanism.localPosition = new Vector3(-0.03f, 0.4f, 0.05f);
        mh_buttonSpriteRenderer.sprite = ms_sprite[0];

        mh_boxCollider.enabled = false;

        _activ = false;
        _done = false;
    }

	private void OnMouseDown()
	{
		if(!_activ && !_done)
        {
            // Stopping both named coroutines first keeps an earlier run from competing with the
            // new one over mh_mechanism's position.
            StopCoroutine("IEActiv");
            StopCoroutine("IEWrongeBagage");

            mh_buttonSpriteRenderer.sprite = ms_sprite[1];

            _activ = true;
            mh_boxCollider.enabled = true;
            StartCoroutine("IEActiv");
        }
	}

    public void WrongBagage()
    {
        StopCoroutine("IEActiv");
        StopCoroutine("IEWrongeBagage");
        StartCoroutine("IEWrongeBagage");
    }

    private IEnumerator IEWrongeBagage()
    {
        float _step = 0.0f;
        mh_boxCollider.enabled = false;

        while (_step < 1.0f)
        {
            _step += _speed * Time.deltaTime;

            mh_mechanism.localPosition = new Vector3(mh_mechanism.localPosition.x, _moveWrong.Evaluate(_step), mh_mechanism.localPosition.z);

            yield return null;
        }

        _activ = false;
        mh_buttonSpriteRenderer.sprite = ms_sprite[0];
    }

    private IEnumerator IEActiv()
    {
        C_Audio.f_PlayOneShot(42);
        float _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += _speed * Time.deltaTime;

            mh_mechanism.localPosition = new Vector3(mh_mechanism.localPosition.x, _move.Evaluate(_step), mh_mechanism.localPosition.z);

            // The collider switches off once the lift passes y 0.7, so it is only active on the
            // lower part of the upward stroke.
            if (mh_mechanism.localPosition.y > 0.7f) 
            {
                mh_boxCollider.enabled = false;
            }

            yield return null;
        }

        C_Audio.f_PlayOneShot(43);
        _step = 1.0f;
        mh_boxCollider.enabled = false;

        // The return plays the same curve backwards, from step 1 down to 0, at the same rate.
        while (_step > 0.0f)
        {
            _step -= _speed * Time.deltaTime;

            mh_mechanism.localPosition = new Vector3(mh_mechanism.localPosition.x, _move.Evaluate(_step), mh_mechanism.localPosition.z);

            yield return null;
        }

        _activ = false;
        mh_buttonSpriteRenderer.sprite = ms_sprite[0];
    }
}

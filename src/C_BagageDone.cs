/*
 * Drives one luggage item: ActivGame picks its sprites and background tint by index, then
 * IEActivGame slides it in along two curves. While that slide runs, _activ stays true and clicks
 * do nothing. Afterwards a click on a _used item reports to the bagage controller, while an unused
 * one only plays a sound. DieactivBagage picks one of two exit animations from _used, and every
 * animation coroutine writes the shared _step field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_BagageDone : MonoBehaviour
{
    [SerializeField]
    private C_BagageController c_bagageController;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private SpriteRenderer mh_bagageSpriteRenderer;
    [SerializeField]
    private SpriteRenderer mh_fonBagageSpriteRenderer;
    [SerializeField]
    private Sprite[] ms_bagageSprite;
    [SerializeField]
    private Sprite[] ms_fonBagageSprite;
    [SerializeField]
    private AnimationCurve[] ac_moveStart;
    [SerializeField]
    private AnimationCurve[] ac_moveWork;
    [SerializeField]
    private AnimationCurve ac_moveDone;

    private float _step;
    private bool _activ;
    /// <summary>
    /// _idBagage indexes both sprite arrays and _idColor indexes _color, so each must be in range
    /// for those arrays.
    /// </summary>
    public int _idColor, _idBagage;
    public Color[] _color;
    public float zPos;
    /// <summary>
    /// Only ActivGame writes it in this class, setting it to false; it decides both the click
    /// response and which exit animation plays.
    /// </summary>
    public bool _used;



    public void StartGame()
    {
        transform.localPosition = new Vector3(1.3f, -1.5f, zPos);
    }

    public void ActivGame(int idColor, int idBagage)
    {
        _idColor = idColor;
        _idBagage = idBagage;
        transform.localPosition = new Vector3(1.3f, -1.5f, zPos);
        mh_bagageSpriteRenderer.sprite = ms_bagageSprite[_idBagage];
        mh_fonBagageSpriteRenderer.sprite = ms_fonBagageSprite[_idBagage];
        mh_fonBagageSpriteRenderer.color = _color[_idColor];
        _used = false;
        _activ = true;
        // _activ is cleared only when this slide-in finishes, so the item cannot be clicked while
        // it is still moving.
        StartCoroutine("IEActivGame");
    }
    public void DieactivBagage()
    {
        if (_used) StartCoroutine("IEDieactivBagageUsed");
        else if (!_used) StartCoroutine("IEDieactivBagage");
    }
    private void OnMouseDown()
    {
        if (_used && !_activ)
        {
            C_Audio.f_PlayOneShot(44);
            _activ = true;
            c_particle.ActivParticle(transform.position, -0.5f);
            // Stopping all coroutines cuts short any exit animation still running, so the item
            // stays where it was clicked.
            StopAllCoroutines();
            c_bagageController.SelectionBagage();
        }
        if(!_used && !_activ)
        {
            C_Audio.f_PlayOneShot(31);
        }
    }
    private IEnumerator IEActivGame()
    {
        _step = 0;
        while (_step < 1)
        {
            // At 0.3 per second the curve time reaches 1 after about 3.3 seconds; for example, 60
            // frames of 1/60 s add 0.3.
            _step += 0.3f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_moveStart[0].Evaluate(_step), ac_moveStart[1].Evaluate(_step), zPos);
            yield return null;
        }
        _activ = false;
    }

    private IEnumerator IEDieactivBagageUsed()
    {
        _step = 0;
        // Key 0 of the first work curve takes the current height, so the rise starts in place
        // without a jump.
        var _yPosStart = new Keyframe(0, transform.localPosition.y);
        ac_moveWork[0].MoveKey(0, _yPosStart);
        while (_step < 1)
        {
            _step += 1* Time.deltaTime;
            transform.localPosition = new Vector3(transform.localPosition.x, ac_moveWork[0].Evaluate(_step), transform.localPosition.z);
            yield return null;
        }
        _step = 1;
        // Before the curve is played backwards, key 0 is pinned at -0.7, so the item ends at y
        // -0.7 and z 1.5 whatever height it started from.
        _yPosStart = new Keyframe(0, -0.7f);
        ac_moveWork[0].MoveKey(0, _yPosStart);
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            transform.localPosition = new Vector3(transform.localPosition.x, ac_moveWork[0].Evaluate(_step), 1.5f);
            yield return null;
        }
    }
    private IEnumerator IEDieactivBagage()
    {
        _step = 0;
        // The exit curve's first key takes the current x, so the slide starts in place and lasts
        // about 2 seconds at 0.5 per second.
        var _xPos = new Keyframe(0, transform.localPosition.x);
        ac_moveDone.MoveKey(0, _xPos);
        while (_step < 1)
        {
            _step += 0.5f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_moveDone.Evaluate(_step), transform.localPosition.y, transform.localPosition.z);
            yield return null;
        }
    }

}

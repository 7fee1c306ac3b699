/*
 * Drives one piece of baggage through its inspection sequence. ActivBaggage picks a random bag
 * look and tint and gives each c_subjects entry a different random sprite. It then slides the bag
 * in and finally calls c_tamognyController.CheckBaggage. ScanBaggege, ScanPlayer and DoneScane
 * each start one timed coroutine that moves or scales the bag. The bag scan then calls ScanBaggage
 * on subjects 0 to 2, and the player scan calls it on subjects 3 to 5. Each wait adds a rate times
 * Time.deltaTime to a step until it reaches 1, so a rate r lasts about 1/r seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Baggage : MonoBehaviour
{
	[SerializeField] private C_Subjects[] c_subjects = null;
	[SerializeField] private C_TamognyController c_tamognyController = null;
	[SerializeField] private C_Scaner c_scaner = null;
	[SerializeField] private SpriteRenderer[] mh_baggageSpriteRenderer = null;
	[SerializeField] private Transform[] mh_baggageChildren = null;
	[SerializeField] private Sprite[] ms_baggageSprite_0 = null, ms_baggageSprite_1 = null;
	[SerializeField] private Sprite[] ms_subjectSprite = null;
	[SerializeField] private AnimationCurve _xMoveCurve = null, _yMoveCurve = null, _scaleCurve_0 = null, _yMoveDoneCurve = null, _scaleCurve_1 = null;
	[SerializeField, Range(0, 2)] private float _speed = 0f;
    
	public Color[] _colors = null;
    /// <summary>
    /// Pool of sprites not yet handed out this round, kept index-aligned with l_usedSpriteID.
    /// Removing the same index from both keeps each sprite paired with its original
    /// ms_subjectSprite index.
    /// </summary>
    private List<Sprite> l_usedSprite = new List<Sprite>();
    private List<int> l_usedSpriteID = new List<int>();

	public void ActivBaggage()
	{
		transform.localPosition = new Vector3(2.0f, 0.0f, -4.5f);

        int t_value = Random.Range(0, ms_baggageSprite_0.Length);

        // Bag variants 0 and 1 share one vertical offset for both children, and 2 and 3 share
        // another. Any other index leaves the offsets from the previous bag.
        if(t_value == 0 || t_value == 1)
		{
            mh_baggageChildren[0].localPosition = new Vector3(0.0f, -0.3f, 0.0f);
            mh_baggageChildren[1].localPosition = new Vector3(0.0f, -0.3f, 0.0f);
        }
        else if (t_value == 2 || t_value == 3)
		{
            mh_baggageChildren[0].localPosition = new Vector3(0.0f, -0.4f, 0.0f);
            mh_baggageChildren[1].localPosition = new Vector3(0.0f, -0.4f, 0.0f);
        }

        mh_baggageSpriteRenderer[0].sprite = ms_baggageSprite_0[t_value];
        mh_baggageSpriteRenderer[1].sprite = ms_baggageSprite_1[t_value];

        int t_valueColor = Random.Range(0, _colors.Length);
        mh_baggageSpriteRenderer[1].color = _colors[t_valueColor];


        l_usedSprite.Clear();
        l_usedSpriteID.Clear();

        // Refill the pool with every subject sprite and its index, then draw without replacement
        // so no two subjects get the same sprite. There must be at least as many sprites as
        // subjects; for example, 6 subjects drawn from 8 sprites leave 2 unused.
        for (int i = 0; i < ms_subjectSprite.Length; i++)
		{
            l_usedSprite.Add(ms_subjectSprite[i]);
            l_usedSpriteID.Add(i);
        }

        for (int i = 0; i < c_subjects.Length; i++)
		{
            int value = Random.Range(0, l_usedSprite.Count);

            c_subjects[i].StartGame(l_usedSprite[value], l_usedSpriteID[value]);

            l_usedSprite.RemoveAt(value);
            l_usedSpriteID.RemoveAt(value);
        }

        StartCoroutine("IEBaggageMoveStart");
    }

    public void ScanBaggege()
	{
        StartCoroutine("IEScanBaggage");
    }

    public void ScanPlayer()
	{
        StartCoroutine("IEScanPlayer");
    }

    public void DoneScane()
	{
        StartCoroutine("IEDoneScaneBaggage");
    }

    private IEnumerator IEDoneScaneBaggage()
    {
        float _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += _speed * Time.deltaTime;

            // Lerping toward y -2 by a fraction of 0.5 times deltaTime each frame eases the bag
            // down without quite reaching -2. The scale follows _scaleCurve_1 until the last line
            // pins it to 0.7.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, -2.0f, transform.localPosition.z), 0.5f * Time.deltaTime);
            transform.localScale = new Vector3(_scaleCurve_1.Evaluate(_step), _scaleCurve_1.Evaluate(_step), 1.0f);

            yield return null;
        }

        transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
    }

    private IEnumerator IEScanPlayer()
    {
        float _step = 0.0f;

        // Two waits of about 1.43 seconds each (1 / 0.7). Subjects 3 and 4 are scanned after the
        // first wait and subject 5 after the second.
        while (_step < 1.0f)
        {
            _step += 0.7f * Time.deltaTime;

            yield return null;
        }

        c_subjects[3].ScanBaggage();
        c_subjects[4].ScanBaggage();

        _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += 0.7f * Time.deltaTime;

            yield return null;
        }

        c_subjects[5].ScanBaggage();
    }

    private IEnumerator IEScanBaggage()
    {
        bool _activSaund = false;
        float _step = 0.0f, _zEnd = transform.localPosition.z;

        while (_step < 1.0f)
        {
            // At rate 0.4 the pass lasts 2.5 seconds. The sound plays once, when _step passes 0.2
            // (about 0.5 seconds in), and _activSaund keeps it from repeating.
            _step += 0.4f * Time.deltaTime;

            if(_step > 0.2f && !_activSaund)
			{
                C_Audio.f_PlayOneShot(32);
                _activSaund = true;
			}

            // Height follows _yMoveCurve while z moves linearly to 1.44 below where the pass
            // started, for example from -4.5 to -5.94.
            transform.localPosition = new Vector3(transform.localPosition.x, _yMoveCurve.Evaluate(_step), _zEnd + (_step * -1.44f));
            transform.localScale = new Vector3(_scaleCurve_0.Evaluate(_step), _scaleCurve_0.Evaluate(_step), 1.0f);

            yield return null;
        }

        c_subjects[0].ScanBaggage();
        c_subjects[1].ScanBaggage();
        c_subjects[2].ScanBaggage();

        // Id 0 makes c_scaner run its blinking light sequence rather than a steady light.
        c_scaner.LightActiv(0, 0);
    }

    private IEnumerator IEBaggageMoveStart()
	{
        float _step = 0.0f;

        while (_step < 1.0f)
        {
            // x follows _xMoveCurve over 1/_speed seconds while y is kept and z stays at the -4.5
            // set by ActivBaggage.
            _step += _speed * Time.deltaTime;

            transform.localPosition = new Vector3(_xMoveCurve.Evaluate(_step), transform.localPosition.y, -4.5f);

            yield return null;
        }
        C_Audio.f_PlayOneShot(35);

        // A further 1.25-second pause (1 / 0.8) after the sound before control passes to
        // c_tamognyController.
        _step = 0.0f;

        while (_step < 1.0f)
        {
            _step += 0.8f * Time.deltaTime;
            yield return null;
        }

        c_tamognyController.CheckBaggage();
    }
}

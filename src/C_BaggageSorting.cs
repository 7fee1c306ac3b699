using System.Collections;
using UnityEngine;

/// <summary>
/// One bag on the sorting belt: rides a belt point with a random kind (sprite and tag), and drops
/// into a bin when the piston of that kind takes it.
/// </summary>
public class C_BaggageSorting : MonoBehaviour
{
	[SerializeField] private SpriteRenderer mh_bagageSpriteRenderer = null;
	[SerializeField] private BoxCollider mh_boxCollider = null;
	[SerializeField] private Sprite[] ms_bagageSprite = null;
	/// <summary>
	/// One tag per sprite, same order; each is the name held by one bin's C_Pistons.
	/// </summary>
	[SerializeField] private string[] _tagBagage = null;
	[SerializeField] private AnimationCurve ac_drop = null;
	[SerializeField, Range(0, 2)] private float _speed = 0f;

	private C_Conveyor c_conveyor = null;
	private Vector3 _startPos;
	private float _zPos = 0f;

	public void ActivBagage(C_Conveyor conveyor, GameObject point)
	{
		c_conveyor = conveyor;

		transform.parent = point.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;

		int t_value = Random.Range(0, ms_bagageSprite.Length);

		mh_bagageSpriteRenderer.sprite = ms_bagageSprite[t_value];
		gameObject.tag = _tagBagage[t_value];

		mh_boxCollider.enabled = true;
	}

	/// <summary>
	/// z is the depth in the bin; each bag taken sits closer than the last.
	/// </summary>
	public void MoveBagage(GameObject parent, float z)
	{
		mh_boxCollider.enabled = false;

		c_conveyor.RemoveBagage(this);

		transform.parent = parent.transform;
		transform.localRotation = Quaternion.identity;

		// The bag takes its depth at once and then drops to the bin's origin.
		_startPos = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
		transform.localPosition = _startPos;
		_zPos = z;

		StartCoroutine("IEMoveBagage");
	}

	/// <summary>
	/// The belt wrapped: a bag still riding it is removed.
	/// </summary>
	public void Diectiv()
	{
		Destroy(gameObject);
	}

	public void DoneWork()
	{
		mh_boxCollider.enabled = false;
	}

	/// <summary>
	/// The curve runs from 0 to 1 and carries the bag from where it was taken to the bin's
	/// origin, staying at depth _zPos.
	/// </summary>
	private IEnumerator IEMoveBagage()
	{
		float _step = 0.0f;
		Vector3 _endPos = new Vector3(0.0f, 0.0f, _zPos);

		while (_step < 1.0f)
		{
			_step += _speed * Time.deltaTime;

			transform.localPosition = Vector3.Lerp(_startPos, _endPos, ac_drop.Evaluate(_step));

			yield return null;
		}
	}
}

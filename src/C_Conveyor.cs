/*
 * Moves a conveyor segment upward every frame in its own space. Once its local y passes 8, it
 * snaps back below mh_point and replaces its bags with _changeBagage new C_BaggageSorting
 * instances placed at mh_bagagePoint. cl_baggageSorting holds the live bags; bags leave it through
 * RemoveBagage, and DoneWork forwards to each bag still listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_Conveyor : MonoBehaviour
{
	[SerializeField] private C_BaggageSorting c_bagageSortingPrefabs = null;
	[SerializeField] private Transform mh_point = null;
	[SerializeField] private Transform[] mh_bagagePoint = null;
	[SerializeField, Range(0, 2)] private float _speed = 0f;

	public List<C_BaggageSorting> cl_baggageSorting = new List<C_BaggageSorting>();
	/// <summary>
	/// Number of bags spawned per cycle. Each spawn uses mh_bagagePoint[i], so this must not exceed
	/// that array's length.
	/// </summary>
	public int _changeBagage = 0;

	public void StartGame()
	{
		cl_baggageSorting.Clear();

		for (int i = 0; i < _changeBagage; i++)
		{
			C_BaggageSorting t_bagage = Instantiate(c_bagageSortingPrefabs);
			t_bagage.ActivBagage(this, mh_bagagePoint[i].gameObject);
			cl_baggageSorting.Add(t_bagage);
		}
	}

	private void Update()
	{
		Move();
	}

	private void Move()
	{
		transform.Translate(Vector3.up * _speed * Time.deltaTime);

		if (transform.localPosition.y > 8.0f)
		{
			Restart();
		}
	}

	private void Restart()
	{
		// Puts y 4.538 below mh_point and takes z from mh_point, keeping the current x.
		transform.localPosition = new Vector3(transform.localPosition.x, mh_point.localPosition.y - 4.538f, mh_point.localPosition.z);

		if (cl_baggageSorting.Count > 0)
		{
			for (int i = 0; i < cl_baggageSorting.Count; i++)
			{
				cl_baggageSorting[i].Diectiv();
			}
		}

		cl_baggageSorting.Clear();

		for (int i = 0; i < _changeBagage; i++)
		{
			C_BaggageSorting t_bagage = Instantiate(c_bagageSortingPrefabs);
			t_bagage.ActivBagage(this, mh_bagagePoint[i].gameObject);
			cl_baggageSorting.Add(t_bagage);
		}
	}

	public void RemoveBagage(C_BaggageSorting bagage)
	{
		cl_baggageSorting.Remove(bagage);
	}

	public void DoneWork()
	{
		for (int i = 0; i < cl_baggageSorting.Count; i++)
		{
			cl_baggageSorting[i].DoneWork();
		}
	}
}

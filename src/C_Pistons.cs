/*
 * Trigger that accepts a bag whose tag equals the name field. An accepted bag is moved via
 * MoveBagage, counted through c_sortingController with this piston's id, and the trigger is
 * disabled. A bag with any other tag calls WrongBagage on c_mechanicm instead.
 */
using UnityEngine;

public class C_Pistons : MonoBehaviour
{
	[SerializeField] private C_SortingController c_sortingController = null;
    [SerializeField] private C_Mechanism c_mechanicm = null;
    [SerializeField] private GameObject mh_parent = null;
    [SerializeField] private BoxCollider mh_boxCollider = null;
    
    public int id = 0;

    private float _zPos = -2.0f;
    public string name = string.Empty;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject != null)
		{
            if(other.gameObject.tag == name)
            {
                // _zPos drops by 0.1 before it is passed, so the first accepted bag gets -2.1.
                other.gameObject.GetComponent<C_BaggageSorting>().MoveBagage(mh_parent, _zPos -= 0.1f);
                c_sortingController.AddCount(other.gameObject.GetComponent<C_BaggageSorting>(), id);

                mh_boxCollider.enabled = false;
            }
            else if(other.gameObject.tag != name)
            {
                c_mechanicm.WrongBagage();
            }
		}
	}
}

/*
 * Spins its object about the z axis at 100 degrees per second, in the negative direction.
 */
using UnityEngine;

public class C_Radar : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(-Vector3.forward * 100 * Time.deltaTime);
    }
}

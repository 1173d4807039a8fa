/*
 * Draws a white wire sphere of radius 1 at this object in the scene view.
 */
using UnityEngine;

public class sc_test_point:MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color=Color.white;
		Gizmos.DrawWireSphere(transform.position,1);
	}
}

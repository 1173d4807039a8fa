/*
 * Sets hit while a collider whose root holds an sc_man with player set stays in this trigger at
 * normal time scale. Any collider leaving clears it.
 */
using UnityEngine;

public class sc_hitarea : MonoBehaviour {
	
	public bool hit;
	
	void OnTriggerStay(Collider _collision)
	{
		
		if(_collision.transform.root.GetComponent<sc_man>()&&_collision.transform.root.GetComponent<sc_man>().player&&Time.timeScale==1)
		{
			hit=true;
		}
		
	}
	void OnTriggerExit(Collider _collision)
	{
		hit=false;
	}
}

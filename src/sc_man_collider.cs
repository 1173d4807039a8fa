/*
 * Acts as a short-lived spawn probe. After a random 0.1–1 s delay, Create spawns a walking unit
 * from script_path's man list at this position and destroys the probe. If any collider stays in
 * its trigger first, the probe is destroyed and nothing spawns. point and script_path must be
 * assigned before Create runs.
 */
using UnityEngine;

public class sc_man_collider : MonoBehaviour {
	[HideInInspector] public ClassPathPoint point;
	[HideInInspector] public sc_game script_game;
	[HideInInspector] public sc_path script_path;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("Create",Random.Range(0.1f,1.0f));
	}
	
	void OnTriggerStay(Collider _collision)
	{
		if(_collision){Destroy(gameObject);}
		
	}
	void Create()
	{
		
		
		ClassTownMan man=null;
		
		// A positive point.man picks that entry directly. Otherwise an index is drawn uniformly
		// from procent, so an index listed twice is twice as likely.
		if(point.man>0)
		{
			 man=script_path.man[point.man];
		}
		else
		{
			int ran=script_path.procent[Random.Range(0,script_path.procent.Count)];
			man=script_path.man[ran];
		}
		
		Transform folower=script_game.CreateUnit(null,man.clan,man.type,transform.position,transform.eulerAngles,false,0);
		folower.GetComponent<sc_bot>().walk=true;
		
		Destroy(gameObject);
	}

	
}

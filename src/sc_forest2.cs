/*
 * Spawns a unit and then keeps a self-rescheduling loop running that places animals on the ground
 * around the camera. Each CreateAnimal call schedules the next one in 5–10 s and a DestroyAnimals
 * pass 1 s later. That pass removes tracked animals that have drifted too far from the camera,
 * taking them out of both this list and script_game.animals.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_forest2 : MonoBehaviour {
	
	[SerializeField] private Transform spawn_player;
	
	
	[SerializeField] private Transform camera_transform;
	[SerializeField] private Transform[] spawn_point;
	[SerializeField] private Transform[] animals_ob;
	[SerializeField] private sc_game script_game;
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_info script_info;
	[SerializeField] private sc_hitarea hit_area;
	[SerializeField] private gui_button2 button;
	[SerializeField] private sc_language language;
	[SerializeField] private sc_player script_player;
	[SerializeField] private win_addtoinventory script_addinv;
	[SerializeField] private int max_animals;
	[SerializeField] private int create_distance;
	
	public List<Transform> animals=new List<Transform>();
	
	private sc_man script_man;
	
	private ClassGlobalUnit player;

	// Use this for initialization
	void Start () 
	{			

		
		script_game.CreateUnit(null,0,0,spawn_player.position,spawn_player.eulerAngles,true,1);

		
		Invoke("CreateAnimal",Random.Range(5.0f,10.0f));
		
		// This replaces any Inspector value. For example, a stored "mans_town" of 2 gives 5, and a
		// missing key reads as 0, which gives 3.
		max_animals=PlayerPrefs.GetInt("mans_town")+3;
		
	}
	void AfterStart ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	void CreateAnimal()
	{
		// Rescheduling happens before the early returns below, so the loop continues even when
		// this call spawns nothing.
		Invoke("CreateAnimal",Random.Range(5.0f,10.0f));
		Invoke("DestroyAnimals",1);
		int random=Random.Range(0,3);
		// Range(0,3) on ints returns 0, 1 or 2, so a third of calls skip at random. Spawning also
		// continues only while Count is at most max_animals.
		if(random==0||animals.Count>max_animals){return;}
		RaycastHit hit;
		
		float angly=Random.value*360;

		
		Vector3 vec=camera_transform.position;
		// This places the candidate 30 units from the camera horizontally. For example, angly 90
		// gives cos(0)=1 and sin(0)=0, so the offset is +30 on x.
		vec+=new Vector3(30*Mathf.Cos((angly-90)*Mathf.Deg2Rad), 0, 30*Mathf.Sin((angly-90)*Mathf.Deg2Rad));
		
		

		// The ray starts 200 above the candidate and runs 500 down, so it finds ground as far as
		// 300 below the candidate's height.
		if(Physics.Raycast(vec + new Vector3(0, 200, 0),-Vector3.up,out hit,500))
		{	
			vec=new Vector3(vec.x,hit.point.y,vec.z);
			// Points on trees or triggers, or outside the ±400 square in x and z, are abandoned
			// without a retry.
			if(hit.transform.tag=="tree"||hit.transform.tag=="trigger"||vec.x<-400||vec.x>400||vec.z<-400||vec.z>400){return;}
			Transform new_animal=Instantiate(animals_ob[Random.Range(0,animals_ob.Length)],vec,Quaternion.Euler(0, Random.value*360, 0)) as Transform;
			new_animal.GetComponent<sc_animal>().script_forest=this;
			new_animal.GetComponent<sc_animal>().script_game=script_game;
			
		}
				
	}
	void DestroyAnimals()
	{
		// Looping backwards keeps RemoveAt from shifting entries that are still to be visited.
		for(int i=animals.Count-1;i>=0;i--)
		{
			Transform animal=animals[i];
			// Destroyed transforms test false and are skipped, so they stay in the list.
			if(!animal){continue;}
			float dist=Vector3.Distance(camera_transform.position,animal.position);
			// For example, with create_distance 100, an animal more than 150 from the camera is
			// removed.
			if(dist>(create_distance+50))
			{
				animals.RemoveAt(i);
				script_game.animals.Remove(animal);
				Destroy(animal.gameObject);
			}
		}
		
	}
	public void AddToInventory(int[] _objects)
	{
		script_addinv.AddToInventory(_objects);
	}
}

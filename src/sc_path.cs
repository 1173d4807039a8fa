using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassTownMan
{
	public int clan;
	public int type;
}
public class sc_path:MonoBehaviour
{
	public List<ClassTownMan> man=new List<ClassTownMan>();
	public List<int> procent=new List<int>();
	[SerializeField]
	private Transform[] points;
	[SerializeField]
	private Transform man_collider;
	[SerializeField]
	private sc_game script_game;
	void Start()
	{
		for(int i=0;i<points.Length;i++)
		{
			sc_man_collider script_collider=(Instantiate(man_collider,points[i].position,points[i].rotation) as Transform).GetComponent<sc_man_collider>();
			script_collider.point=points[i].GetComponent<sc_path_point>().path;
			script_collider.script_game=script_game;
			script_collider.script_path=this;
		}
	}
}

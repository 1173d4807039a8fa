/*
 * Holds a map unit's army as a list of unit types and counts, and registers itself in
 * sc_global_game's unit list on Start. ColculateSolders turns that list into unit_count and power
 * using level data from script_info. AddUnits changes the list and recalculates once Start has
 * run. OnGUI labels the unit with "name-count" in its clan color while the game is unpaused and
 * fight is unset.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class sc_global_unit : MonoBehaviour {
	
	public Transform fight;
	
	/// <summary>
	/// This field hides the inherited Object.name property, so code in this class reads the field
	/// and not the GameObject's name.
	/// </summary>
	public string name;
	public int index;
	public int clan;
	public int unit_count;
	public int power;
	public int team;
	public int level;
	public int place;
	public int home;
	public int type;	
	
	public bool player;
	public bool hide;
	
	public bool siege; //осада
	
	public List<ClassGlobalTypeUnit> unit=new List<ClassGlobalTypeUnit>();
	public List<int> inventory=new List<int>();
	public List<Transform> friend=new List<Transform>();
	
	public int scale=1;
	public Color color;
	
	private Transform game_ob;
	private sc_global_game script_game;
	private sc_info script_info;
	
	// Use this for initialization
	void Start () 
	{
		
		game_ob=GameObject.Find("GlobalGame").transform;
		script_game=game_ob.GetComponent<sc_global_game>();
		script_info=GameObject.Find("Info").GetComponent<sc_info>();
		
		color=script_info.clan[clan].color;
		script_game.unit.Add(transform);
		
		ColculateSolders();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void ColculateSolders()
	{
		unit_count=0;
		power=0;
		for(int i=0;i<unit.Count;i++)
		{
			unit_count+=unit[i].count;
			// power sums level times count. For example, entries of (count 3, level 2) and (count
			// 1, level 5) give unit_count 4 and power 11.
			power+=script_info.clan[unit[i].clan].units[unit[i].type].level*unit[i].count;
		}
	}
	public void AddUnits(bool _add, List<ClassGlobalTypeUnit> _units)
	{
		for(int i=0;i<_units.Count;i++)
		{
			if(_add)
			{
				unit.Add(_units[i]);
			}
			else
			{
				// List.Remove takes out the first matching entry and ignores one that is absent.
				unit.Remove(_units[i]);
			}
		}

		// script_info is only set in Start, so calls made before Start skip the totals. Start then
		// computes them itself.
		if(script_info)
		{
			ColculateSolders();
		}
		
	}
	

	public void HitUnit(Transform _unit)
	{
		script_game.HitUnit(transform,_unit);
	}
	
	void OnGUI()
	{
		if(!script_game.pause)
		{
			
			
			
			if(!fight)
			{
			
				
				Vector3 pos=transform.position;
						
				// The label sits 3 + scale/2 above the unit, using integer division: scale 1 gives
				// 3 and scale 3 gives 4.
				Vector3 guipos=Camera.main.WorldToScreenPoint(pos+new Vector3(0,3+scale/2,0));
				Vector3 vec=Camera.main.transform.InverseTransformPoint(pos+new Vector3(0,3+scale/2,0));	
		
				if(vec.z>0)
				{
			
					string unit_counter=name+"-"+unit_count;
			
			
			
			
					// Building a new Color from r, g and b gives alpha 1, whatever the clan
					// color's alpha is.
					script_game.DrawText(guipos, unit_counter, 0, new Color(color.r,color.g,color.b));
			
			
			
			
			
				}
			}
		}
	}
	
	
}

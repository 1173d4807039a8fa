/*
 * Sets up and runs the global map. Start finds or creates the Fight object and caches its
 * sc_fight. CreateUnits then spawns the player's map unit from clan 0, and for every other clan
 * one bot-driven map unit per listed global unit, each with an army filled from clan data. When
 * two units meet, HitUnit does one of three things: opens the GUI fight menu with both sides'
 * nearby clan mates when the player is involved, hides a unit at a unit of higher type, or starts
 * or joins a map fight object. GoTo opens the GUI visit menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class sc_global_game:MonoBehaviour
{
	[SerializeField]
	private sc_gui script_gui;
	[SerializeField]
	private sc_info script_info;
	/// <summary>
	/// These are the map units that sc_global_bot scans for enemies and HitUnit scans for allies.
	/// </summary>
	public List<Transform> unit=new List<Transform>();
	public List<ClassPathPoint> path=new List<ClassPathPoint>();
	public List<ClassTarget> target=new List<ClassTarget>();
	[SerializeField]
	private Transform[] spawn_point;
	[SerializeField]
	private Transform _camera;
	public bool pause;
	public GUIStyle gui_style;
	/// <summary>
	/// Indexed by a unit's home value, both for a bot's home lookup and for its spawn position.
	/// </summary>
	public Transform[] buildings;
	sc_fight script_fight;
	public Transform fight_ob,global_fight_ob;
	// Use this for initialization
	void Start () 
	{
		Transform _battle=null;
		// Reuses an object named Fight if the scene has one; otherwise it instantiates fight_ob,
		// and the rename below lets GameObject.Find locate the copy.
		if(GameObject.Find("Fight")!=null)
		{
				_battle = GameObject.Find("Fight").transform;
			
		}
		if(!_battle)
		{
			_battle = Instantiate(fight_ob) as Transform;

		}
		_battle.name="Fight";
		script_fight=_battle.GetComponent<sc_fight>();
		CreateUnits();
	}
	// Update is called once per frame
	void Update () 
	{
	}
	public void DrawText(Vector2 _position,string _text,int _style,Color _color)
	{
		gui_style.normal.textColor=_color;
		GUI.color=Color.black;
		// _position.y counts up from the bottom of the screen; it is flipped into GUI space, with
		// a black shadow drawn under a white copy offset 2 pixels.
		GUI.Label(new Rect(_position.x,Screen.height-_position.y,100,100),_text,gui_style);
		GUI.color=Color.white;
		GUI.Label(new Rect(_position.x+2,Screen.height-_position.y+2,100,100),_text,gui_style);
	}
	public void HitUnit(Transform _unit1,Transform _unit2)
	{
		sc_global_unit script_unit=_unit1.GetComponent<sc_global_unit>();
		sc_global_unit script_unit2=_unit2.GetComponent<sc_global_unit>();
		List<Transform> units=new List<Transform>();
		List<Transform> units2=new List<Transform>();
		units.Add(_unit1);
		units2.Add(_unit2);
		// When the player is in the contact, every other type-0 unit that shares a clan with
		// either side and is within 30 units joins that side. The sides' armies are pooled into
		// two ClassFightUnit entries on sc_fight's unit list, and the GUI opens menu 1.
		if(script_unit.player || script_unit2.player)
		{
			for(int i=0;i<unit.Count;i++)
			{
				sc_global_unit script_2=unit[i].GetComponent<sc_global_unit>();
				if(unit[i]!=_unit1 && unit[i]!=_unit2)
				{
					if(script_2.type==0 && script_unit.clan==script_2.clan)
					{
						float dis=Vector3.Distance(_unit1.position,unit[i].position);
						if(dis<30)
						{
							units.Add(unit[i]);
						}
					}
					if(script_2.type==0 && script_unit2.clan==script_2.clan)
					{
						float dis=Vector3.Distance(_unit1.position,unit[i].position);
						if(dis<30)
						{
							units2.Add(unit[i]);
						}
					}
				}
			}
			ClassFightUnit class_unit=new ClassFightUnit();
			// For example, two units with unit_count 5 and 3 give a count of 8, and the pooled
			// list holds both units' entries.
			for(int i=0;i<units.Count;i++)
			{
				sc_global_unit script=units[i].GetComponent<sc_global_unit>();
				class_unit.count+=script.unit_count;
				for(int ii=0;ii<script.unit.Count;ii++)
				{
					class_unit.unit.Add(script.unit[ii]);
				}
			}
			script_fight.unit.Add(class_unit);
			class_unit=new ClassFightUnit();
			for(int i=0;i<units2.Count;i++)
			{
				sc_global_unit script=units2[i].GetComponent<sc_global_unit>();
				class_unit.count+=script.unit_count;
				for(int ii=0;ii<script.unit.Count;ii++)
				{
					class_unit.unit.Add(script.unit[ii]);
				}
			}
			script_fight.unit.Add(class_unit);
			script_gui.SetUnits(units,units2);
			script_gui.SetUnit(_unit1,_unit2);
			// A level of 0 on the opposing unit is shown as level 1.
			if(script_unit2.level==0)
			{
				script_gui.level=1;
			}
			else
			{
				script_gui.level=script_unit2.level;
			}
			script_gui.ActivateMenu(true,1);
		}
		else
		{
			// An opposing unit with a type above 0 is not fought; _unit1's mover hides at _unit2
			// instead.
			if(script_unit2.type>0)
			{
				_unit1.GetComponent<sc_global_move>().Hide(true,_unit2);
			}
			else
			{
				// If _unit2 is not in a map fight, a new one is made. If it is and _unit1 is not,
				// _unit1 joins the side whose first unit shares its clan, and joins neither if no
				// side matches.
				if(script_unit2.fight==null)
				{
					CreateGlobalFight(_unit1,_unit2);
				}
				else if(script_unit2.fight!=null && script_unit.fight==null)
				{
					sc_global_fight global_script=script_unit2.fight.GetComponent<sc_global_fight>();
					if(global_script.units1[0].GetComponent<sc_global_unit>().clan==script_unit.clan)
					{
						script_unit.fight=script_unit2.fight;
						global_script.units1.Add(_unit1);
					}
					else if(global_script.units2[0].GetComponent<sc_global_unit>().clan==script_unit.clan)
					{
						script_unit.fight=script_unit2.fight;
						global_script.units2.Add(_unit1);
					}
				}
			}
		}
	}
	/// <summary>
	/// Opens GUI menu 2 with _unit1 alone on one side and _unit2 plus its friends on the other.
	/// </summary>
	public void GoTo(Transform _unit1,Transform _unit2)
	{
		List<Transform> units=new List<Transform>();
		List<Transform> units2=new List<Transform>();
		sc_global_unit script_unit=_unit1.GetComponent<sc_global_unit>();
		sc_global_unit script_unit2=_unit2.GetComponent<sc_global_unit>();
		units.Add(_unit1);
		units2.Add(_unit2);
		for(int i=0;i<script_unit2.friend.Count;i++)
		{
			units2.Add(script_unit2.friend[i]);
		}
		script_gui.SetUnit(_unit1,_unit2);
		script_gui.SetUnits(units,units2);
		script_gui.ActivateMenu(true,2);
	}
	/// <summary>
	/// The player is built from clan 0's first global unit at spawn_point[0]. It is wired into
	/// sc_global_player, the camera and the GUI before any bot is created.
	/// </summary>
	void CreateUnits()
	{
		ClassGlobalMapUnit global_unit=script_info.clan[0].global_units[0];
		Transform unit_ob=Instantiate(script_info.global_unit,spawn_point[0].position,spawn_point[0].rotation) as Transform;
		unit_ob.GetComponent<sc_global_move>().CreateBody(script_info.icon[0]);
		unit_ob.GetComponent<sc_global_unit>().player=true;
		unit_ob.GetComponent<sc_global_unit>().name=script_info.clan[0].global_units[0].name;
		unit_ob.GetComponent<sc_global_unit>().clan=0;
		CreateUnitArmy(global_unit,unit_ob,0);
		GetComponent<sc_global_player>().player=unit_ob;
		_camera.GetComponent<sc_global_camera>().target=unit_ob;
		script_gui.unit=unit_ob;
		GetComponent<sc_global_player>().script_move=unit_ob.GetComponent<sc_global_move>();
		script_gui.script_unit=unit_ob.GetComponent<sc_global_unit>();
		for(int i=0;i<script_info.clan.Count;i++)
		{
			// Clan 0 is the player's clan, so it gets no bots.
			if(i==0){continue;}
			for(int i2=0;i2<script_info.clan[i].global_units.Length;i2++)
			{
				ClassGlobalMapUnit global_unit2=script_info.clan[i].global_units[i2];
				Transform unit_ob2=Instantiate(script_info.global_unit) as Transform;
				unit_ob2.gameObject.AddComponent(typeof(sc_global_bot));
				//Добавить бота юниту
				unit_ob2.GetComponent<sc_global_unit>().clan=i;
				unit_ob2.GetComponent<sc_global_unit>().name=global_unit2.name;
				unit_ob2.GetComponent<sc_global_unit>().home=global_unit2.home;
				unit_ob2.GetComponent<sc_global_move>().CreateBody(script_info.icon[global_unit2.icon]);
				// A home of 0 leaves the unit where Instantiate put it; any other home scatters it
				// up to 10 units on x and z around that building.
				if(global_unit2.home>0)
				{
					unit_ob2.position=buildings[global_unit2.home].position+new Vector3(Random.Range(-10f,10f),0,Random.Range(-10f,10f));
				}
				CreateUnitArmy(global_unit2,unit_ob2,i);
			}
		}
	}
	/// <summary>
	/// Splits max_units evenly over the listed unit types with integer division. For example, 10
	/// over 3 types gives 3 each, and the remainder of 1 is dropped.
	/// </summary>
	void CreateUnitArmy(ClassGlobalMapUnit _global_unit,Transform _unit,int _clan)
	{
		sc_global_unit script_unit=_unit.GetComponent<sc_global_unit>();
		List<ClassGlobalTypeUnit> units=new List<ClassGlobalTypeUnit>();
		for(int i=0;i<_global_unit.units.Length;i++)
		{
			ClassGlobalTypeUnit type_units=new ClassGlobalTypeUnit();
			type_units.clan=_clan;
			type_units.type=_global_unit.units[i];
			type_units.count=_global_unit.max_units/_global_unit.units.Length;
			units.Add(type_units);
		}
		script_unit.AddUnits(true,units);
	}
	/// <summary>
	/// Picks a random point inside the target's rectangle, with half-extents size.x on x and size.y
	/// on z. It then drops the point onto the first collider below by casting 1000 units down from
	/// 500 above; with no hit, the flat point is returned.
	/// </summary>
	public Vector3 GetRandomPlace(int _place)
	{
		ClassTarget target_class=target[_place];
		Vector3 targetPosition=target_class._position+new Vector3(Random.Range(-target_class.size.x,target_class.size.x),0,Random.Range(-target_class.size.y,target_class.size.y));
		RaycastHit hit;
		if(Physics.Raycast(targetPosition+new Vector3(0,500,0),Vector3.down,out hit,1000))
		{
			targetPosition=hit.point;
		}
		return targetPosition;

	}

	/// <summary>
	/// Places a new map fight where _unit1 stands, puts each unit on its own side, and points both
	/// units' fight field at it, which is how HitUnit later lets others join.
	/// </summary>
	public void CreateGlobalFight(Transform _unit1,Transform _unit2)
	{
		Transform global_fight=Instantiate(global_fight_ob) as Transform;
		global_fight.position=_unit1.position;
		global_fight.GetComponent<sc_global_fight>().units1.Add(_unit1);
		global_fight.GetComponent<sc_global_fight>().units2.Add(_unit2);
		_unit1.GetComponent<sc_global_unit>().fight=global_fight;
		_unit2.GetComponent<sc_global_unit>().fight=global_fight;
	}
	/// <summary>
	/// Totals the power of each side's units.
	/// </summary>
	public void GlobalFight(List<Transform> units1,List<Transform> units2)
	{
		int unit1_power=0;
		int unit2_power=0;
		for(int i=0;i<units1.Count;i++)
		{
			sc_global_unit _unit=units1[i].GetComponent<sc_global_unit>();
			unit1_power+=_unit.power;
		}
		for(int i=0;i<units2.Count;i++)
		{
			sc_global_unit _unit=units2[i].GetComponent<sc_global_unit>();
			unit2_power+=_unit.power;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassButtonUnit
{
}
public class sc_gui:MonoBehaviour
{
	public Transform unit;
	public sc_global_unit script_unit;
	public sc_info script_info;
	public int unit_select;
	public bool inventory_select;
	public int inventory_select_num;
	public int level;
	[SerializeField]
	private GUIStyle[] gui_style;
	[SerializeField]
	private sc_inventory script_inventory;
	[SerializeField]
	private sc_man_inventory script_man_inventory;
	sc_global_game script_game;
	List<Transform> units=new List<Transform>(),units2=new List<Transform>();
	Transform unit1,unit2;
	int menu;
	void Start()
	{
		script_game=GameObject.Find("GlobalGame").GetComponent<sc_global_game>();
	}
	void Update()
	{
		script_inventory.unit=unit;
		script_man_inventory.script_unit=script_unit;
	}
	public void SelectInventory(bool _select,int _num)
	{
		inventory_select=_select;
		inventory_select_num=_num;
	}
	public void UpdateInventory(int _type,ClassGlobalUnit _unit)
	{
		// An item put into an empty slot was not swapped back, so it leaves the army's inventory.
		if(script_unit.inventory[inventory_select_num]==_unit.armor[_type].value[0])
		{
			script_unit.inventory.RemoveAt(inventory_select_num);
		}
		GameObject.Find("BodyScreen").GetComponent<sc_body_screen>().CreateUnit(_unit,false,false,false,false);
	}
	public void DrawText2(Vector3 _position,string _text,int _style)
	{
		GUI.color=Color.black;
		GUI.Label(new Rect(_position.x+2,_position.y+2,100,100),_text,gui_style[_style]);
		GUI.color=Color.white;
		GUI.Label(new Rect(_position.x,_position.y,100,100),_text,gui_style[_style]);
	}
	public void SetUnits(List<Transform> _units,List<Transform> _units2)
	{
		units=_units;
		units2=_units2;
	}
	public void SetUnit(Transform _unit1,Transform _unit2)
	{
		unit1=_unit1;
		unit2=_unit2;
	}
	/// <summary>
	/// Menu 1 is the battle, menu 2 the approach; an open menu pauses the map.
	/// </summary>
	public void ActivateMenu(bool _active,int _menu)
	{
		menu=_active?_menu:0;
		script_game.pause=_active;
	}
	void OnGUI()
	{
		if(menu==0)
		{
			return;
		}
		DrawSide(units,Screen.width*0.2f);
		DrawText2(new Vector3(Screen.width*0.45f,Screen.height*0.3f,0),"VS",0);
		DrawSide(units2,Screen.width*0.6f);
		if(menu==1)
		{
			DrawText2(new Vector3(Screen.width*0.45f,Screen.height*0.15f,0),"Level "+level,0);
		}
		// The buttons sit in the bottom tenth, where a map click moves nothing, so the click that
		// opened the menu cannot press them.
		Vector2 button_size=new Vector2(Screen.width/8,Screen.height*0.08f);
		if(menu==2 && GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.91f,button_size.x,button_size.y),"Go"))
		{
			unit.GetComponent<sc_global_move>().Go(Vector3.zero,unit2);
			ActivateMenu(false,0);
		}
		if(GUI.Button(new Rect(Screen.width*0.55f,Screen.height*0.91f,button_size.x,button_size.y),"Close"))
		{
			ActivateMenu(false,0);
		}
	}
	void DrawSide(List<Transform> _units,float _x)
	{
		for(int i=0;i<_units.Count;i++)
		{
			sc_global_unit script=_units[i].GetComponent<sc_global_unit>();
			DrawText2(new Vector3(_x,Screen.height*(0.3f+0.07f*i),0),script.name+" ("+script.unit_count+")",0);
		}
	}
}

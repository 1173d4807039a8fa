/*
 * Lists the armies of the GUI's current map unit as a scrolling column of buttons and keeps the
 * man inventory showing the chosen entry. Start reaches the parent sc_gui and the BodyScreen
 * object. Each frame, Update resolves script_gui.unit_select to a clan unit definition and hands
 * it to sc_man_inventory. Clicking a row shows that unit on the body screen and makes it the
 * selection, and the selected row is tinted yellow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class sc_gui_units:MonoBehaviour
{
	sc_global_unit script_unit;
	sc_gui script_gui;
	public Transform inventory_man_ob,info_ob;
	sc_body_screen script_body_screen;
	public ClassGlobalUnit unit;
	List<ClassButtonUnit> button=new List<ClassButtonUnit>();
	private Vector2 scrollPosition =Vector2.zero;
	public GUISkin style_0;
	public GUIStyle button_style_0;
	// Use this for initialization
	void Start () 
	{
		script_gui=transform.parent.GetComponent<sc_gui>();
		script_unit=script_gui.unit.GetComponent<sc_global_unit>();
		script_body_screen=GameObject.Find("BodyScreen").GetComponent<sc_body_screen>();
		Invoke("AfterStart",0.001f);
	}
	void AfterStart()
	{
	}
	// Update is called once per frame
	void Update () 
	{
		// An army entry's clan and type index into that clan's unit definitions, so unit_select
		// must stay inside the army list.
		unit=script_gui.script_info.clan[script_unit.unit[script_gui.unit_select].clan].units[script_unit.unit[script_gui.unit_select].type];
		inventory_man_ob.GetComponent<sc_man_inventory>().unit=unit;
	}
	public void Activate(bool _activate)
	{
		inventory_man_ob.gameObject.SetActive(_activate);
		info_ob.gameObject.SetActive(_activate);
	}
	void OnGUI()
	{
		Vector2 button_size=new Vector2(Screen.width/2.8f,Screen.height/30);
		Vector2 scroll_size=new Vector2(Screen.width/3.5f,Screen.height/8);
		GUI.skin=style_0;
		// The content is one row tall per army entry, and the vertical scrollbar is always shown.
		scrollPosition = GUI.BeginScrollView (new Rect (Screen.width-scroll_size.x*1.1f,scroll_size.y*1.2f, scroll_size.x, Screen.height*0.65f), scrollPosition, new Rect (0, 0, scroll_size.x/2, scroll_size.y*script_unit.unit.Count),false,true); 
		for(int m=0;m<script_unit.unit.Count;m++)
		{
			string count2="";
			// Counts of 1 or less are hidden; a count of 4 shows as "(4)".
			if(script_unit.unit[m].count>1)
			{
				count2="("+script_unit.unit[m].count+")";
			}
			GUI.color=Color.white;
			if(m==script_gui.unit_select)
			{
				GUI.color=Color.yellow;
			}
			// The button itself is blank; the unit's name is drawn over it afterwards by
			// DrawText2.
			if(GUI.Button (new Rect (0,scroll_size.y*m, scroll_size.x*0.86f, scroll_size.y), "",button_style_0))
			{
				script_body_screen.CreateUnit(script_gui.script_info.clan[script_unit.unit[m].clan].units[script_unit.unit[m].type],false,false,false,false);
				script_gui.unit_select=m;
			}
			GUI.color=Color.white;
			script_gui.DrawText2(new Vector3(scroll_size.x/10,scroll_size.y/4+scroll_size.y*m,0),script_gui.script_info.clan[script_unit.unit[m].clan].units[script_unit.unit[m].type].name+count2,0);
		}
		GUI.EndScrollView ();
	}
}

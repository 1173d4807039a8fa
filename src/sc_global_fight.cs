/*
 * Marks a clash on the map between two groups of map units and shows it on screen. Start looks up
 * the game and info objects. Fight then reschedules itself and passes both lists to the game's
 * GlobalFight every 2 seconds. Update works out a square screen rect around the object's projected
 * position. OnGUI draws a background there, the names and unit counts of each side, and a "VS"
 * line between them, but only while the game is unpaused and the object is in front of the camera.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class sc_global_fight:MonoBehaviour
{
	public List<Transform> units1=new List<Transform>(),units2=new List<Transform>();
	[SerializeField]
	private Texture2D back_round;
	[SerializeField]
	private GUIStyle gui_style;
	sc_global_game script_game;
	sc_info script_info;
	Rect rect;
	float size;
	// Use this for initialization
	void Start () 
	{
		script_game=GameObject.Find("GlobalGame").GetComponent<sc_global_game>();
		script_info=GameObject.Find("Info").GetComponent<sc_info>();
		Invoke("Fight",2);
	}
	// Update is called once per frame
	void Update () 
	{
		if(!script_game.pause)
		{
			Vector3 pos2=Camera.main.WorldToScreenPoint (transform.position);
			// On a 1920x1080 screen, size is (1920+1080)/30 = 100 pixels.
			size=(Screen.width+Screen.height)/30;
			// GUI space has y pointing down while screen points have y pointing up, hence the
			// subtraction from Screen.height.
			rect=new Rect(pos2.x-size/2,Screen.height-(pos2.y+size/2),size,size);
		}
	}
	void Fight()
	{
		Invoke("Fight",2);
		script_game.GlobalFight(units1,units2);
	}
	void OnGUI()
	{
		if(!script_game.pause)
		{
			Vector3 point=Camera.main.transform.InverseTransformPoint(transform.position);
			// A positive camera-space z means the object is in front of the camera; behind it, the
			// projected point would land mirrored on screen.
			if(point.z>0)
			{
				if(back_round)
				{
					GUI.DrawTexture(rect,back_round);
				}
				float y_dis=Screen.height/20;
				for(int i=0;i<units1.Count;i++)
				{
					sc_global_unit unit=units1[i].GetComponent<sc_global_unit>();
					gui_style.normal.textColor=new Color(unit.color.r,unit.color.g,unit.color.b);
					// Side one's rows stack upward from two rows above the rect's centre, one
					// y_dis per unit.
					DrawText(new Vector2(rect.center.x,rect.center.y-y_dis*2-i*y_dis),unit.name+" ("+unit.unit_count+")");
				}
				gui_style.normal.textColor=new Color(0,250,0);
				DrawText(new Vector2(rect.center.x,rect.center.y-y_dis*2-units1.Count*y_dis),"VS");
				for(int i=0;i<units2.Count;i++)
				{
					sc_global_unit unit=units2[i].GetComponent<sc_global_unit>();
					gui_style.normal.textColor=new Color(unit.color.r,unit.color.g,unit.color.b);
					DrawText(new Vector2(rect.center.x,rect.center.y-y_dis*3-units1.Count*y_dis-i*y_dis),unit.name+" ("+unit.unit_count+")");
				}
			}
		}
	}
	void DrawText(Vector2 _position,string _text)
	{
		// The label is drawn twice, a black copy 2 pixels up and left under the white one, which
		// gives the text a shadow.
		GUI.color=Color.black;
		GUI.Label(new Rect(_position.x-2,_position.y-2,0,0),_text,gui_style);
		GUI.color=Color.white;
		GUI.Label(new Rect(_position.x,_position.y,0,0),_text,gui_style);
	}
}

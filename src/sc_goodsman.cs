/*
 * Places two units at start and refreshes the button's caption each frame. The button is enabled
 * while hit_area reports contact at normal time scale, and a press clears the hit and opens window
 * 20.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_goodsman : MonoBehaviour {
	[SerializeField] private Transform[] spawn_pints;
	[SerializeField] private Transform[] spawn_player;
	
	[SerializeField] private sc_game script_game;
	[SerializeField] private sc_player script_player;
	[SerializeField] private sc_language language;
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_hitarea hit_area;
	[SerializeField] private gui_button2 button;
	
	public List<int> objects=new List<int>();

	// Use this for initialization
	void Start () 
	{	
		script_game.CreateUnit(null,0,0,spawn_player[0].position,spawn_player[0].eulerAngles,true,1);
		
		
		script_game.CreateUnit(null,9,4,spawn_pints[0].position,spawn_pints[0].eulerAngles,false,-1);
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		button.text=language.other.language[language.language].text[6];		
		
		
		// The press is handled before this frame's enable check runs.
		if(button.down_pressed)
		{
			hit_area.hit=false;
			button.EnabledFalse();
			script_windows.ActivateWindow(true,20,0,false,true);
		}
		
		
		if(hit_area.hit&&Time.timeScale==1)
		{
			button.enabled=true;
			
			
			
		}
		else
		{
			button.enabled=false;
		}
		
	}
}

/*
 * Spawns the unit passed true at the spawn_player index stored under "player_point", plus a unit
 * at spawn_work and one unit per spawn_man point. Update captions and enables two buttons, pairing
 * button[i] with hit_area[i]. Presses open window 9 or window 16.
 */
using UnityEngine;

public class sc_home : MonoBehaviour {
	
	[SerializeField] private gui_button[] buttons;
	
	[SerializeField] private Transform[] spawn_man;
	[SerializeField] private Transform[] spawn_player;
	[SerializeField] private Transform spawn_work;
	[SerializeField] private sc_game script_game;
	[SerializeField] private sc_language language;
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_hitarea[] hit_area;
	[SerializeField] private gui_button2[] button;

	// Use this for initialization
	void Start () 
	{
		// A missing "player_point" key reads as 0. The value must be a valid index into
		// spawn_player.
		script_game.CreateUnit(null,0,0,spawn_player[PlayerPrefs.GetInt("player_point")].position,spawn_player[PlayerPrefs.GetInt("player_point")].eulerAngles,true,1);
		
		
		script_game.CreateUnit(null,9,3,spawn_work.position,spawn_work.eulerAngles,false,-1);
		
		
		CreateMans();
		
		// Writing 1 here means every later load of this scene uses spawn_player[1], unless other
		// code changes the key.
		PlayerPrefs.SetInt("player_point",1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		button[0].text=language.other.language[language.language].text[10];		
		button[1].text=language.other.language[language.language].text[6];		
		
		
		if(button[0].down_pressed)
		{
			hit_area[0].hit=false;
			button[0].EnabledFalse();
			script_windows.ActivateWindow(true,9,0,false,true);
		}
		if(button[1].down_pressed)
		{
			hit_area[1].hit=false;
			button[1].EnabledFalse();
			script_windows.ActivateWindow(true,16,0,false,true);
		}
		
		// The loop indexes button with hit_area's length, so button needs at least as many entries
		// as hit_area.
		for(int i=0;i<hit_area.Length;i++)
		{
			if(hit_area[i].hit&&Time.timeScale==1)
			{
				button[i].enabled=true;
			
			
			
			}
			else
			{
				button[i].enabled=false;
			}
		}
		
	}
	void CreateMans()
	{
		for(int i=0;i<spawn_man.Length;i++)
		{
			// Integer Random.Range(5,9) returns 5 to 8, giving each man a random type in that
			// range.
			script_game.CreateUnit(null,4,Random.Range(5,9),spawn_man[i].position,spawn_man[i].eulerAngles,false,0);
		}
	}
}

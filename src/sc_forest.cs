/*
 * Spawns a unit built from the first unit of clan 0 in script_info, with the first value of six
 * armor entries overwritten, and turns the camera to the spawn rotation. After a short delay it
 * selects weapon 1 on that unit's sc_man. Update then pays 300 money each time script_score
 * reaches 5, resets the score and saves.
 */
using UnityEngine;

public class sc_forest : MonoBehaviour {
	
	[SerializeField] private Transform spawn_player;
	[SerializeField] private Transform[] spawn_point;
	[SerializeField] private sc_game script_game;
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_info script_info;
	[SerializeField] private sc_hitarea hit_area;
	[SerializeField] private gui_button2 button;
	[SerializeField] private sc_language language;
	[SerializeField] private sc_player script_player;
	[SerializeField] private sc_object_score script_score;
	
	private sc_man script_man;
	
	private ClassGlobalUnit player;

	// Use this for initialization
	void Start () 
	{
		// The armor edits below apply to the value returned by CopyCGU. They do not touch
		// script_info.clan[0].units[0] directly.
		player=Functions.CopyCGU(script_info.clan[0].units[0]);		
		player.armor[0].value[0]=0;		
		player.armor[1].value[0]=231;		
		player.armor[2].value[0]=586;
		player.armor[3].value[0]=0;	
		player.armor[4].value[0]=56;	
		player.armor[5].value[0]=0;
		
		script_game.CreateUnit(player,3,0,spawn_player.position,spawn_player.eulerAngles,true,0);
		script_game._camera.eulerAngles=spawn_player.eulerAngles;
		
		// This reads script_game.player right after the CreateUnit call, which passed true.
		script_man=script_game.player.GetComponent<sc_man>();
		
		// WeaponSelect runs 0.1 s later instead of inside Start. By then the new unit has gone
		// through Unity's Start and at least its first frame.
		Invoke("AfterStart",0.1f);
	}
	void AfterStart ()
	{
		script_man.WeaponSelect(1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The check is >= rather than ==, so a jump from 4 to 7 still pays 300 once. The excess is
		// dropped when score resets to 0.
		if(script_score.score>=5)
		{
			script_player.AddMoney(300,true);
			script_score.score=0;
			script_game.Save();
		}
	}
}

/*
 * Drives a non-player map unit. Start caches the game and info objects, the unit's own unit and
 * mover components, and its home building. Every second FindEnemy picks the nearest visible unit
 * of an enemy clan within 30 units and sends the mover toward it. While no enemy is held, Update
 * waits a random 5 to 10 seconds between idle choices: wander to a random point of the home's
 * place, or head back to the home building. Pause stops the idle timer but not the FindEnemy loop.
 */
using UnityEngine;

public class sc_global_bot:MonoBehaviour
{
	sc_global_unit script_unit;
	Transform enemy;
	sc_global_unit script_enemy,script_home;
	sc_global_move script_move;
	sc_global_game script_game;
	/// <summary>
	/// The first idle choice comes after 1 second; later waits are drawn from 5 to 10 seconds.
	/// </summary>
	float move_timer=0,move_timer_max=1;
	sc_info script_info;
	// Use this for initialization
	void Start () 
	{
		script_game=GameObject.Find("GlobalGame").GetComponent<sc_global_game>();
		script_info=GameObject.Find("Info").GetComponent<sc_info>();
		script_unit=GetComponent<sc_global_unit>();
		script_move=GetComponent<sc_global_move>();
		script_home=script_game.buildings[script_unit.home].GetComponent<sc_global_unit>();
		Invoke("FindEnemy",1);
	}
	// Update is called once per frame
	void Update () 
	{
		if(!script_game.pause)
		{
			if(!enemy)
			{
				move_timer+=Time.deltaTime;
				if(move_timer>move_timer_max)
				{
					// The integer Random.Range excludes its upper bound, so move_dec is 0, 1 or 2
					// with equal odds; 0 only restarts the timer.
					int move_dec=Random.Range(0,3);
					if(move_dec==1)
					{
						if(script_unit.hide)
						{
						    script_move.Hide(false,script_move.target);
						}
						script_move.Go(script_game.GetRandomPlace(script_home.place),null);
					}
					if(move_dec==2 && !script_unit.hide)
					{
						script_move.Go(Vector3.zero,script_game.buildings[script_unit.home]);
					}
					move_timer_max=Random.Range(5f,10f);
					move_timer=0;
				}
			}
		}
	}
	void FindEnemy()
	{
		// It reschedules itself before the hide check, so the search keeps running while the unit
		// is hidden.
		Invoke("FindEnemy",1);
		if(script_unit.hide)
		{
			return;
		}
		Transform enemy_2=null;
		sc_global_unit script_2;
		Transform select_unit=null;
		// dis2 starts at the 30-unit search radius, and each closer match lowers it, so the loops
		// end on the nearest candidate.
		float dis=0,dis2=30;
		if(enemy)
		{
			dis=Vector3.Distance(enemy.transform.position,transform.position);
			// A current enemy that is still visible and within 30 units is kept without a new
			// search.
			if(!script_enemy.hide && dis<dis2)
			{
				return;
			}
		}
		enemy=null;
		for(int i=0;i<script_info.clan[script_unit.clan].enemy.Count;i++)
		{
			for(int i2=0;i2<script_game.unit.Count;i2++)
			{
				enemy_2=script_game.unit[i2];
				script_2=enemy_2.GetComponent<sc_global_unit>();
				if(!script_2.hide && script_2.type==0 && enemy_2 && enemy_2!=transform && script_2.clan==script_info.clan[script_unit.clan].enemy[i])
				{
					dis=Vector3.Distance(enemy_2.transform.position,transform.position);
					if(dis<dis2)
					{
						dis2=dis;
						select_unit=enemy_2;
					}
				}
			}	
		}
		if(select_unit)
		{
			enemy=select_unit;
			script_enemy=enemy.GetComponent<sc_global_unit>();
			script_move.Go(Vector3.zero,enemy);
		}
	}
}

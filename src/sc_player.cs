using System.Collections.Generic;
using UnityEngine;

public class sc_player:MonoBehaviour
{
	public Transform player;
	public int money;
	public int experience;
	public int experience_max;
	public int satiety;
	public int stamina;
	public int health_add;
	public int medicament;
	public List<int> inventory=new List<int>();
	public List<int> inventory2=new List<int>();
	sc_game script_game;
	// Awake, so the saved values are in place before sc_game.Start.
	void Awake()
	{
		script_game=GetComponent<sc_game>();
		money=Load("money",money);
		experience=Load("experience",experience);
		experience_max=Load("experience_max",experience_max);
		satiety=Load("satiety",satiety);
		stamina=Load("stamina",stamina);
		health_add=Load("health_add",health_add);
		medicament=Load("medicament",medicament);
		LoadInventory(inventory,"inventory",18);
		LoadInventory(inventory2,"2inventory",45);
	}
	int Load(string _key,int _value)
	{
		if(PlayerPrefs.HasKey(_key))
		{
			return PlayerPrefs.GetInt(_key);
		}
		return _value;
	}
	void LoadInventory(List<int> _inventory,string _key,int _count)
	{
		// Save writes empty slots as 0; they are skipped.
		for(int i=0;i<_count;i++)
		{
			int id=PlayerPrefs.GetInt(_key+i);
			if(id!=0)
			{
				_inventory.Add(id);
			}
		}
	}
	public void SetPlayer(Transform _player)
	{
		player=_player;
	}
	public void AddStamina(int _num)
	{
		stamina+=_num;
	}
	public void AddExperience(int _num)
	{
		experience+=_num;
	}
	public void AddMoney(int _num,bool _help)
	{
		money+=_num;
		if(_help)
		{
			script_game.AddHelp("+"+_num);
		}
	}
	public void AddMedicament(int _num,bool _health)
	{
		if(_health)
		{
			health_add+=_num;
		}
		else
		{
			medicament+=_num;
		}
	}
	public void PlayerDeath()
	{
		script_game.lab_gameover.enabled=true;
		enabled=false;
	}
}

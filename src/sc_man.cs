using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassGlobalUnit
{
	public string name;
	public int type;
	public int level;
	public int health;
	public int power;
	public int accuracy;
	// Slots 0-2 armor, 3-5 weapons; value[0] is the object id, 0 empty.
	public ClassListInt[] armor;
}
[System.Serializable]
public class ClassListInt
{
	public List<int> value=new List<int>();
}
[System.Serializable]
public class ClassInt
{
}
public static class Functions
{
	public static ClassGlobalUnit CopyCGU(ClassGlobalUnit _unit)
	{
		ClassGlobalUnit unit=new ClassGlobalUnit();
		unit.name=_unit.name;
		unit.type=_unit.type;
		unit.level=_unit.level;
		unit.health=_unit.health;
		unit.power=_unit.power;
		unit.accuracy=_unit.accuracy;
		unit.armor=new ClassListInt[_unit.armor.Length];
		for(int i=0;i<_unit.armor.Length;i++)
		{
			unit.armor[i]=new ClassListInt();
			unit.armor[i].value.AddRange(_unit.armor[i].value);
		}
		return unit;
	}
}
public class sc_man:MonoBehaviour
{
	public bool player;
	public ClassGlobalUnit unit;
	public int team;
	public int health;
	public int health_max;
	public bool bet;
	public bool wanted;
	public float wanted_timer;
	public int weapon_current;
	void Start()
	{
		health_max=unit.health;
	}
	public void WeaponSelect(int _weapon)
	{
		weapon_current=_weapon;
		GameObject.Find("Game").GetComponent<sc_game>().WeaponSelect(transform.position);
	}
}

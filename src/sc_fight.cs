using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassGlobalTypeUnit
{
	public int clan;
	public int type;
	public int count;
}
[System.Serializable]
public class ClassFightUnit
{
	public int count;
	public List<ClassGlobalTypeUnit> unit=new List<ClassGlobalTypeUnit>();
}
public class sc_fight:MonoBehaviour
{
	public List<ClassFightUnit> unit=new List<ClassFightUnit>();
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}

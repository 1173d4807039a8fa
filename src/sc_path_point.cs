using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassTarget
{
	public int index;
	public Vector3 _position;
	public Vector2 size;
}
[System.Serializable]
public class ClassPathPoint
{
	public int index;
	public Vector3 _position;
	public float radius;
	public List<int> near_point=new List<int>();
	public bool stop;
	public int man;
}
public class sc_path_point:MonoBehaviour
{
	public ClassPathPoint path;
}

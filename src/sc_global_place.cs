/*
 * Registers this object as a rectangular target with the sc_global_game found on "GlobalGame",
 * using its position and half-size. The scene gizmo draws the same rectangle.
 */
using UnityEngine;

public class sc_global_place : MonoBehaviour {

	public Vector2 size;
	
	public ClassTarget target;
	
	
	private sc_global_game script_game;
	
	// Use this for initialization
	void Start () 
	{
		
		Invoke("RecPar",0.001f);
		
		Invoke("FindNearPoint",0.002f);
		
		
	}
	void RecPar()
	{
		script_game=GameObject.Find("GlobalGame").GetComponent<sc_global_game>();
		
		// The index equals the list count before Add, so indices follow registration order: the
		// first place gets 0, the next 1, and so on.
		target.index=script_game.target.Count;
		target._position=transform.position;
		target.size=size;
		script_game.target.Add(target);
		
	}
	
	
	void OnDrawGizmos()
	{
		Gizmos.color=Color.blue;
		// size is a half-extent, so the outline spans 2*size.x by 2*size.y around the position.
		Gizmos.DrawLine(transform.position+new Vector3(-size.x, 0, -size.y),transform.position+new Vector3(size.x, 0, -size.y));
		Gizmos.DrawLine(transform.position+new Vector3(-size.x, 0, +size.y),transform.position+new Vector3(size.x, 0, size.y));
		Gizmos.DrawLine(transform.position+new Vector3(-size.x, 0, -size.y),transform.position+new Vector3(-size.x, 0, size.y));
		Gizmos.DrawLine(transform.position+new Vector3(size.x, 0, size.y),transform.position+new Vector3(size.x, 0, -size.y));
		
	}
	
}

using UnityEngine;

public class sc_animal:MonoBehaviour
{
	public sc_forest2 script_forest;
	public sc_game script_game;
	void Start()
	{
		script_forest.animals.Add(transform);
		script_game.animals.Add(transform);
	}
}

using UnityEngine;

public class sc_object_score:MonoBehaviour
{
	public int score;
}

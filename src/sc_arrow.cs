using UnityEngine;

public class sc_arrow:MonoBehaviour
{
	public Transform root;
	public int power;
}

using UnityEngine;

public class sc_bot:MonoBehaviour
{
	public bool walk;
	public int weapon_current;
	void Start()
	{
		GetComponent<sc_man>().WeaponSelect(weapon_current);
	}
}

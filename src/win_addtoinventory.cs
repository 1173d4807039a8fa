using UnityEngine;

public class win_addtoinventory:MonoBehaviour
{
	[SerializeField]
	private sc_player script_player;
	public void AddToInventory(int[] _objects)
	{
		script_player.inventory.AddRange(_objects);
	}
}

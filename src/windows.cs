using UnityEngine;

public class windows:MonoBehaviour
{
	public Transform[] window;
	[SerializeField]
	private win_addtoinventory script_addinv;
	[SerializeField]
	private sc_game script_game;
	public void ActivateWindow(bool _active,int _window,int _time_scale,bool _weather,bool _camera)
	{
		window[_window].gameObject.SetActive(_active);
		script_game.Pause(_active,_time_scale,_weather,_camera);
	}
	public void AddToInventory(int[] _objects)
	{
		script_addinv.AddToInventory(_objects);
	}
}

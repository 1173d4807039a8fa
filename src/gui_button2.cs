using UnityEngine;

public class gui_button2:MonoBehaviour
{
	public Vector2 _position=new Vector2(1,1),size=new Vector2(1,1);
	public GUIStyle gui_style;
	public string text;
	public bool down_pressed;
	void OnGUI()
	{
		down_pressed=GUI.Button(new Rect(Screen.width*_position.x,Screen.height*_position.y,Screen.width*size.x,Screen.height*size.y),text,gui_style);
	}
	public void EnabledFalse()
	{
		down_pressed=false;
		enabled=false;
	}
}

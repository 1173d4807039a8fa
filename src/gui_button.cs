using UnityEngine;

public class gui_button:MonoBehaviour
{
	public Vector2 _position=new Vector2(1,1),size=new Vector2(1,1);
	public GUIStyle gui_style;
	public bool pressed;
	void OnGUI()
	{
		// Screen fractions like sc_texture; true for the frame of the click.
		pressed=GUI.Button(new Rect(Screen.width*_position.x,Screen.height*_position.y,Screen.width*size.x,Screen.height*size.y),"",gui_style);
	}
}

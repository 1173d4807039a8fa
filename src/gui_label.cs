using UnityEngine;

public class gui_label:MonoBehaviour
{
	public Vector2 _position=new Vector2(1,1),size=new Vector2(1,1);
	public GUIStyle gui_style;
	public string text;
	public float alpha=1;
	void OnGUI()
	{
		GUI.color=new Color(1,1,1,alpha);
		GUI.Label(new Rect(Screen.width*_position.x,Screen.height*_position.y,Screen.width*size.x,Screen.height*size.y),text,gui_style);
		GUI.color=Color.white;
	}
}

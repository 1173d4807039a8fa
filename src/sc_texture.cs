/*
 * Draws each configured texture with its position and size given as fractions of screen width and
 * height; entries without a texture are skipped.
 */
using UnityEngine;

[System.Serializable]
public class ClassGUITexture
{
	public Texture2D texture;
	public Vector2 _position=new Vector2(1,1),size=new Vector2(1,1);
}
[ExecuteInEditMode]
public class sc_texture:MonoBehaviour
{
	public ClassGUITexture[] texture;
	void OnGUI()
	{
		if(texture.Length>0)
		{
			for(int i=0;i<texture.Length;i++)
			{
				if(texture[i].texture)
				{
					// On an 800x600 screen, _position (0.5,0.5) with size (0.25,0.1) gives a
					// 200x60 rect at 400,300.
					GUI.DrawTexture(new Rect(Screen.width*texture[i]._position.x,Screen.height*texture[i]._position.y,
					                         Screen.width*texture[i].size.x,Screen.height*texture[i].size.y),texture[i].texture);
				}
			}
		}
	}
}

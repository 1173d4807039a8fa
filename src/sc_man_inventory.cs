/*
 * Draws a column of equipment slots for a unit, one per inventory entry, each showing the worn
 * item's image or the slot's own texture. When sc_gui has an inventory item selected whose object
 * type equals a slot's index, that slot is highlighted. A click then wears the item, puts any
 * replaced item into its inventory place, refreshes the GUI and clears the selection.
 */
using UnityEngine;

[System.Serializable]
public class ClassGUIInventory
{
	public Texture2D texture;
}
[System.Serializable]
public class ClassGUIManInventory
{
	public Texture2D texture_0,texture_1;
}
[ExecuteInEditMode]
public class sc_man_inventory:MonoBehaviour
{
	public ClassGUIManInventory[] inventory;
	public Vector2 _position=new Vector2(1,1);
	public float size=0.167f;
	public ClassGlobalUnit unit;
	public sc_global_unit script_unit;
	public sc_info script_info;
	public sc_gui script_gui;
	public GUIStyle gui_style;
	public Texture2D tex_select;
	void OnGUI()
	{
		if(inventory.Length>0)
		{
			// _position is a screen fraction and size a fraction of screen height, so slots stack
			// downward just left of _position2.
			Vector2 _position2=new Vector2(Screen.width*_position.x,Screen.height*_position.y);
			float size2=Screen.height*size;
			for(int i=0;i<inventory.Length;i++)
			{
				if(tex_select && script_gui.inventory_select && i==script_info.objects[script_unit.inventory[script_gui.inventory_select_num]].type)
				{
					GUI.DrawTexture(new Rect(_position2.x-size2,_position2.y+size2*i,size2,size2),tex_select);
				}
				bool select_bool=GUI.Button(new Rect(_position2.x-size2,_position2.y+size2*i,size2,size2),"",gui_style);
				if(select_bool && script_gui.inventory_select && i==script_info.objects[script_unit.inventory[script_gui.inventory_select_num]].type)
				{
					// An armor value of 0 marks an empty slot; in that case the inventory entry is
					// not overwritten.
					int item_prev=unit.armor[i].value[0];
					unit.armor[i].value[0]=script_unit.inventory[script_gui.inventory_select_num];
					if(item_prev!=0)
					{
						script_unit.inventory[script_gui.inventory_select_num]=item_prev;
					}
					script_gui.UpdateInventory(i,unit);
					script_gui.inventory_select=false;
				}
				if(inventory[i].texture_1)
				{
					Texture2D tex=inventory[i].texture_1;
					if(unit!=null && script_info!=null)
					{
						if(unit.armor[i].value[0]!=0)
						{
							tex=script_info.objects[unit.armor[i].value[0]].image;
						}
					}
					GUI.DrawTexture(new Rect(_position2.x-size2,_position2.y+size2*i,size2,size2),tex);
				}
			}
		}
	}
}

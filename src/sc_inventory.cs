/*
 * Draws the current unit's inventory as a scrolling grid of square slots, placed and sized as
 * screen fractions taken from this object's local position and scale. Each slot is a button.
 * Filled slots show their item's image, and the selected one gets an overlay. A click stores the
 * index and reports it to sc_gui through SelectInventory. Runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class sc_inventory:MonoBehaviour
{
	public Vector2 slot_size=new Vector2(1,1);
	public Vector2 scroll_size=new Vector2(0.1f,0.1f);
	public Vector2 back_round_size=new Vector2(0.01f,0.01f);
	public Vector2 scale;
	Vector2 scrollPosition;
	public Texture2D texture,texture_select;
	public GUISkin skin_0;
	public sc_gui script_gui;
	public Transform unit;
	public sc_info script_info;
	int select_num=0;
	void OnGUI()
	{	
		Vector2 _position=new Vector2(Screen.width*transform.localPosition.x,Screen.height*transform.localPosition.y);
		Vector2 slot=new Vector2(Screen.width*slot_size.x,Screen.height*slot_size.y);
		Vector2 scroll2=new Vector2(Screen.width*scroll_size.x,Screen.height*scroll_size.y);
		Vector2 back_round=new Vector2(Screen.width*back_round_size.x,Screen.height*back_round_size.y);
		Vector2 scroll=new Vector2(Screen.width*transform.localScale.x,Screen.height*transform.localScale.y);
		// Rows also use slot.x, so slots are square in pixels; the content is scale.x by scale.y
		// such slots.
		Vector2 inner=new Vector2(scale.x*slot.x,scale.y*slot.x);
		if(texture)
		{
			// The background frame extends back_round beyond the view on every side.
			GUI.DrawTexture(new Rect(_position.x-back_round.x,_position.y-back_round.y,scroll.x+scroll2.x+back_round.x*2,scroll.y+scroll2.y+back_round.y*2),texture,ScaleMode.StretchToFill,true);
		}
		if(skin_0)
		{
			GUI.skin=skin_0;
			// The skin's scrollbar sizes are reset from scroll_size every frame, so they follow
			// the screen size.
			skin_0.verticalScrollbar.fixedWidth=scroll2.x;
			skin_0.verticalScrollbarThumb.fixedWidth=scroll2.x;
			skin_0.horizontalScrollbar.fixedHeight=scroll2.y;
			skin_0.horizontalScrollbarThumb.fixedHeight=scroll2.y;
		}
		scrollPosition = GUI.BeginScrollView (new Rect (_position.x,_position.y, scroll.x+scroll2.x, scroll.y+scroll2.y), scrollPosition, new Rect (0, 0, inner.x, inner.y)); 
		// ii counts slots row by row; in a grid 4 slots wide, row 1 column 2 has ii 6 and shows
		// inventory item 6.
		int ii=0;
		for(int i=0;i<scale.y;i++)
		{
			for(int ii2=0;ii2<scale.x;ii2++)
			{
				bool select_bool=GUI.Button (new Rect (slot.x*ii2,slot.x*i, slot.x,slot.x),"");
				if(unit)
				{
					sc_global_unit script_unit=unit.GetComponent<sc_global_unit>();
					// Slots past the end of the inventory stay empty buttons, and clicks on them
					// are ignored.
					if(script_unit.inventory.Count>0 && ii<script_unit.inventory.Count)
					{
						GUI.DrawTexture(new Rect(slot.x*ii2,slot.x*i,slot.x,slot.x),script_info.objects[script_unit.inventory[ii]].image,ScaleMode.StretchToFill,true);
						if(ii==select_num && script_gui.inventory_select)
						{
							GUI.DrawTexture(new Rect(slot.x*ii2,slot.x*i,slot.x,slot.x),texture_select,ScaleMode.StretchToFill,true);
						}
						if(select_bool)
						{
							select_num=ii;
							script_gui.SelectInventory(true,ii);
						}
					}
				}
				ii++;
			}
		}
		GUI.EndScrollView();
	}
}

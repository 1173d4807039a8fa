/*
 * Handles map clicks and draws a marker at the move target. On mouse release while not paused, a
 * ray from the cursor hits the map. Clicks in the bottom tenth of the screen, on "map_collider",
 * or above height 16 are ignored. A unit near the hit point is passed to script_game.GoTo;
 * otherwise script_move goes to the point.
 */
using UnityEngine;


public class sc_global_player : MonoBehaviour {
	
	public Transform player;
	public Transform _camera;
	public Camera main_camera;
	
	public Texture2D[] texture;
	
	[SerializeField] public sc_global_move script_move;
	
	private sc_global_game script_game;
	
	// Use this for initialization
	void Start () 
	{
		script_game=GameObject.Find("GlobalGame").GetComponent<sc_global_game>();
		_camera=GameObject.Find("Camera").transform;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(!script_game.pause&&Input.GetKeyUp(KeyCode.Mouse0))
		{
			// mousePosition counts y from the bottom, and Screen.height/10 is integer division. On
			// a 1080-pixel screen, only clicks with y above 108 count.
			if(Input.mousePosition.y>Screen.height/10)
			{

				Ray ray = main_camera.ScreenPointToRay(Input.mousePosition);

						
				RaycastHit hit;

						
				if(Physics.Raycast(ray,out hit,5000))
				{
					
					if(hit.transform.tag=="map_collider"||hit.point.y>16){return;}
						
					
					Transform find_unit=FindNearUnit(hit.point);
					if(find_unit)
					{
						script_game.GoTo(player,find_unit);
					}
					else
					{
						
						script_move.Go(hit.point,null);
					}
						
					
					
				}
			}
		}
		
	
	}
	/// <summary>
	/// Every unit except player can qualify. A unit counts if it lies closer than dist plus its
	/// scale; dist starts at 3 and then becomes the last accepted distance. For example, a unit of
	/// scale 2 qualifies from up to 5 away.
	/// </summary>
	Transform FindNearUnit(Vector3 _position)
	{
		float dist=3;
		Transform target=null;
		for(int i=0;i<script_game.unit.Count;i++)
		{
			sc_global_unit script_unit=script_game.unit[i].GetComponent<sc_global_unit>();
			if(script_game.unit[i]!=player)
			{
				float _dist=Vector3.Distance(_position,script_game.unit[i].position);
				if(_dist<dist+script_unit.scale)
				{
					dist=_dist;
					target=script_game.unit[i];
				}
			}
		}
		return target;
	}
	
	
	void OnGUI()
	{
		if(!script_game.pause&&script_move.move)
		{
			// WorldToScreenPoint counts y from the bottom, so the Rect below flips it for GUI. The
			// check vec.z>0 draws only targets in front of the camera.
			Vector3 guipos=Camera.main.WorldToScreenPoint(script_move.target_position);
			Vector3 vec=Camera.main.transform.InverseTransformPoint(script_move.target_position);	
			// For example, 1920+1080 gives 60 px. With a target of scale 2, the size is multiplied
			// by 2+1 to give 180, while scale 1 gives 2+0 (integer division), so 120.
			float size=(Screen.width+Screen.height)*0.02f;
			if(vec.z>0)
			{
				int texture_num=0;
				if(script_move.target)
				{
					texture_num=1;
					size*=2+(script_move.target.GetComponent<sc_global_unit>().scale/2);
				}
				GUI.DrawTexture(new Rect(guipos.x-size/2, Screen.height-guipos.y-size/2, size, size), texture[texture_num]);
			}
			
			
		}
	}
	
}

/*
 * Eases this rig toward target each frame; a pitched child holds the main camera, whose local z
 * eases toward distance, which the scroll wheel changes by one per frame.
 */
using UnityEngine;

[System.Serializable]
public class ClassCameraType
{
	public float zoom;
	public int look;
	public Vector3 look_angle;
	public float height = 1.0f;
	public float flang = 1.0f;
	public float rotate_speed = 50;
}



public class sc_global_camera : MonoBehaviour {

	public Transform target;

	private Transform camera_child;

	private Transform camera_main;

	public float speed = 10;

	public float angle = 45;

	public float distance = 10;



	// Use this for initialization
	void Start () {

		camera_child = transform.FindChild("camera_child");

		// A missing camera_child makes this line throw.
		camera_main = camera_child.FindChild("Main Camera");

	    camera_child.localEulerAngles = new Vector3(angle, 0, 0);

	
	}
	

	void Update () {
	

		if(Input.GetAxis("Mouse ScrollWheel") > 0){

			distance ++;
		}
		if(Input.GetAxis("Mouse ScrollWheel") < 0){

			distance --;
		}


		if(target){
			
			transform.position = Vector3.Lerp (transform.position, target.position, speed * Time.deltaTime);
			// At speed 10 and 60 fps the factor is about 0.17, closing roughly a sixth of the
			// remaining gap each frame.
			camera_main.localPosition = new Vector3(0,0, Mathf.Lerp(camera_main.localPosition.z, distance, speed * Time.deltaTime));
		
		
		}
	
	
	
	}
}

using UnityEngine;

public class sc_body_screen:MonoBehaviour
{
	public ClassGlobalUnit unit;
	[SerializeField]
	private Transform body_ob;
	Transform body;
	// The four flags' meaning is not known; they are not used.
	public void CreateUnit(ClassGlobalUnit _unit,bool _flag_0,bool _flag_1,bool _flag_2,bool _flag_3)
	{
		if(body)
		{
			Destroy(body.gameObject);
		}
		unit=_unit;
		body=Instantiate(body_ob,transform.position,transform.rotation) as Transform;
		body.name=_unit.name;
	}
}

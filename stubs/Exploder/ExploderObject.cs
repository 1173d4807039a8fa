// Stand-in for the Exploder asset: the real one breaks an object into flying pieces before it goes;
// this one only destroys the object and logs it.
using UnityEngine;

namespace Exploder
{
	public class ExploderObject : MonoBehaviour
	{
		public void DestroyObject(GameObject obj, Vector3 direction)
		{
			Debug.Log("explode " + obj.name);
			Destroy(obj);
		}
	}
}

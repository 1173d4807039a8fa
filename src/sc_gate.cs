/*
 * A gate made of two physical leaves that are pushed on every hit. When health reaches zero, the
 * scene's Exploder destroys both leaves and stop is cleared on the linked path point.
 */
using UnityEngine;

public class sc_gate : MonoBehaviour
{
    public Transform gate_0;
    public Transform gate_1;
    public Transform point_ob;
    public ClassPathPoint point;
    public int health = 1000;

    private void Start()
    {
        point = point_ob.GetComponent<sc_path_point>().path;
    }

    private void Update()
    {
    }

    public void Damage(int _power, Vector3 _direction)
    {
        health -= _power;
        // Each hit pushes both leaves with the direction scaled by 1,200,000, applied 5 units
        // above the gate's origin.
        gate_0.rigidbody.AddForceAtPosition(_direction * 1200000f, transform.position + new Vector3(0.0f, 5f, 0.0f));
        gate_1.rigidbody.AddForceAtPosition(_direction * 1200000f, transform.position + new Vector3(0.0f, 5f, 0.0f));
        if (health > 0)
            return;
        GameObject.Find("Exploder").GetComponent<Exploder.ExploderObject>().DestroyObject(gate_0.gameObject, _direction);
        GameObject.Find("Exploder").GetComponent<Exploder.ExploderObject>().DestroyObject(gate_1.gameObject, _direction);
        point.stop = false;
        Destroy(this);
    }
}

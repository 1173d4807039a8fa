using UnityEngine;

public class sc_solder:MonoBehaviour
{
}

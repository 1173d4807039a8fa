using UnityEngine;

public class sc_warder:MonoBehaviour
{
}

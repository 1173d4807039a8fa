using UnityEngine;

[System.Serializable]
public class ClassAudioClip
{
}
public class sc_weather:MonoBehaviour
{
	// Hour, minute, second.
	public Vector3 time;
	void Awake()
	{
		if(PlayerPrefs.HasKey("time_x"))
		{
			time=new Vector3(PlayerPrefs.GetInt("time_x"),PlayerPrefs.GetInt("time_y"),PlayerPrefs.GetInt("time_z"));
		}
	}
	public void SaveTime()
	{
		PlayerPrefs.SetInt("time_x",(int)time.x);
		PlayerPrefs.SetInt("time_y",(int)time.y);
		PlayerPrefs.SetInt("time_z",(int)time.z);
	}
	public void StopSound(bool _stop)
	{
		GetComponent<AudioSource>().enabled=!_stop;
	}
}

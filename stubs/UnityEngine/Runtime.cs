// Stand-in for the game engine's runtime services (the engine cannot run here): time, screen,
// input fed by the host, saved ints in memory, scene loading, the log, gizmos, sound and animator.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts exactly a sixtieth of a second times timeScale, unlike Unity, which
		/// measures real frame time.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public enum KeyCode { Mouse0 }

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool mouse_up;
		internal static float scroll;
		public static Vector3 mousePosition => mouse;
		public static bool GetKeyUp(KeyCode key) => mouse_up;
		/// <summary>
		/// Any other axis name gives 0 here, unlike Unity, which throws for an axis it does not
		/// know.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			Host.load_level = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add(message.ToString());
			if (Host.print)
				System.Console.WriteLine(message);
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) => Host.gizmos.Add($"Line {from} {to} {color}");
		public static void DrawWireSphere(Vector3 center, float radius) => Host.gizmos.Add($"WireSphere {center} {radius} {color}");
	}

	public class AudioClip : Object
	{
		public AudioClip(string name = "") { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() => Debug.Log("play " + (clip ? clip.name : "nothing") + " on " + name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Debug.Log("sound " + (clip ? clip.name : "nothing") + " at " + position);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}
}

using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's part: builds a scene, runs the scripts through frames, feeds input and prints what
// they drew and did. `dotnet run --project example -- SCENE [commands]`.
public static class Program
{
	const string usage = "usage: example SCENE [frames N | click X Y | scroll D | pref KEY VALUE | gui | objects | prefs | gizmos]...\n"
		+ "SCENE: map, home, doctor, goods, armor, forest, forest2, town. No commands: frames 300 gui objects";

	public static int Main(string[] args)
	{
		if (args.Length == 0 || !Scenes.names.Contains(args[0]))
			return Usage();
		string[] commands = args.Length > 1 ? args.Skip(1).ToArray() : new[] { "frames", "300", "gui", "objects" };
		Host.print = true;
		Scenes.Register();
		Host.Load(args[0]);
		for (int i = 0; i < commands.Length; i++)
		{
			string command = commands[i];
			int needs = command == "click" || command == "pref" ? 2 : command == "frames" || command == "scroll" ? 1 : 0;
			if (i + needs >= commands.Length || !"frames click scroll pref gui objects prefs gizmos".Split(' ').Contains(command))
				return Usage();
			float Arg(int n) => float.Parse(commands[i + n], CultureInfo.InvariantCulture);
			switch (command)
			{
				case "frames":
					Host.Frames((int)Arg(1));
					break;
				case "click":
					Host.Click(Arg(1), Arg(2));
					Host.Frame();
					break;
				case "scroll":
					Host.Scroll(Arg(1));
					Host.Frame();
					break;
				case "pref":
					PlayerPrefs.SetInt(commands[i + 1], (int)Arg(2));
					break;
				case "gui":
					Print("gui", Host.drawn);
					break;
				case "objects":
					Print("objects", Host.Objects.Select(Describe));
					break;
				case "prefs":
					Print("prefs", Host.Prefs);
					break;
				case "gizmos":
					Print("gizmos", Host.DrawGizmos());
					break;
			}
			i += needs;
		}
		return 0;
	}

	static int Usage()
	{
		Console.Error.WriteLine(usage);
		return 2;
	}

	static void Print(string title, System.Collections.Generic.IEnumerable<string> lines)
	{
		Console.WriteLine("-- " + title);
		foreach (string line in lines)
			Console.WriteLine(line);
	}

	// Each active object: name, world position and, when in front of the main camera, its GUI point
	// (origin top-left, as `click` takes it).
	static string Describe(GameObject go)
	{
		string line = go.name + " " + go.transform.position;
		Camera camera = Camera.main;
		Vector3 p = camera ? camera.WorldToScreenPoint(go.transform.position) : Vector3.zero;
		return p.z > 0 ? line + $" gui ({p.x:0}, {Screen.height - p.y:0})" : line;
	}
}

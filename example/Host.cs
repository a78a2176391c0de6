// Does Unity's part for the game's scripts: loads the levels of Scenes, runs the frames and takes
// typed input, one command a line (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		// With no arguments the host opens the menu level "GUI" with LevelEndScript at the finish.
		// A second argument names another finish script, which must be a type in the game's
		// assembly.
		Start(args.Length > 0 ? args[0] : "GUI", args.Length > 1 ? args[1] : "LevelEndScript");
		string line;
		// The loop reads one command per line and stops at the end of input or once a script calls
		// Application.Quit.
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start(string level, string finish)
	{
		Screen.width = 1000;
		Screen.height = 600;
		Scenes.Finish = typeof(LevelEndScript).Assembly.GetType(finish);
		// Both must be set before Engine.Load, because LoadLevel checks Engine.Levels and Load
		// builds the level through BuildLevel.
		Engine.Levels = Scenes.Levels;
		Engine.BuildLevel = Scenes.Build;
		// A level not in the list loads nothing and logs an error, as LoadLevel does.
		if (Scenes.Levels.Contains(level))
			Engine.Load(level);
		else
			Application.LoadLevel(level);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Returns the first live object with this name, active or not, or null when there is none.
	/// </summary>
	static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name);

	public static void Command(string line)
	{
		// Runs of spaces give no empty words. A blank line gives no words, so FirstOrDefault is
		// null and the line ends at the message below.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "frames":
					// "frames 3" runs three frames and a bare "frames" runs one. The loop stops
					// early once a frame quits.
					for (var n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0 && !Application.quit; n--)
						Engine.Frame();
					return;
				case "touch":
					Input.Finger(Enum.Parse<TouchPhase>(words[1]), Number(words[2]), Number(words[3]));
					return;
				case "key":
					Input.Press(Enum.Parse<KeyCode>(words[1]));
					return;
				case "axis":
					Input.SetAxis(words[1], Number(words[2]));
					return;
				case "tilt":
					Input.acceleration = new Vector3(Number(words[1]), 0, 0);
					return;
				case "platform":
					Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
					return;
				case "click":
					// The click is in GUI coordinates and counts for the next frame only.
					GUI.click = new Vector2(Number(words[1]), Number(words[2]));
					return;
				case "enter":
					var target = Find(words[1]);
					var collider = Find(words[2])?.GetComponent<Collider>();
					if (target == null || collider == null)
						break;
					Engine.Send(target, "OnTriggerEnter", collider);
					return;
				case "velocity":
					foreach (var body in Engine.Live.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
						body.velocity = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
					return;
				case "rpm":
					foreach (var wheel in Engine.Live.Select(g => g.GetComponent<WheelCollider>()).Where(w => w != null))
						wheel.rpm = Number(words[1]);
					return;
				case "screen":
					foreach (var call in GUI.Calls)
						Engine.Out(call.kind + " " + call.rect + " " + (call.texture?.name ?? "none") + " \"" + call.text + "\"" + (call.rotation != 0 ? " rotated " + call.rotation : ""));
					return;
				case "inspect":
					var inspected = Find(words[1]);
					if (inspected == null)
						break;
					foreach (var component in inspected.Components)
						Engine.Out(component.GetType().Name + ": " + string.Join(", ", component.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(component))));
					return;
				case "prefs":
					foreach (var pref in PlayerPrefs.All)
						Engine.Out(pref.Key + "=" + pref.Value);
					return;
				case "load":
					// The rest of the line is joined back together, so "load Scene 1" keeps its
					// space.
					Application.LoadLevel(string.Join(" ", words.Skip(1)));
					return;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
		}
		// Reached by an unknown word, a break, or a caught parse error. For example, "key" with no
		// name throws IndexOutOfRangeException.
		Engine.Out("not a command, or no such live object: " + line);
	}
}

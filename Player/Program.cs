// The start: it registers the scenes, loads the app's preferences and the main menu, then runs
// a frame after each command read from standard input, until the input ends.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		// Builders are registered before any scene loads, and preferences are read before any
		// script's Start runs.
		Scenes.Register();
		ApplicationController.Load();
		Open("MainMenuScene");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	/// <summary>Loads the scene, then runs the frame that starts it.</summary>
	public static void Open(string scene) {
		Application.LoadLevel(scene);
		// LoadLevel only marks the scene, so this first frame builds it at its end; the second
		// sends Start to its scripts and runs their first Update.
		Engine.Frame();
		Engine.Frame();
	}

	public static void Execute(string line) {
		// The first word is the command and the trimmed rest is the name, which may hold spaces:
		// "click Magic Window" gives click and Magic Window.
		string command = line.Trim().Split(' ')[0];
		string name = line.Trim().Substring(command.Length).Trim();
		switch (command) {
		case "click":
			// onClick is invoked directly, so the interactable check happens here.
			Button button = Active().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if (button == null) {
				Console.WriteLine("No button " + name);
			} else if (!button.interactable) {
				Console.WriteLine(name + " is not interactable");
			} else {
				button.onClick.Invoke();
			}
			break;
		case "gaze":
			// A bare gaze normally finds nothing and clears the gaze; an error is printed only
			// when a name was given.
			Engine.gaze = Active().FirstOrDefault(o => o.name == name);
			if (name != "" && Engine.gaze == null) {
				Console.WriteLine("No object " + name);
			}
			break;
		case "tilt":
			DeviceOrientation orientation;
			if (Enum.TryParse(name, out orientation)) {
				Input.deviceOrientation = orientation;
			} else {
				Console.WriteLine("Orientations: " + string.Join(", ", Enum.GetNames(typeof(DeviceOrientation))));
			}
			break;
		case "back":
			// Escape is held for one frame, and the return skips the closing frame.
			Input.keysHeld.Add(KeyCode.Escape);
			Engine.Frame();
			Input.keysHeld.Remove(KeyCode.Escape);
			return;
		case "wait":
			float seconds;
			float.TryParse(name, out seconds);
			// One frame fewer than seconds / deltaTime, as the closing frame completes the count:
			// wait 2.5 runs 24 here plus 1, 2.5 s at 0.1 s a frame. An unparsed name leaves 0, so
			// only the closing frame runs.
			for (int i = 1; i < Mathf.RoundToInt(seconds / Time.deltaTime); i++) {
				Engine.Frame();
			}
			break;
		case "look":
			// Equal descriptions print once with a count, e.g. Spinner x2.
			foreach (var same in Active().GroupBy(Describe)) {
				Console.WriteLine(same.Count() > 1 ? same.Key + " x" + same.Count() : same.Key);
			}
			break;
		default:
			Console.WriteLine("Commands: click NAME, gaze NAME, gaze, tilt ORIENTATION, back, wait SECONDS, look");
			break;
		}
		Engine.Frame();
	}

	static GameObject[] Active() {
		return Engine.objects.Where(o => o.activeInHierarchy).ToArray();
	}

	static string Describe(GameObject o) {
		Text text = o.GetComponent<Text>();
		return text == null ? o.name : o.name + ": " + text.text.Replace("\n", " ");
	}
}

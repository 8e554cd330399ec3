using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the program as a user does, and returns what it printed.</summary>
static class Play {

	/// <summary>The scene as the program builds it, with these preferences in a folder of their own.</summary>
	public static string Open(string scene, Preferences preferences = null) {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		ApplicationController.preferences = preferences ?? new Preferences();
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Scenes.Register();
		return Capture(() => Program.Open(scene));
	}

	/// <summary>Runs the commands as typed.</summary>
	public static string Run(params string[] lines) {
		return Capture(() => {
			foreach (string line in lines) {
				Program.Execute(line);
			}
		});
	}

	public static GameObject Find(string name) {
		return Engine.objects.First(o => o.name == name);
	}

	static string Capture(Action action) {
		TextWriter standard = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(standard);
		}
		return output.ToString();
	}
}

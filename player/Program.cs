using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity. It points the streaming-assets and persistent-data
/// folders at this program's folder (unless the environment already does), registers the scenes,
/// loads the first one and runs the player loop. Each line of standard input is a tap on the
/// object named (a name or a path such as "UI Root/Container/StartButton"), or "back" for the
/// Back key; after each, the labels that the active screen shows are printed.
/// </summary>
public static class Program {
	const int FramesPerStep = 60;

	public static int Main(string[] args) {
		string here = AppDomain.CurrentDomain.BaseDirectory;
		SetDefault("UNITY_STREAMING_ASSETS", Path.Combine(here, "StreamingAssets"));
		SetDefault("UNITY_PERSISTENT_DATA", Path.Combine(here, "PersistentData"));
		SetDefault("UNITY_RESOURCES", Path.Combine(here, "Resources"));

		Scenes.RegisterAll();
		Engine.LoadScene(Scenes.First);
		// The cover holds its loading screen for three seconds of real time before Start shows.
		DateTime coverEnd = DateTime.Now.AddSeconds(3.5);
		do {
			Engine.Frames(FramesPerStep);
		} while (DateTime.Now < coverEnd);
		PrintScreen();

		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			if (line == "back") {
				Input.hostKeysDown.Add(KeyCode.Escape);
			} else if (line.StartsWith("wait ")) {
				Engine.Frames(int.Parse(line.Substring(5)));
				PrintScreen();
				continue;
			} else {
				GameObject target = Scenes.FindTappable(line);
				if (target == null) {
					Console.WriteLine("  (no active object '" + line + "')");
					continue;
				}
				Engine.Tap(target);
			}
			Engine.Frames(FramesPerStep);
			PrintScreen();
		}
		Engine.Quit();
		return 0;
	}

	static void SetDefault(string name, string value) {
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name))) {
			Environment.SetEnvironmentVariable(name, value);
		}
	}

	/// <summary>Prints the text of every active label, with its object's path.</summary>
	static void PrintScreen() {
		foreach (string line in Scenes.ScreenText()) {
			Console.WriteLine("  " + line);
		}
	}
}

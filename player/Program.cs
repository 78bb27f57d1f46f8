using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity. It points the streaming-assets and persistent-data
/// folders at this program's folder (unless the environment already does), registers the scenes,
/// loads the first one and runs the player loop. Each line of standard input is a tap on the
/// object named (a name or a path such as "UI Root/Container/StartButton", "name#2" for the second
/// of that name), "press NAME" or "release NAME" to hold and let go of it, "type TEXT" for what the
/// keyboard hands to the input field tapped last, or "back" for the Back key; after each, the
/// labels that the active screen shows are printed. The program ends when the game quits.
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

		UIInput field = null;
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) {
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
			} else if (line == "type" || line.StartsWith("type ")) {
				if (field == null) {
					Console.WriteLine("  (no input field tapped)");
					continue;
				}
				field.value = line.Substring(4).Trim();
			} else {
				bool press = line.StartsWith("press "), release = line.StartsWith("release ");
				string name = press || release ? line.Substring(line.IndexOf(' ') + 1) : line;
				GameObject target = Scenes.FindTappable(name);
				if (target == null) {
					Console.WriteLine("  (no active object '" + name + "')");
					continue;
				}
				if (press || release) {
					// a press or release takes one frame: "wait N" after it holds the button for N frames
					Engine.Press(target, press);
					Engine.Frame();
					PrintScreen();
					continue;
				}
				UIInput[] inputs = target.GetComponentsInChildren<UIInput>();
				field = inputs.Length > 0 ? inputs[0] : field;
				Engine.Tap(target);
			}
			Engine.Frames(FramesPerStep);
			PrintScreen();
		}
		if (Engine.HasQuit) {
			Console.WriteLine("(the game quit)");
		} else {
			Engine.Quit();
		}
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

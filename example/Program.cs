// The host's part of the game, and no more: the engine would load scene 0 and run frames. Here the
// scenes are built by Scenes, time runs on the stand-in's clock, each line of standard input names
// a key (a KeyCode name) pressed for one frame, after which time runs on, and the text that the GUI
// drew in the last frame is printed. It ends on Application.Quit or at the end of input.
using System;
using UnityEngine;

public static class Program
{
	// Game time that runs after each typed key.
	const float secondsPerKey = 2f;

	public static int Main(string[] args)
	{
		Scenes.Install();
		Host.LoadLevel(Scenes.levels[0]);
		Host.Run(8f);
		Print();
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			KeyCode key;
			if (line.Length > 0 && Enum.TryParse(line, true, out key)) Host.Press(key);
			else if (line.Length > 0) Console.WriteLine("(unknown key: " + line + ")");
			Host.Run(secondsPerKey);
			Print();
		}
		Console.WriteLine(Host.quitRequested ? "(quit)" : "(end of input)");
		return 0;
	}

	static void Print()
	{
		Console.WriteLine("--- " + Application.loadedLevelName + " ---");
		foreach (string text in Host.guiText) Console.WriteLine(text);
	}
}

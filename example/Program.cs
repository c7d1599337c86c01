// The host's part of the game, and no more: the engine would load scene 0 and run frames. Here the
// scenes are built by Scenes, time runs on the stand-in's clock, each line of standard input names
// a key (a KeyCode name) pressed for one frame, after which time runs on, and the text that the GUI
// drew in the last frame is printed. A name after "+" holds the key down until the same name after
// "-" releases it; "Mouse X Y" moves the mouse to that point of the screen, in pixels; an empty line
// only lets time run. It ends on Application.Quit or at the end of input.
using System;
using UnityEngine;

public static class Program
{
	// Game time that runs after each line: enough for a menu screen to type in before the next key.
	const float secondsPerKey = 3f;

	public static int Main(string[] args)
	{
		Scenes.Install();
		Host.LoadLevel(Scenes.levels[0]);
		Host.Run(10f);
		Print();
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			string name = line.TrimStart('+', '-');
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			KeyCode key;
			int x, y;
			if (words.Length == 3 && words[0] == "Mouse" && int.TryParse(words[1], out x) && int.TryParse(words[2], out y))
				Host.MoveMouse(x, y);
			else if (line.Length > 0 && Enum.TryParse(name, true, out key))
			{
				if (line[0] == '+') Host.Hold(key, true);
				else if (line[0] == '-') Host.Hold(key, false);
				else Host.Press(key);
			}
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

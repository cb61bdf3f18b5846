// The start: plays Unity's part. It registers the scene builders, loads the first scene (Init), runs frames and reads one
// command a line from standard input (README.md lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The save folder is "idle-game-save" in the user's home unless "--save path" is given. If
	/// several are given, the last one wins, and a trailing "--save" without a value is skipped by
	/// the loop bound.
	/// </summary>
	public static int Main(string[] args)
	{
		string save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "idle-game-save");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--save") save = args[i + 1];
		}
		// CreateDirectory does nothing when the folder already exists.
		Directory.CreateDirectory(save);
		// A scene's labels as last shown, when the scene is replaced (the Init scene's loading label among them).
		PlayerLoop.SceneUnloading += scene =>
		{
			Console.WriteLine("scene " + scene + " ends:");
			foreach (string shown in Scenes.Labels(null)) Console.WriteLine(shown);
		};
		// The handler is hooked before Start, so the Init scene's labels are printed when Gameplay
		// replaces it.
		Scenes.Start(save);
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			if (!Commands.Run(line, Console.Out)) break;
		}
		// After a quit command, Run has already called Quit, so Quit is called here only when
		// input runs out.
		if (line == null) PlayerLoop.Quit();
		return 0;
	}
}

/// <summary>The host's commands, shared with the tests.</summary>
public static class Commands
{
	/// <summary>Runs one command line; false after quit.</summary>
	public static bool Run(string line, TextWriter output)
	{
		// The line splits into the command and the rest at the first run of spaces: "hold UI
		// Root/Button 2" gives "hold" and "UI Root/Button 2".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim() : null;
		switch (words[0])
		{
			case "tap":
				int taps = 1;
				// A count that does not parse breaks out to the unknown-command reply. A count of
				// zero or less taps nothing.
				if (arg != null && !int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out taps)) break;
				for (int i = 0; i < taps; i++) PlayerLoop.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
				return true;
			case "click" when arg != null:
				GameObject target = Scenes.Find(arg);
				if (target == null) output.WriteLine("no object at " + arg);
				else { UICamera.Click(target); PlayerLoop.RunFrames(1); }
				return true;
			case "hold":
				// The number follows the last space, so the path may itself contain spaces: "UI
				// Root/Btn 2" holds "UI Root/Btn" for 2 seconds.
				int last = (arg ?? "").LastIndexOf(' ');
				if (last < 1 || !float.TryParse(arg.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float heldFor)) break;
				GameObject held = Scenes.Find(arg.Substring(0, last));
				if (held == null) { output.WriteLine("no object at " + arg.Substring(0, last)); return true; }
				UICamera.Press(held, true);
				PlayerLoop.RunSeconds(heldFor);
				UICamera.Press(held, false);
				PlayerLoop.RunFrames(1);
				return true;
			case "type":
				// The text is whatever follows the last space, so typed text cannot contain a
				// space. A missing path or input component only prints a message.
				int split = (arg ?? "").LastIndexOf(' ');
				UIInput input = split > 0 ? Scenes.Find(arg.Substring(0, split))?.GetComponent<UIInput>() : null;
				if (input == null) { output.WriteLine("no input at " + arg); return true; }
				input.value = arg.Substring(split + 1);
				PlayerLoop.RunFrames(1);
				return true;
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				PlayerLoop.RunSeconds(seconds);
				return true;
			case "show":
				if (arg != null && Scenes.Find(arg) == null) output.WriteLine("no object at " + arg);
				else foreach (string shown in Scenes.Labels(arg)) output.WriteLine(shown);
				return true;
			case "focus" when arg == "on" || arg == "off":
				PlayerLoop.SetFocus(arg == "on");
				PlayerLoop.RunFrames(1);
				return true;
			case "pause" when arg == "on" || arg == "off":
				PlayerLoop.SetPause(arg == "on");
				PlayerLoop.RunFrames(1);
				return true;
			case "shake":
				PlayerLoop.Shake(new Vector3(0f, 0f, 3f));
				return true;
			case "quit":
				PlayerLoop.Quit();
				return false;
		}
		// Reached after a break, or by any command or argument that no case accepted, such as
		// "wait" with no number.
		output.WriteLine("unknown command: " + line.Trim());
		return true;
	}
}

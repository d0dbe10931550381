/*
 * Runs the game from standard input. Scene names are first mapped to factories, then the loading
 * menu scene runs for three seconds. After that each input line is one command passed to
 * EngineHost, followed by five frames. Reading stops at end of input, on "quit", or when
 * EngineHost reports a quit request. If no line was read at all, the screen description is printed
 * once.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void RegisterScenes()
	{
		EngineHost.Scenes["Menu3DLoading"] = () => new GameObject("Menu3DLoading").AddComponent<Menu3DLoading>();
		EngineHost.Scenes["GameMenu"] = GameInitializer.CreateMenuScene;
		EngineHost.Scenes["Loading"] = () => new GameObject("Loading").AddComponent<LevelLoader>();
		// Only arenas after GameMenu in the enum get a scene, named by the enum value and built by
		// the shared arena factory.
		foreach (eArena arena in Enum.GetValues(typeof(eArena)))
		{
			if (arena > eArena.GameMenu)
			{
				EngineHost.Scenes[arena.ToString()] = InGameController.CreateArenaScene;
			}
		}
	}

	public static int Main(string[] args)
	{
		RegisterScenes();
		EngineHost.LoadScene("Menu3DLoading");
		EngineHost.RunSeconds(3f);
		bool hadInput = false;
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Splits at the first space only, so "tap a b" gives command "tap" and argument "a b".
			// An empty line gives command "", which does nothing.
			string[] parts = line.Trim().Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			hadInput = true;
			switch (parts[0])
			{
			// A tap that fails with InvalidOperationException is reported on the error stream and
			// reading goes on.
			case "tap": try { EngineHost.Tap(arg); } catch (InvalidOperationException e) { Console.Error.WriteLine(e.Message); } break;
			case "back": EngineHost.Back(); break;
			case "swipe": EngineHost.Swipe(arg); break;
			case "wait": EngineHost.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "screen": Console.Write(EngineHost.DescribeScreen()); break;
			case "quit": return 0;
			case "set": SetWidget(arg); break;
			case "": break;
			// "drag a b c" passes source "a" and target "b c". With no second word the target is
			// null.
			case "drag": string[] ends = arg.Split(new[] { ' ' }, 2); EngineHost.Drag(ends[0], ends.Length > 1 ? ends[1].Trim() : null); break;
			default: Console.Error.WriteLine("unknown command: " + line); break;
			}
			// Every command, even an unknown or empty one, is followed by five frames.
			EngineHost.RunFrames(5);
		}
		if (!hadInput)
		{
			Console.Write(EngineHost.DescribeScreen());
		}
		return 0;
	}

	static void SetWidget(string arg)
	{
		// The value is the last word and the path is everything before it, so a path may hold
		// spaces: "a b true" sets toggle "a b". The argument needs at least one space for
		// Substring to succeed.
		int space = arg.LastIndexOf(' ');
		string path = arg.Substring(0, space);
		string value = arg.Substring(space + 1);
		bool flag;
		// true or false in any letter case sets a toggle. Anything else must parse as an
		// invariant-culture float and sets a slider.
		if (bool.TryParse(value, out flag))
		{
			EngineHost.SetToggle(path, flag);
		}
		else
		{
			EngineHost.SetSlider(path, float.Parse(value, CultureInfo.InvariantCulture));
		}
	}
}

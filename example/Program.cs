// The host's part of the engine: registers the scenes, loads the one named on the command line,
// then reads typed commands, turns them into the engine's input, runs frames and prints the log.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main(string[] args)
	{
		GameScenes.Register();
		// Loads the scene named by the first argument, or MainMenu when none is given, and lets
		// the engine run before the command list is printed, so the scene's start-up has happened
		// before the first command is read.
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		Engine.Run(1f);
		Console.WriteLine("Commands: tap X Y | drag X1 Y1 X2 Y2 | flick X1 Y1 X2 Y2 | key NAME [shift] | click NAME | buttons | texts | wait SECONDS | quit");
		string line;
		// Reads until input ends, when ReadLine returns null, or until a quit command returns from
		// Main.
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				switch (words[0])
				{
					// A tap is a touch with zero moved frames: Host.Touch's loop runs no times, so
					// the finger begins and ends at one point. A drag moves over 30 frames and
					// rests one frame; a flick moves over 4 frames and does not rest.
					case "tap": Host.Touch(Number(words[1]), Number(words[2]), Number(words[1]), Number(words[2]), 0, false); break;
					case "drag": Host.Touch(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), 30, true); break;
					case "flick": Host.Touch(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), 4, false); break;
					// The key name is parsed ignoring case, so "space" and "Space" both work; an
					// unknown name throws ArgumentException, which is caught below.
					case "key": Host.Key(Enum.Parse<KeyCode>(words[1], true), words.Length > 2 && words[2] == "shift"); break;
					case "click": Host.Click(words[1]); break;
					case "buttons": Host.ListButtons(); break;
					case "texts": Host.ListTexts(); break;
					case "wait": Engine.Run(Number(words[1]), Host.Frame); break;
					case "quit": return;
					default: Console.WriteLine("Unknown command: " + words[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				// Too few words throw IndexOutOfRangeException, and a word that is not a number
				// throws FormatException; either way the line is reported and the loop goes on.
				Console.WriteLine("Could not read: " + line);
			}
			// Runs after every line, including unreadable ones, so each command's effects play out
			// at the host's 60 frames a second before the next command is read.
			Engine.Run(1f, Host.Frame);
		}
	}

	static float Number(string word)
	{
		// InvariantCulture makes "1.5" read the same whatever the machine's locale is.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}

// The host's part of the engine: registers the scenes, loads the one named on the command line,
// then reads typed commands, turns them into the engine's input, runs frames and prints the log.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	const float Frame = 1f / 60f;

	static void Main(string[] args)
	{
		GameScenes.Register();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		Engine.Run(1f);
		Console.WriteLine("Commands: tap X Y | drag X1 Y1 X2 Y2 | flick X1 Y1 X2 Y2 | key NAME [shift] | click NAME | buttons | texts | wait SECONDS | quit");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				switch (words[0])
				{
					case "tap": Touch(Number(words[1]), Number(words[2]), Number(words[1]), Number(words[2]), 0, false); break;
					case "drag": Touch(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), 30, true); break;
					case "flick": Touch(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), 4, false); break;
					case "key": Key(Enum.Parse<KeyCode>(words[1], true), words.Length > 2 && words[2] == "shift"); break;
					case "click": Click(words[1]); break;
					case "buttons": ListButtons(); break;
					case "texts": ListTexts(); break;
					case "wait": Engine.Run(Number(words[1]), Frame); break;
					case "quit": return;
					default: Console.WriteLine("Unknown command: " + words[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Console.WriteLine("Could not read: " + line);
			}
			Engine.Run(1f, Frame);
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A finger lands, moves over the given frames, rests one frame if held, and lifts.
	/// </summary>
	static void Touch(float x1, float y1, float x2, float y2, int frames, bool hold)
	{
		Input.SetTouch(new Vector2(x1, y1), TouchPhase.Began);
		Engine.Frame(Frame);
		for (int i = 1; i <= frames; i++)
		{
			Input.SetTouch(new Vector2(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames), TouchPhase.Moved);
			Engine.Frame(Frame);
		}
		if (hold)
		{
			Input.SetTouch(new Vector2(x2, y2), TouchPhase.Stationary);
			Engine.Frame(Frame);
		}
		Input.SetTouch(new Vector2(x2, y2), TouchPhase.Ended);
		Engine.Frame(Frame);
	}

	static void Key(KeyCode key, bool shift)
	{
		if (shift) Input.PressKey(KeyCode.LeftShift);
		Input.PressKey(key);
		Engine.Frame(Frame);
		Input.ReleaseKey(key);
		if (shift) Input.ReleaseKey(KeyCode.LeftShift);
		Engine.Frame(Frame);
	}

	static void Click(string name)
	{
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.name == name && button.interactable)
			{
				button.onClick.Invoke();
				return;
			}
		}
		Console.WriteLine("No button " + name + " to click");
	}

	static void ListButtons()
	{
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (!button.interactable) continue;
			Text label = button.GetComponentInChildren<Text>();
			Image image = button.GetComponent<Image>();
			Console.WriteLine("  " + button.name + (label != null && label.text != string.Empty ? " \"" + label.text + "\"" : "") + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
		}
	}

	static void ListTexts()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.text != string.Empty) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " | "));
		}
	}
}

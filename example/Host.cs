// The host's input and view: feeds touches and keys to the engine frame by frame, clicks buttons
// by name, and lists what the screen shows.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public const float Frame = 1f / 60f;

	/// <summary>
	/// A finger lands, moves over the given frames, rests one frame if held, and lifts.
	/// </summary>
	public static void Touch(float x1, float y1, float x2, float y2, int frames, bool hold)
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

	public static void Key(KeyCode key, bool shift)
	{
		if (shift) Input.PressKey(KeyCode.LeftShift);
		Input.PressKey(key);
		Engine.Frame(Frame);
		Input.ReleaseKey(key);
		if (shift) Input.ReleaseKey(KeyCode.LeftShift);
		Engine.Frame(Frame);
	}

	public static void Click(string name)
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

	public static void ListButtons()
	{
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (!button.interactable) continue;
			Text label = button.GetComponentInChildren<Text>();
			Image image = button.GetComponent<Image>();
			Console.WriteLine("  " + button.name + (label != null && label.text != string.Empty ? " \"" + label.text + "\"" : "") + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
		}
	}

	public static void ListTexts()
	{
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.text != string.Empty) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " | "));
		}
	}
}

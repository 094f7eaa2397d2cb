using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strings of the current language from Resources/LANGUAGE.txt, one KEY=text a line. A text that
/// is no key is shown as given.
/// </summary>
public static class Localization
{
	public static string Language = "English";

	private static Dictionary<string, string> strings;
	private static string loadedLanguage;

	public static bool HasKey(string key)
	{
		if (strings == null || loadedLanguage != Language)
		{
			Load();
		}
		return strings.ContainsKey(key);
	}

	public static string GetLocalizedString(string key, params object[] args)
	{
		string text = HasKey(key) ? strings[key] : key;
		return args.Length > 0 ? string.Format(text, args) : text;
	}

	static void Load()
	{
		loadedLanguage = Language;
		strings = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>(Language);
		if (asset == null)
		{
			Debug.LogWarning("No strings for " + Language);
			return;
		}
		foreach (string line in asset.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (split > 0)
			{
				strings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
		}
	}
}

/*
 * Builds a label of the configured pack titles once in Init, then opens and closes with optional
 * main menu input blocking.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The list of level packs. It blocks the menu's input while it is open.
/// </summary>
public class LevelPackPanel : UIPanel
{
	public LevelPackData[] packs;
	public Text listLabel;

	public void Init()
	{
		string list = string.Empty;
		foreach (LevelPackData pack in packs)
		{
			// TrimEnd drops the final newline, so "A\nB\n" is shown as "A\nB".
			list += pack.title + "\n";
		}
		listLabel.text = list.TrimEnd();
		Hide(0f);
	}

	public new void Show(bool blockInput = true)
	{
		if (blockInput)
		{
			MainMenuEvents.BlockInputEvent(true, "LevelPackPanel", "Showing level packs");
		}
		Show(-1f);
		Debug.Log("Level packs: " + listLabel.text.Replace("\n", ", "));
	}

	public void Hide(bool instant, bool unblockInput = true)
	{
		// An instant hide passes 0f, otherwise -1f.
		Hide(instant ? 0f : -1f);
		if (unblockInput)
		{
			MainMenuEvents.BlockInputEvent(false, "LevelPackPanel", "Hiding level packs");
		}
	}

	public string[] GetLevelPackIDs()
	{
		// IDs come out in the same order as packs.
		string[] ids = new string[packs.Length];
		for (int i = 0; i < packs.Length; i++)
		{
			ids[i] = packs[i].packID;
		}
		return ids;
	}
}

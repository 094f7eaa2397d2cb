using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Lists the cinematics seen so far: the intro, and each chapter's ending once its last level is
/// cleared. Its close button calls back the screen that opened it.
/// </summary>
public class MainMenuCinematicsScreen : UIPanel
{
	public Text listLabel;
	public GameObject background;
	public UIButton closeButton;

	public void Show(UnityAction onClose, bool showBackground = true)
	{
		closeButton.SetClickAction(onClose);
		background.SetActive(showBackground);

		string list = "Intro";
		for (int chapter = 0; chapter < Defines.totalChapters; chapter++)
		{
			if (PlayerPrefsManager.instance.IsLevelCleared(chapter, Defines.levelsPerChapters - 1))
			{
				list += ", Chapter " + (chapter + 1);
			}
		}
		listLabel.text = list;
		Debug.Log("Cinematics: " + list);
		Show();
	}
}

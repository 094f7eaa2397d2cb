/*
 * Shows one pack's title after Init starts it hidden, localized when the title is a string key and
 * shown as given otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells about one level pack.
/// </summary>
public class LevelPackInfoPanel : UIPanel
{
	public Text titleLabel;

	public void Init()
	{
		Hide(0f);
	}

	public void Show(LevelPackData data)
	{
		titleLabel.text = Localization.GetLocalizedString(data.title);
		Debug.Log("Level pack: " + titleLabel.text + " (" + data.packID + ")");
		Show();
	}
}

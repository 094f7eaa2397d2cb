using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that shows one of its icons.
/// </summary>
public class IconButton : UIButton
{
	public Image icon;
	public Sprite[] icons;

	public void UpdateIcon(int index)
	{
		icon.sprite = icons[index];
	}
}

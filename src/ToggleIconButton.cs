using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// An on/off button with an icon for each state. A click toggles it and calls back with whether it
/// is now off, so a sound toggle that was on mutes.
/// </summary>
public class ToggleIconButton : UIButton
{
	public Image icon;
	public Sprite onIcon;
	public Sprite offIcon;
	public UnityAction<bool> onToggle;

	private bool toggled;

	void Awake()
	{
		button.onClick.AddListener(Toggle);
	}

	/// <summary>
	/// Sets the state without calling back.
	/// </summary>
	public bool DirtyToggled
	{
		get { return toggled; }
		set
		{
			toggled = value;
			icon.sprite = toggled ? onIcon : offIcon;
		}
	}

	public void Toggle()
	{
		DirtyToggled = !toggled;
		onToggle(!toggled);
	}
}

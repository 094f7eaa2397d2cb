using UnityEngine.Events;

/// <summary>
/// An on/off button whose label names the state. A click toggles it and calls back with the new
/// state.
/// </summary>
public class ToggleTextButton : UIButton
{
	public string onText = string.Empty;
	public string offText = string.Empty;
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
			SetLabel(toggled ? onText : offText);
		}
	}

	public void Toggle()
	{
		DirtyToggled = !toggled;
		onToggle(toggled);
	}
}

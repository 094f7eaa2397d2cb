using UnityEngine.UI;

/// <summary>
/// Debug settings of the main menu; the result screen's debug menu follows its switch.
/// </summary>
public class MainMenuDebugPanel : UIPanel
{
	public Text stateLabel;

	private bool initialized;

	public void Init()
	{
		if (initialized) return;

		initialized = true;
		SystemEvents.debugModeChangedEvent += HandleDebugModeChangedEvent;
		UpdateLabel();
	}

	public void WillBeDestroyed()
	{
		SystemEvents.debugModeChangedEvent -= HandleDebugModeChangedEvent;
	}

	public void ToggleDebugMenu()
	{
		Defines.showDebugMenu = !Defines.showDebugMenu;
		SystemEvents.DebugModeChangedEvent(Defines.debugTypes.debugMenu, Defines.showDebugMenu);
	}

	void HandleDebugModeChangedEvent(Defines.debugTypes type, bool enabled)
	{
		UpdateLabel();
	}

	void UpdateLabel()
	{
		stateLabel.text = "Debug menu " + (Defines.showDebugMenu ? "on" : "off");
	}
}

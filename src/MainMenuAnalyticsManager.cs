/// <summary>
/// Times the main menu's settings and store visits; the suffix names the level pack.
/// </summary>
public class MainMenuAnalyticsManager : AnalyticsManager
{
	public void StartMainMenuSettingsTracking()
	{
		StartTracking("mainmenu_settings");
	}

	public void LeaveMainMenuSettings(string suffix)
	{
		LogVisit("mainmenu_settings", suffix);
	}

	public void StartMainMenuStoreTracking()
	{
		StartTracking("mainmenu_store");
	}

	public void LeaveMainMenuStore(string suffix)
	{
		LogVisit("mainmenu_store", suffix);
	}
}

/// <summary>
/// Game-wide constants and the current game and UI states, written by GameEvents and UIEvents.
/// </summary>
public static class Defines
{
	public enum debugTypes
	{
		debugMenu
	}

	public const int levelsPerChapters = 15;
	public const int totalChapters = 5;
	public const int maxStarsPerLevel = 3;
	public const int totalLevels = levelsPerChapters * totalChapters;

	public static float bgScrollSpeedMultiplier = 1f;

	public static bool showDebugMenu;
	public static bool showGenericDebugObjects;

	public static GameEvents.GameState gameState;
	public static UIEvents.UIState uiState = UIEvents.UIState.none;
}

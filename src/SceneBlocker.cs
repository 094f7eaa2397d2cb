/// <summary>
/// Covers the screen and blocks the menu's input while a purchase is under way.
/// </summary>
public class SceneBlocker : UIPanel
{
	public override void Show(bool instant)
	{
		MainMenuEvents.BlockInputEvent(true, "SceneBlocker", "Showing");
		base.Show(instant);
	}

	public override void Hide(bool instant)
	{
		base.Hide(instant);
		MainMenuEvents.BlockInputEvent(false, "SceneBlocker", "Hidden");
	}
}

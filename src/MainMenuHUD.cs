/// <summary>
/// The main menu's HUD; it shows the stars got in all levels.
/// </summary>
public class MainMenuHUD : UIPanel
{
	public StarHolder starHolder;

	public override void Show(bool instant)
	{
		base.Show(instant);
		SetTotalStars(TrackingManager.tracker.totalStars);
	}

	public void SetTotalStars(int stars)
	{
		starHolder.SetTotalStars(stars);
	}
}

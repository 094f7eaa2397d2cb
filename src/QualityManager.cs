using UnityEngine;

/// <summary>
/// Quality levels 0 to 2 are low, medium and high; the settings toggle switches between low and high.
/// </summary>
public static class QualityManager
{
	public enum QualityState
	{
		low,
		medium,
		high
	}

	public static QualityState qualityState
	{
		get { return (QualityState)QualitySettings.GetQualityLevel(); }
	}

	public static void SetQuality(bool highQuality)
	{
		QualitySettings.SetQualityLevel(highQuality ? (int)QualityState.high : (int)QualityState.low);
		Debug.Log("Quality: " + qualityState);
		SystemEvents.QualityEvent(highQuality);
	}
}

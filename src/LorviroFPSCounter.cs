using UnityEngine;

/// <summary>
/// Average frames per second over the frames since the last reset.
/// </summary>
public class LorviroFPSCounter : MonoBehaviour
{
	private int frames;
	private float seconds;

	void Update()
	{
		frames++;
		seconds += Time.unscaledDeltaTime;
	}

	public float GetAverageFPS()
	{
		return seconds > 0f ? frames / seconds : 0f;
	}

	public void ResetAverageFPS()
	{
		frames = 0;
		seconds = 0f;
	}
}

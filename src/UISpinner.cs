using UnityEngine;

/// <summary>
/// A loading spinner: turns while shown.
/// </summary>
public class UISpinner : UIPanel
{
	public float degreesPerSecond = 360f;

	void Update()
	{
		transform.Rotate(new Vector3(0f, 0f, -degreesPerSecond * Time.unscaledDeltaTime));
	}
}

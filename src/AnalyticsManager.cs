using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Times visits to a screen and logs each visit as an event with its length.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
	private Dictionary<string, float> visitStarts = new Dictionary<string, float>();

	public void StartStoreTracking()
	{
		StartTracking("store");
	}

	public void LeaveStore()
	{
		LogVisit("store", string.Empty);
	}

	protected void StartTracking(string eventName)
	{
		visitStarts[eventName] = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// A leave with no tracked start logs nothing.
	/// </summary>
	protected void LogVisit(string eventName, string suffix)
	{
		float start;
		if (visitStarts.TryGetValue(eventName, out start))
		{
			visitStarts.Remove(eventName);
			Debug.Log("Analytics: " + eventName + suffix + " visited for " + (Time.realtimeSinceStartup - start).ToString("F1") + "s");
		}
	}
}

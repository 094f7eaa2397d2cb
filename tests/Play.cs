/*
 * Holds the shared base for the scene tests: the setup every test starts from and the helpers that
 * drive and read the running scene. The constructor redirects the console into a log and resets
 * every static flag, save key and singleton the tests touch, so each test starts alike. Tests then
 * call Load, Click, Tap or Key, which act through Host and wait for the scene to react, and they
 * read back with Find, Shown, Text, PopupText and Log. Parallel runs are turned off because all
 * tests share this static state.
 */
using System;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene the way the program does, on a clean save, and drives it as the host does.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		// Everything written to the console from here on lands in Log until Dispose restores the
		// previous writer.
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		QualitySettings.SetQualityLevel(2);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ISManager.rewardedAvailable = true;
		ISManager.interstitialAvailable = true;
		ISManager.adsFail = false;
		UnityPurchasing.storeUnreachable = false;
		UnityPurchasing.payNextPurchase = false;
		// The private static store controller is cleared so no test inherits a store set up by an
		// earlier one.
		typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PlayGamesPlatform.Instance.signInFails = false;
		PlayGamesPlatform.Instance.authenticated = false;
		// Managers still present from an earlier test are destroyed so the next scene load has to
		// make its own.
		foreach (GameServicesManager kept in UnityEngine.Object.FindObjectsOfType<GameServicesManager>())
		{
			UnityEngine.Object.Destroy(kept.gameObject);
		}
		PlayGamesPlatform.Instance.unlocked.Clear();
		Defines.showDebugMenu = false;
		TrackingManager.tracker.currChapter = 0;
		TrackingManager.tracker.currLevel = 0;
		GameScenes.Register();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Log
	{
		get { return log.ToString(); }
	}

	protected void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Wait(1.5f);
	}

	/// <summary>
	/// Passes the time span and Host.Frame to Engine.Run.
	/// </summary>
	protected static void Wait(float seconds)
	{
		Engine.Run(seconds, Host.Frame);
	}

	protected static void Click(string name)
	{
		Host.Click(name);
		Wait(1f);
	}

	protected static void Tap(float x, float y)
	{
		Host.Touch(x, y, x, y, 0, false);
	}

	protected static void Key(KeyCode key, bool shift = false)
	{
		Host.Key(key, shift);
		Wait(0.5f);
	}

	/// <summary>
	/// Returns the first object of type T with the given name, or null when there is none.
	/// FindObjectsOfType skips inactive objects, so hidden objects are never found.
	/// </summary>
	protected static T Find<T>(string name) where T : Component
	{
		foreach (T found in UnityEngine.Object.FindObjectsOfType<T>())
		{
			if (found.name == name) return found;
		}
		return null;
	}

	protected static bool Shown(string name)
	{
		return Find<Transform>(name) != null;
	}

	/// <summary>
	/// Throws a NullReferenceException when no active Text has that name.
	/// </summary>
	protected static string Text(string name)
	{
		return Find<Text>(name).text;
	}

	protected static string PopupText
	{
		// Null whenever neither the OK nor the Cancel button is up, so a closed popup reads as
		// null rather than stale text.
		get { return Shown("PopupOK") || Shown("PopupCancel") ? Text("PopupText") : null; }
	}

	/// <summary>
	/// Screen point of a room's centre in a 3 by 3 level.
	/// </summary>
	protected static Vector2 RoomAt(int row, int col)
	{
		// Rooms are 200 apart and row 0 is at the top: row 2, col 2 gives (600, 400) and row 0,
		// col 1 gives (400, 800).
		return new Vector2(200 + 200 * col, 800 - 200 * row);
	}

	protected static void TapRoom(int row, int col)
	{
		Vector2 p = RoomAt(row, col);
		Tap(p.x, p.y);
	}

	protected static string Grid
	{
		get { return UnityEngine.Object.FindObjectOfType<RoomManager>().Describe(); }
	}
}

/*
 * Keeps music and effect mute flags in PlayerPrefs and logs the current chapter's music, effect
 * clips and snapshot blends.
 */
using UnityEngine;

/// <summary>
/// Plays clips, snapshots and the chapter's music. Mute state follows SystemEvents.muteEvent,
/// whose flag means enabled, and is kept in PlayerPrefs "musicMuted" and "sfxMuted" (1 is muted).
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum AudioType
	{
		all,
		music,
		sfx
	}

	public enum AudioSnapshotTypes
	{
		defaultSnapshot
	}

	private string currentMusic;

	public static bool currentlyMuted
	{
		// Counts as muted only when both music and effects are muted.
		get { return PlayerPrefs.GetInt("musicMuted") == 1 && PlayerPrefs.GetInt("sfxMuted") == 1; }
	}

	void OnEnable()
	{
		SystemEvents.muteEvent += HandleMuteEvent;
	}

	void OnDisable()
	{
		SystemEvents.muteEvent -= HandleMuteEvent;
	}

	void HandleMuteEvent(bool enabled, AudioType audioType)
	{
		// AudioType.all passes both checks, so it sets both flags.
		if (audioType != AudioType.sfx)
		{
			// enabled true writes 0, unmuted.
			PlayerPrefs.SetInt("musicMuted", enabled ? 0 : 1);
		}
		if (audioType != AudioType.music)
		{
			PlayerPrefs.SetInt("sfxMuted", enabled ? 0 : 1);
		}
		Debug.Log("Sound: music " + (PlayerPrefs.GetInt("musicMuted") == 1 ? "off" : "on") + ", effects " + (PlayerPrefs.GetInt("sfxMuted") == 1 ? "off" : "on"));
		PlayMusic();
	}

	public void SetChapter(int chapter)
	{
		// Chapter is zero-based; chapter 0 gives "Music_chapter_1".
		currentMusic = "Music_chapter_" + (chapter + 1);
		PlayMusic();
	}

	void PlayMusic()
	{
		// Nothing plays before SetChapter sets a track.
		if (currentMusic != null && PlayerPrefs.GetInt("musicMuted") == 0)
		{
			Debug.Log("Music: " + currentMusic);
		}
	}

	public static void PlaySFXClip(string clip, float volume)
	{
		if (PlayerPrefs.GetInt("sfxMuted") == 0)
		{
			Debug.Log("Sound: " + clip);
		}
	}

	public static void BlendToSnapshot(AudioSnapshotTypes snapshot, float time)
	{
		Debug.Log("Audio snapshot: " + snapshot + " over " + time + "s");
	}
}

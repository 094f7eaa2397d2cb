using System;

/// <summary>
/// A level pack; "Default" is the game's own levels.
/// </summary>
[Serializable]
public class LevelPackData
{
	public string packID;
	public string title;
}

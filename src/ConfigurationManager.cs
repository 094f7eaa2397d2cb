/// <summary>
/// Build configuration: the level editor is part of editor builds only.
/// </summary>
public static class ConfigurationManager
{
	public static bool EditorEnabled;
}

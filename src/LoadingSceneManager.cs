using UnityEngine;

/// <summary>
/// Loading scene manager.
/// </summary>
public class LoadingSceneManager
{
  /// <summary>
  /// Set just before "LoadingScene" is loaded; holds the name of the scene to load after it.
  /// </summary>
  public static string sceneToLoad = string.Empty;
}

// Stand-in for Unity's scene loading and social platform (namespaces UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms, UnityEngine.Social): scenes are built in code by the start, which
// registers a builder for each name; a load happens at the end of the frame, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager {
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active = string.Empty;
		static string pending;

		/// <summary>Raised once a loaded scene's objects are awake, before their Start.</summary>
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>Makes a scene loadable by name; the builder creates its objects.</summary>
		public static void Register(string name, Action builder) { builders[name] = builder; }

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		public static void LoadScene(string sceneName) {
			if (!builders.ContainsKey(sceneName)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pending = sceneName;
		}

		internal static void LoadPending() {
			if (pending == null) return;
			string name = pending;
			pending = null;
			Engine.UnloadScene();
			active = name;
			Engine.loading = true;
			try {
				builders[name]();
			} finally {
				Engine.FinishLoading();
			}
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement {
		string id { get; set; }
		double percentCompleted { get; set; }
		void ReportProgress(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
	}
}

namespace UnityEngine {
	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active { get; set; }
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
	}
}

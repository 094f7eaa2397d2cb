// Stand-in for the sign-in and achievements service (namespace GooglePlayGames): signs in the local
// player, keeps the achievements reported, and lists them when the achievements UI is asked for.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>Test switch: sign-in is refused.</summary>
		public bool signInFails;
		public bool authenticated;
		public readonly List<string> unlocked = new List<string>();

		public static void Activate() { Social.Active = Instance; }

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback) {
			authenticated = !signInFails;
			callback(authenticated);
		}

		public IAchievement CreateAchievement() { return new Achievement(); }

		public void ShowAchievementsUI() {
			Debug.Log("Achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
		}

		class Achievement : IAchievement {
			public string id { get; set; }
			public double percentCompleted { get; set; }

			public void ReportProgress(Action<bool> callback) {
				bool ok = Instance.authenticated;
				if (ok && percentCompleted >= 100.0 && !Instance.unlocked.Contains(id)) Instance.unlocked.Add(id);
				callback(ok);
			}
		}
	}
}

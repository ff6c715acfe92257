// Stand-in for the Unity engine's scene manager (the host registers scene builders by name, in build order)
// and its Social API (a local user who signs in, best scores per board, achievements held here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Social
	{
		static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
		static readonly List<IAchievement> _achievements = new List<IAchievement>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!_scores.TryGetValue(board, out best) || score > best) _scores[board] = score;
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (var s in _scores) Host.Print("[leaderboard] " + s.Key + ": " + s.Value);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(_achievements.ToArray()); }

		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(true); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> _scenes = new List<KeyValuePair<string, Action>>();
		static string _active = "";
		static string _pending;
		static AsyncOperation _operation;

		// The host's scenes, in build order.
		public static void AddScene(string name, Action build) { _scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static Scene GetActiveScene() { return new Scene { name = _active }; }

		public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(_scenes[index].Key); }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			_operation = new AsyncOperation();
			// An unknown name logs an error and returns an operation that never completes; Unity's
			// LoadSceneAsync returns null in that case.
			if (_scenes.All(s => s.Key != name)) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
			else _pending = name;
			return _operation;
		}

		// Loads at once, as the host opens a scene.
		public static void LoadScene(string name)
		{
			// The scene is built within this call; Unity's LoadScene finishes loading in the next
			// frame.
			LoadSceneAsync(name);
			LoadPending();
		}

		internal static void LoadPending()
		{
			if (_pending == null) return;
			string name = _pending;
			_pending = null;
			Host.Clear();
			_active = name;
			Host.Build(_scenes.First(s => s.Key == name).Value);
			_operation.isDone = true;
		}
	}
}

// Stand-in for Unity's engine (Time, Screen, Application, Debug), written for this project.
using System;

namespace UnityEngine
{
	public static class Time
	{
		static float _timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }

		internal static void Advance(float dt)
		{
			// No cap is applied here, unlike Unity, which limits deltaTime to
			// Time.maximumDeltaTime; for example, dt 2 at timeScale 1 gives deltaTime 2 and moves
			// time on by 2.
			deltaTime = dt * _timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = 0;
			deltaTime = 0;
			_timeScale = 1f;
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		// Set by the host; 1024 x 768 is the iPad landscape layout the game was made for.
		public static int width = 1024;
		public static int height = 768;
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel { get { return Player.HasPendingLoads; } }

		public static void LoadLevel(string name) { Player.QueueLoad(name, false); }
		public static void LoadLevel(int index) { Player.QueueLoad(Player.SceneName(index), false); }
		public static void LoadLevelAdditive(string name) { Player.QueueLoad(name, true); }

		// Records the address; nothing is opened.
		public static void OpenURL(string url)
		{
			Player.OpenedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static bool enabled = true;
		public static void Log(object message) { if (enabled) Console.WriteLine(message); }
	}
}

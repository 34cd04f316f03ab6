// StoryBoard: StoryboardManager instantiates Storyboard{GUIControl.sceneNumber} (7 is the final one); each
// storyboard's StoryBoardControl shows its pictures one by one, on a timer or a tap, and a tap on the last
// one loads Kingdom1 (level below 10) or EndScreen through LoadingScreen, or the storyboard that follows it.
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		static void StoryBoard()
		{
			Build.Camera("Main Camera", new Vector3(0, 0, -10), 10, "MainCamera");
			var music = Build.Object("Storyboard Music", Vector3.zero);
			music.AddComponent<AudioSource>().clip = new AudioClip { name = "StoryMusic", length = 60 };
			var finalMusic = Build.Object("Final Music", Vector3.zero);
			finalMusic.AddComponent<AudioSource>().clip = new AudioClip { name = "FinalMusic", length = 60 };

			var manager = Build.Object("StoryboardManager", Vector3.zero);
			Build.Script<StoryboardManager>(manager, m => {
				// Storyboard 1 opens the game; 2..6 follow the bosses of levels 10..50 (the level after the boss).
				m.Storyboard1 = StoryboardPrefab("Storyboard1", 3, 1, null);
				m.Storyboard2 = StoryboardPrefab("Storyboard2", 3, 11, null);
				m.Storyboard3 = StoryboardPrefab("Storyboard3", 3, 21, null);
				m.Storyboard4 = StoryboardPrefab("Storyboard4", 3, 31, null);
				m.Storyboard5 = StoryboardPrefab("Storyboard5", 3, 41, null);
				m.Storyboard6 = StoryboardPrefab("Storyboard6", 3, 51, null);
				// This is built before the two final storyboards, which both take it as the
				// storyboard that follows.
				GameObject finalEnd = StoryboardPrefab("Final Storyboard End", 2, 51, null);
				// Level 0 here, because with a following storyboard the last tap loads that
				// storyboard instead of a level.
				m.FinalStoryboardIphone = StoryboardPrefab("Final Storyboard iPhone", 3, 0, finalEnd);
				m.FinalStoryboardIpad = StoryboardPrefab("Final Storyboard", 3, 0, finalEnd);
				m.Borders = Build.Prefab(Build.Sprite("Storyboard Borders", new Vector3(0, 0, -2), new Vector3(30, 20, 1), null, false));
				m.MusicController = music;
				m.FinalMusic = finalMusic;
			});
		}

		// A storyboard prefab: its pictures side by side; with a following storyboard, a black screen before it.
		static GameObject StoryboardPrefab(string name, int pictures, int levelToLoad, GameObject next)
		{
			var root = Build.Object(name, Vector3.zero);
			var order = new GameObject[pictures];
			for (int i = 0; i < pictures; i++)
				order[i] = Build.Sprite(name + " Picture " + (i + 1), new Vector3((i - (pictures - 1) / 2f) * 8.5f, 0, 0), new Vector3(8, 12, 1), root.transform, false);
			Build.Script<StoryBoardControl>(root, c => {
				c.ActivationOrder = order;
				c.LevelToLoad = levelToLoad;
				c.AutoDelayTime = 2;
				c.SpecialDelayTime = new float[0];
				c.SpecialDelayIndexes = new int[0];
				c.TransparencySpeedMultiplier = 2;
				if (next != null)
				{
					c.LoadStoryboardInstead = true;
					c.OtherStoryboard = next;
					// Only storyboards with a follower get a black screen; at z = -1 it lies
					// nearer the camera than the pictures at z = 0, and it starts hidden.
					c.BlackScreen = Build.Sprite(name + " Black Screen", new Vector3(0, 0, -1), MenuScreenSize, root.transform, false);
					c.BlackScreen.SetActive(false);
				}
			});
			return Build.Prefab(root);
		}
	}
}

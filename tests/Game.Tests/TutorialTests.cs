// The tutorials (J40), played through the kingdom builder, frames and taps: each runs on its level the first
// time that level is played, holds the state at -1 while it shows its steps, and lets the level play at its end.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class TutorialTests : GameTest
	{
		static void PlayLevel(string kingdom, int level, int highest)
		{
			GUIControl.levelToLoad = level;
			GUIControl.highestLevelLoaded = highest;
			GUIControl.sceneToLoad = kingdom;
			Host.LoadScene(kingdom);
		}

		static bool Shown(string name)
		{
			return Host.SceneObjects().Any(go => go.name == name && go.activeInHierarchy);
		}

		static string Text()
		{
			return GameObject.Find("TutorialText").GetComponent<TextMesh>().text;
		}

		// Level 2, first time: the level starts by itself and the tutorial's banner holds it; a tap sends the banner
		// away and shows the pointer on the defenses tray, a tap more and the tutorial places a barricade for the
		// tray's price, then the level plays. Played again, no tutorial.
		[Fact]
		public void BarricadeTutorialRunsOnceOnLevel2()
		{
			PlayLevel("Kingdom1", 2, 2);
			Commands.Wait(2);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.Equal("Monsters are coming!\nBuild defenses to slow them down.", Text());

			Commands.Click(800, 600);
			Commands.Wait(1);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			Assert.True(Shown("ArrowPointer(Clone)"));
			Assert.False(Shown("TutorialBarricade(Clone)"));

			Commands.Click(800, 600);
			Commands.Wait(8);
			Assert.Equal(-1, GUIControl.currentState);
			Assert.True(Shown("TutorialBarricade(Clone)"));
			Assert.Equal(80, MoneyControl.getMoney());
			Commands.Wait(2.5f);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("ArrowPointer(Clone)"));
			Assert.Null(GameObject.Find("Tutorial_2").GetComponent<Tutorial_2>());
			NoErrors();

			Host.Reset();
			Scenes.RegisterAll();
			PlayLevel("Kingdom1", 2, 3);
			Commands.Wait(2);
			Assert.Equal(1, GUIControl.currentState);
			Assert.False(Shown("TutorialText"));
			Assert.False(Shown("TutorialHorizontalBanner(Clone)"));
			NoErrors();
		}
	}
}

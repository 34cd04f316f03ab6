/*
 * Drives LevelSelect from a prepared save state. Enter sets slot 1, the highest and last level and
 * clears JustStarted, then loads the scene and waits two seconds. The tests then drag the kingdom
 * strip, open the level list, tap a row and drag the dagger. They read which level text is centred
 * and what GUIControl is told to load through LoadingScreen.
 */
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	// Level select: the centred level row is at (512, 192), the rows below step by 69 pixels,
	// the dagger starts at (256, 192), the kingdoms are dragged at y 460.
	public class LevelSelectTests : GameTest
	{
		/// <summary>
		/// The highest level decides which rows can be picked. With last level 15, the second
		/// kingdom is shown centred on its first level, 11, not on 15.
		/// </summary>
		static void Enter(int highest, int last)
		{
			GUIControl.CurrentSlot = 1;
			GUIControl.highestLevelLoaded = highest;
			GUIControl.lastLevelPlayed = last;
			GUIControl.JustStarted = false;
			Host.LoadScene("LevelSelect");
			Commands.Wait(2);
		}

		/// <summary>
		/// Of the active level texts, returns the one whose world y is nearest -5, which is the
		/// centred row that the dagger loads. First() throws if no level text is active.
		/// </summary>
		static string CentredLevel()
		{
			return Host.SceneObjects().Where(go => go.name.StartsWith("Level Text") && go.activeInHierarchy)
				.OrderBy(go => Mathf.Abs(go.transform.position.y + 5)).First().GetComponent<TextMesh>().text;
		}

		[Fact]
		public void KingdomThenLevelThenDaggerLoadsTheLevel()
		{
			Enter(15, 15);
			Assert.Equal("Desert Kingdom", GameObject.Find("Kingdom Name").GetComponent<TextMesh>().text);
			Assert.Equal("11 Desert Gate", CentredLevel());
			Commands.Drag(400, 460, 650, 460);	// back to the first kingdom
			Commands.Wait(2);
			Assert.Equal("Meadow Kingdom", GameObject.Find("Kingdom Name").GetComponent<TextMesh>().text);
			Assert.Equal("01 Meadow Gate", CentredLevel());
			Commands.Click(512, 192);	// open the list
			Commands.Wait(1);
			Commands.Click(512, 123);	// the next level
			Commands.Wait(1);
			Assert.Equal("02 Meadow Road", CentredLevel());
			Commands.Drag(256, 192, 700, 192);
			Commands.Wait(2);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal("Kingdom1", GUIControl.sceneToLoad);
			Assert.Equal(2, GUIControl.levelToLoad);
			NoErrors();
		}

		[Fact]
		public void LevelsAboveTheHighestAreHiddenAndCannotBePicked()
		{
			Enter(3, 3);
			Commands.Click(512, 192);
			Commands.Wait(1);
			Assert.Equal("03 Meadow Bridge", CentredLevel());
			Assert.Contains(Host.SceneObjects(), go => go.activeInHierarchy && go.GetComponent<TextMesh>() != null && go.GetComponent<TextMesh>().text == "???");
			Commands.Click(512, 123);	// level 4 is not reached: stays on 3
			Commands.Wait(1);
			Assert.Equal("03 Meadow Bridge", CentredLevel());
			Commands.Drag(256, 192, 700, 192);
			Commands.Wait(2);
			Assert.Equal(3, GUIControl.levelToLoad);
			NoErrors();
		}

		[Fact]
		public void MenuAndStoreButtons()
		{
			Enter(5, 5);
			Commands.Click(102, 77);
			Assert.Equal("MainMenu", Host.LoadedScenes.Last());
			Commands.Step(2);
			Assert.NotNull(GameObject.Find("Slot Text"));	// the menu is in place at once
			Host.LoadScene("LevelSelect");
			Commands.Wait(1);
			Commands.Click(922, 115);
			Assert.Equal("Store", Host.LoadedScenes.Last());
			NoErrors();
		}
	}
}

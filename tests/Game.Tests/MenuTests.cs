/*
 * Plays the main menu's slots, the loading screen and the storyboards with save data set up
 * beforehand through SaveControl. OpenMenu waits out the splash and slides the start button. The
 * tests then drag a slot selector, use the keyboard or delete buttons, and check SaveControl's
 * stored values, GUIControl's statics and the last entry in LoadedScenes.
 */
using System;
using System.IO;
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	// The main menu, the loading screen and the storyboards, played through the player's builders.
	public class MenuTests : GameTest
	{
		// Slot selectors sit at x 320, slots 1..3 at y 346, 223, 100; the keyboard's Accept at (435, 307), Cancel at (589, 307).
		static void OpenMenu()
		{
			// Four seconds let the splash end so the start button exists. The drag along y 154
			// slides it, and seven more seconds let the slot list settle before any slot is
			// touched.
			Host.LoadScene("MainMenu");
			Commands.Wait(4);
			Commands.Drag(205, 154, 900, 154);
			Commands.Wait(7);
		}

		/// <summary>
		/// Active slot labels sorted top to bottom by world y, so index 0 is slot 1.
		/// </summary>
		static string[] SlotTexts()
		{
			return Host.SceneObjects().Where(go => go.name.StartsWith("Slot Text") && go.activeInHierarchy)
				.OrderByDescending(go => go.transform.position.y).Select(go => go.GetComponent<TextMesh>().text).ToArray();
		}

		[Fact]
		public void SplashEndsWithTheStartButton()
		{
			Host.LoadScene("MainMenu");
			Commands.Step(1);
			// One step after loading, the lnge key already exists in PlayerPrefs, while the splash
			// still hides the start button.
			Assert.True(PlayerPrefs.HasKey("lnge"));
			Assert.NotNull(GameObject.Find("Splash First Screen"));
			Assert.Null(GameObject.Find("Start Button"));
			Commands.Wait(4);
			Assert.Null(GameObject.Find("SplashImageControl"));
			Assert.NotNull(GameObject.Find("Start Button"));
			NoErrors();
		}

		[Fact]
		public void SlidingTheButtonOpensTheMenuWithTheSlots()
		{
			SaveControl.CreateKeysIfUnexistent();
			SaveControl.SetName("2", "Bob");
			SaveControl.SetMaxLevelReached("2", 6);
			OpenMenu();
			Assert.Null(GameObject.Find("IntroButtonControl"));
			Assert.Equal(new[] { "[NEW GAME]", "Bob", "[NEW GAME]" }, SlotTexts());
			Assert.Single(Host.SceneObjects(), go => go.name.StartsWith("Delete Button") && go.activeInHierarchy);
			NoErrors();
		}

		[Fact]
		public void NamingANewSlotLoadsTheFirstStoryboard()
		{
			OpenMenu();
			Commands.Drag(320, 346, 950, 346);
			Commands.Wait(2);
			Assert.NotNull(GameObject.Find("Accept Button"));
			Commands.Click(435, 307);	// Accept with no name: the keyboard closes as on Cancel
			Commands.Wait(2);
			Assert.Null(GameObject.Find("Accept Button"));
			Commands.Drag(320, 346, 950, 346);
			Commands.Wait(2);
			// Typed text survives Cancel: Ann plus the later abelle makes Annabelle, nine letters,
			// and the saved name is its first eight, Annabell.
			Commands.Type("Ann");
			Commands.Click(589, 307);	// Cancel
			Commands.Wait(2);
			Assert.Equal("", SaveControl.GetName("1"));
			Assert.Equal("MainMenu", Host.LoadedScenes.Last());
			Commands.Drag(320, 346, 950, 346);
			Commands.Wait(2);
			Commands.Type("abelle");
			Commands.Click(435, 307);
			Commands.Step(2);
			Assert.Equal("Annabell", SaveControl.GetName("1"));
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal(1, GUIControl.CurrentSlot);
			Assert.Equal("StoryBoard", GUIControl.sceneToLoad);
			Commands.Wait(2.5f);
			Assert.Equal("StoryBoard", Host.LoadedScenes.Last());
			NoErrors();
		}

		[Fact]
		public void AnOldSlotLoadsItsDataAndGoesToLevelSelect()
		{
			SaveControl.CreateKeysIfUnexistent();
			SaveControl.SetName("2", "Bob");
			SaveControl.SetMaxLevelReached("2", 6);
			SaveControl.SetKingsFavor("2", 120);
			OpenMenu();
			// Dragging a named slot's selector copies its saved values into GUIControl by the time
			// LoadingScreen is up, and LevelSelect follows within two seconds.
			Commands.Drag(320, 223, 950, 223);
			Commands.Wait(1);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal(2, GUIControl.CurrentSlot);
			Assert.Equal(6, GUIControl.highestLevelLoaded);
			Assert.Equal(120, GUIControl.CurrentKingsFavor);
			Assert.Equal("Bob", GUIControl.currentName);
			Commands.Wait(2);
			Assert.Equal("LevelSelect", Host.LoadedScenes.Last());
			NoErrors();
		}

		[Fact]
		public void DeletingASlotAsksFirst()
		{
			SaveControl.CreateKeysIfUnexistent();
			SaveControl.SetName("1", "Ana");
			SaveControl.SetMaxLevelReached("1", 3);
			OpenMenu();
			Commands.Click(685, 346);	// the delete button beside slot 1
			Assert.NotNull(GameObject.Find("Are You Sure Text"));
			Commands.Click(608, 346);	// No
			Assert.Null(GameObject.Find("Are You Sure Text"));
			Assert.Equal("Ana", SaveControl.GetName("1"));
			Commands.Click(608, 346);	// a later tap at the same place does not ask again
			Assert.Null(GameObject.Find("Are You Sure Text"));
			Commands.Click(685, 346);
			Commands.Click(416, 346);	// Yes
			Assert.Equal("", SaveControl.GetName("1"));
			Assert.Equal(0, SaveControl.GetMaxLevelReached("1"));
			Assert.Equal("[NEW GAME]", SlotTexts()[0]);
			Assert.DoesNotContain(Host.SceneObjects(), go => go.name.StartsWith("Delete Button") && go.activeInHierarchy);
			NoErrors();
		}

		// The player saves on quit, as Unity writes PlayerPrefs when the application quits.
		[Fact]
		public void ASlotDeletedBeforeQuittingIsGoneFromTheFile()
		{
			SaveControl.CreateKeysIfUnexistent();
			SaveControl.SetName("2", "Cid");
			SaveControl.SetMaxLevelReached("2", 5);
			SaveControl.SaveChanges();
			// Program.Main reads commands from standard input. It opens the menu as OpenMenu does,
			// taps slot 2's delete button, taps Yes at (416, 346), then quits, which is when the
			// player writes PlayerPrefs. SaveChanges first puts Cid in the file.
			Console.SetIn(new StringReader("wait 4\ndrag 205 154 900 154\nwait 7\nclick 685 223\nclick 416 346\nquit\n"));
			Program.Main(new string[0]);
			Host.Reset();	// what is in the file
			Assert.Equal("", SaveControl.GetName("2"));
			Assert.Equal(0, SaveControl.GetMaxLevelReached("2"));
		}

		[Fact]
		public void LinkIconsOpenTheStudiosAddresses()
		{
			OpenMenu();
			Commands.Click(61, 714);
			Commands.Click(61, 169);
			Assert.Equal(new[] { "http://www.examplestudio.example", "https://m.facebook.com/ExampleStudio" }, Host.OpenedURLs);
			NoErrors();
		}

		[Fact]
		public void LoadingScreenSavesTheSlotThenAddsTheScene()
		{
			// LoadingScreen saves these statics into slot 3's keys, the level to load becoming its
			// last level played.
			GUIControl.CurrentSlot = 3;
			GUIControl.highestLevelLoaded = 4;
			GUIControl.CurrentKingsFavor = 250;
			GUIControl.currentName = "Cy";
			GUIControl.levelToLoad = 4;
			GUIControl.sceneToLoad = "Kingdom1";
			Host.LoadScene("LoadingScreen");
			Commands.Step(1);
			NoErrors();
			Host.Reset();	// what was saved to the file
			Assert.Equal(4, SaveControl.GetMaxLevelReached("3"));
			Assert.Equal(4, SaveControl.GetLastLevelPlayed("3"));
			Assert.Equal(250, SaveControl.GetKingsFavor("3"));
			Assert.Equal("Cy", SaveControl.GetName("3"));
		}

		[Fact]
		public void LoadingWaitsLongerOnLevelsTwoAndFour()
		{
			// With highest level 4, the screen is still up after 3 seconds and gone by 8.5, so the
			// wait lies between those.
			GUIControl.highestLevelLoaded = 4;
			GUIControl.sceneToLoad = "LevelSelect";
			Host.LoadScene("LoadingScreen");
			Commands.Wait(3);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Commands.Wait(5.5f);
			Assert.Equal("LevelSelect", Host.LoadedScenes.Last());
			Assert.Null(GameObject.Find("LoadingScreen"));
			NoErrors();
		}

		[Fact]
		public void FirstStoryboardShowsItsPicturesThenLoadsTheFirstLevel()
		{
			// sceneNumber picks the storyboard. Number 1 ends at Kingdom1 level 1, and 7 is the
			// final one, which ends at EndScreen.
			GUIControl.sceneNumber = 1;
			Host.LoadScene("StoryBoard");
			Commands.Wait(1);
			Assert.NotNull(GameObject.Find("Storyboard1 Picture 1"));
			Assert.Null(GameObject.Find("Storyboard1 Picture 2"));
			Commands.Click(500, 400);
			Assert.NotNull(GameObject.Find("Storyboard1 Picture 2"));
			Commands.Wait(2.5f);
			Assert.NotNull(GameObject.Find("Storyboard1 Picture 3"));
			Commands.Click(500, 400);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			Assert.Equal("Kingdom1", GUIControl.sceneToLoad);
			Assert.Equal(1, GUIControl.levelToLoad);
			NoErrors();
		}

		[Fact]
		public void FinalStoryboardGoesOnToTheNextThenToTheEndScreen()
		{
			GUIControl.sceneNumber = 7;
			Host.LoadScene("StoryBoard");
			// A tap after 4.5 seconds, then 2.5 seconds more, swap the final storyboard for its
			// end clone. Another 2.5 seconds and a tap send EndScreen through LoadingScreen.
			Commands.Wait(4.5f);
			Commands.Click(500, 400);
			Commands.Wait(2.5f);
			Assert.NotNull(GameObject.Find("Final Storyboard End(Clone)"));
			Assert.Null(GameObject.Find("Final Storyboard(Clone)"));
			Commands.Wait(2.5f);
			Commands.Click(500, 400);
			Assert.Equal("EndScreen", GUIControl.sceneToLoad);
			Assert.Equal("LoadingScreen", Host.LoadedScenes.Last());
			NoErrors();
		}
	}
}

// The Credits: CreditsControl's timed roll, and the tap at its end that goes back to the main menu.
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class CreditsTests : GameTest
	{
		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

		[Fact]
		public void TheCreditsRollOnATimerAndATapAtTheEndGoesToTheMainMenu()
		{
			Host.LoadScene("Credits");
			Commands.Wait(4);
			Assert.Equal("Game Design", Text("TitleText"));
			Assert.Equal("Designer", Text("NameText"));
			// A tap during the roll does nothing. Only the tap after "Thanks for playing!" leaves,
			// and that goes through LoadingScreen.
			Commands.Click(512, 384);
			Assert.Null(GUIControl.sceneToLoad);
			Commands.Wait(24);
			Assert.Equal("Special Thanks", Text("TitleText"));
			Commands.Wait(16);
			Assert.Equal("Thanks for playing!", Text("TitleText"));
			Commands.Click(512, 384);
			Assert.Equal("MainMenu", GUIControl.sceneToLoad);
			Assert.Equal("LoadingScreen", Host.LoadedScenes[Host.LoadedScenes.Count - 1]);
			NoErrors();
		}
	}
}

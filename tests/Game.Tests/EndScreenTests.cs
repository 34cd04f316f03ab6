// The end of the lite game: PromoScreenControl on EndScreen.
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class EndScreenTests : GameTest
	{
		/// <summary>
		/// The first tap anywhere only opens the promotion page and sets no scene. The ReturnButton
		/// then opens nothing more, so one URL stays recorded, and sends LevelSelect through
		/// LoadingScreen with both the level to load and the highest level set to 10.
		/// </summary>
		[Fact]
		public void ATapOpensThePromotionAndTheReturnButtonGoesToLevelSelectAtLevel10()
		{
			Host.LoadScene("EndScreen");
			Commands.Step(1);
			Commands.Click(512, 384);
			Assert.Equal(new[] { "https://store.example/app/promo-game" }, Host.OpenedURLs);
			Assert.Null(GUIControl.sceneToLoad);
			Assert.NotNull(GameObject.Find("ReturnButton"));

			Vector3 button = Commands.ScreenPosition(GameObject.Find("ReturnButton").transform.position);
			Commands.Click(button.x, button.y);
			Assert.Single(Host.OpenedURLs);
			Assert.Equal("LevelSelect", GUIControl.sceneToLoad);
			Assert.Equal(10, GUIControl.levelToLoad);
			Assert.Equal(10, GUIControl.highestLevelLoaded);
			Assert.Equal("LoadingScreen", Host.LoadedScenes[Host.LoadedScenes.Count - 1]);
			NoErrors();
		}
	}
}

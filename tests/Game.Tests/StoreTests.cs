// The Store: StoreControl's categories, list and purchases through ItemDataControl, and MainStoreButtons.
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class StoreTests : GameTest
	{
		static Vector3 At(string name, float down = 0)
		{
			// down moves the point below the object in world units to reach lower rows, 8 each: 8
			// is the second row and 32 is four rows down.
			return Commands.ScreenPosition(GameObject.Find(name).transform.position - new Vector3(0, down, 0));
		}

		static void Tap(Vector3 screen) { Commands.Click(screen.x, screen.y); }

		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

		[Fact]
		public void BuyWhatTheFavourCoversPickACategoryDragTheListAndGoBack()
		{
			GUIControl.CurrentSlot = 1;
			GUIControl.highestLevelLoaded = 5;
			GUIControl.CurrentKingsFavor = 250;
			Host.LoadScene("Store");
			Commands.Wait(3);
			Assert.Equal("Arrow Orb", Text("ItemName"));
			Assert.Equal("200", Text("ItemPrice"));

			// The arrow orb's next level costs 200: confirm, and the favour pays for it.
			Tap(At("ItemPurchaseButton"));
			Assert.True(GameObject.Find("ConfirmationWindow") != null);
			Tap(At("ConfirmationYesButton"));
			// 250 - 200 = 50.
			Assert.Equal(50, GUIControl.CurrentKingsFavor);
			Assert.Equal(2, GUIControl.MaxArrowOrbLevel);
			Assert.Equal(2, SaveControl.GetArrowOrbLevel("1"));
			Assert.Null(GameObject.Find("ConfirmationWindow"));

			// The mage orb, the row below, costs 100: refused, the message shows until the next tap.
			Tap(At("ItemPurchaseButton", 8));
			Assert.Null(GameObject.Find("ConfirmationWindow"));
			Assert.NotNull(GameObject.Find("NoMoneyMessage"));
			Assert.Equal(0, GUIControl.MaxMageOrbLevel);
			// Any tap clears the message.
			Commands.Click(512, 700);
			Assert.Null(GameObject.Find("NoMoneyMessage"));

			// The spells category: the list goes down and comes back with the spells unlocked by level 5.
			Tap(At("Spells"));
			Commands.Wait(3);
			Assert.Equal("Thorns", Text("ItemName"));

			// The ice seal's row, below the hidden bloody thorns' row, still answers: its price is more than the favour.
			Tap(At("ItemPurchaseButton", 32));
			Assert.NotNull(GameObject.Find("NoMoneyMessage"));
			Commands.Click(512, 700);

			// A drag up scrolls the list, which stays while its last row is still below the first place.
			float y = GameObject.Find("ItemContainer").transform.position.y;
			Commands.Drag(512, 300, 512, 500);
			Commands.Wait(1);
			// A 200 px drag at 40 world units per 768 px moves the list about 10.4 units.
			Assert.Equal(y + 200f / 768 * 40, GameObject.Find("ItemContainer").transform.position.y, 1);

			Commands.Wait(1);
			Assert.Equal("50", Text("KingsFavorText"));
			Tap(At("ButtonForLevelSelect"));
			Assert.Equal("LevelSelect", GUIControl.sceneToLoad);
			Assert.Equal("LoadingScreen", Host.LoadedScenes[Host.LoadedScenes.Count - 1]);
			NoErrors();
		}
	}
}

// The Store scene: StoreControl's four categories of items (one item list, cloned by the script per row),
// the confirmation window and messages, and MainStoreButtons' King's favour and return button.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		// Items by category: name, ItemDataControl.StoreIndex, level that unlocks its first level.
		static readonly object[][][] storeItems = {
			new[] { new object[] { "Thorns", 0, 2 }, new object[] { "Bloody Thorns", 1, 8 }, new object[] { "Lightning", 2, 5 },
				new object[] { "Fire Seal", 3, 3 }, new object[] { "Ice Seal", 4, 3 }, new object[] { "Charm", 5, 12 } },
			new[] { new object[] { "Fire Orb", 10, 2 }, new object[] { "Ice Orb", 11, 5 }, new object[] { "Wind Orb", 12, 8 },
				new object[] { "Earth Orb", 13, 11 }, new object[] { "Shadow Orb", 14, 14 }, new object[] { "Light Orb", 15, 17 } },
			new[] { new object[] { "Tiger", 20, 6 }, new object[] { "Dragon", 21, 16 }, new object[] { "Fairy", 22, 26 } },
			new[] { new object[] { "Arrow Orb", 30, 1 }, new object[] { "Mage Orb", 31, 4 }, new object[] { "Spear Orb", 32, 11 },
				new object[] { "Axe Orb", 33, 15 }, new object[] { "Catapult Orb", 34, 21 }, new object[] { "Ballista Orb", 35, 24 } } };

		static void Store()
		{
			// Orthographic size 20 shows 2 × 20 = 40 units of height, twice MainMenu's 20.
			Build.Camera("StoreCamera", new Vector3(0, 0, -10), 20, "MainCamera");
			var manager = Build.Object("StoreManager", Vector3.zero);

			// One row of the list; StoreControl clones it for each item and parents the texts and the icon to it.
			var container = Build.Object("ItemContainer", Vector3.zero);
			// The frame spans y 8.5 to 15.5 around its centre at 12, taking in the item texts at y
			// 10, 12 and 14. At z 0.5 with no collider, it lies behind them and behind the
			// purchase button at -1, and it takes no hits.
			Build.Sprite("ItemFrame", new Vector3(0, 12, 0.5f), new Vector3(28, 7, 1), container.transform, false);

			Build.Script<StoreControl>(manager, s =>
			{
				var holder = Build.Object("PuppetHolder", new Vector3(-9, -10, -3.5f));
				// Placed at the holder's position and parented to it, so it sits at the holder's
				// origin.
				s.PuppetObject = Build.Sprite("Puppet", holder.transform.position, Vector3.one, holder.transform, false);
				s.PuppetObject.AddComponent<Animation>();
				s.IPhoneBackside = Build.Sprite("IPhoneBackside", Vector3.zero, new Vector3(36, 24, 1), null, false);
				s.IPhoneFrontside = Build.Sprite("IPhoneFrontside", Vector3.zero, new Vector3(36, 24, 1), null, false);
				s.IPadBackside = Build.Sprite("IPadBackside", Vector3.zero, new Vector3(54, 40, 1), null, false);
				s.IPadFrontside = Build.Sprite("IPadFrontside", Vector3.zero, new Vector3(54, 40, 1), null, false);

				// Letters for the iPhone group icons' names, in storeItems' order; they match the
				// iPad icons assigned below as Spells, Elementals, Summons and WeaponOrbs.
				string[] groups = { "A", "B", "C", "D" };
				var iphone = new GameObject[4];
				var contents = new GameObject[4][];
				for (int g = 0; g < 4; g++)
				{
					iphone[g] = Build.Sprite("ObjectGroup" + groups[g] + "Iphone", Vector3.zero, new Vector3(3, 3, 1));
					// One icon per storeItems entry: 6, 6, 3 and 6 items in groups A to D.
					contents[g] = new GameObject[storeItems[g].Length];
					for (int i = 0; i < contents[g].Length; i++)
					{
						// item holds the name as a string, then StoreIndex and the base unlock
						// level as boxed ints that the casts unbox. Because it is declared inside
						// the loop, each fill captures its own item.
						object[] item = storeItems[g][i];
						contents[g][i] = Build.Sprite((string)item[0] + "Icon", Vector3.zero, new Vector3(4, 4, 1), null, false);
						Build.Script<ItemDataControl>(contents[g][i], d =>
						{
							d.ItemName = (string)item[0];
							d.StoreIndex = (int)item[1];
							for (int level = 0; level < 5; level++)
							{
								// Unlock levels climb by 3 from the base and prices by 100, so
								// Thorns (base 2) gets levels 2, 5, 8, 11, 14 at prices 100 to
								// 500. Indexing 0 to 4 needs each of these arrays to hold at least
								// five entries.
								d.LevelToUnlock[level] = (int)item[2] + 3 * level;
								d.LevelPrice[level] = 100 * (level + 1);
								d.LevelDescription[level] = "Makes the " + item[0] + " stronger";
								// This gives "Level 0 > 1" through "Level 4 > 5".
								d.LevelIncreaseData[level] = "Level " + level + " > " + (level + 1);
							}
							d.MaxIncreaseData = "Level 5";
						});
					}
				}
				s.ObjectGroupAIphone = iphone[0];
				s.ObjectGroupBIphone = iphone[1];
				s.ObjectGroupCIphone = iphone[2];
				s.ObjectGroupDIphone = iphone[3];
				// The iPad category icons are named by category and are larger (8 x 8 against 3 x
				// 3); all eight group icons keep their colliders.
				s.ObjectGroupAIpad = Build.Sprite("Spells", Vector3.zero, new Vector3(8, 8, 1));
				s.ObjectGroupBIpad = Build.Sprite("Elementals", Vector3.zero, new Vector3(8, 8, 1));
				s.ObjectGroupCIpad = Build.Sprite("Summons", Vector3.zero, new Vector3(8, 8, 1));
				s.ObjectGroupDIpad = Build.Sprite("WeaponOrbs", Vector3.zero, new Vector3(8, 8, 1));
				s.ContentsOfGroupA = contents[0];
				s.ContentsOfGroupB = contents[1];
				s.ContentsOfGroupC = contents[2];
				s.ContentsOfGroupD = contents[3];
				s.GroupASound = new AudioClip();
				s.GroupBSound = new AudioClip();
				s.GroupCSound = new AudioClip();
				s.GroupDSound = new AudioClip();
				s.StoreButtonPressedAudio = new AudioClip();
				s.Separation = 8;

				s.ItemContainer = container;
				s.ItemName = Build.Text("ItemName", new Vector3(-6, 14, -0.2f), "");
				s.ItemDescription = Build.Text("ItemDescription", new Vector3(-6, 12, -0.2f), "");
				s.ItemLevelData = Build.Text("ItemLevelData", new Vector3(-6, 10, -0.2f), "");
				s.ItemPrice = Build.Text("ItemPrice", new Vector3(9, 14, -0.2f), "");
				s.ItemPurchaseButton = Build.Sprite("ItemPurchaseButton", new Vector3(9, 11, -1), new Vector3(6, 3, 1));
				s.ItemPurchaseButtonOff = Build.Sprite("ItemPurchaseButtonOff", new Vector3(9, 11, -1), new Vector3(6, 3, 1), null, false);
				// Left of the texts at x -6, at the frame's centre height of y 12.
				s.IconLocator = Build.Object("IconLocator", new Vector3(-11, 12, 0));

				// The confirmation parts climb toward the camera: the window at z -5, the text at
				// -5.5, the buttons at -6 and the messages at -7, so each lies in front of the one
				// before.
				s.ConfirmationWindow = Build.Sprite("ConfirmationWindow", new Vector3(0, 0, -5), new Vector3(24, 14, 1), null, false);
				s.ConfirmationText = Build.Text("ConfirmationText", new Vector3(0, 3, -5.5f), "Buy this item?");
				s.ConfirmationYesButton = Build.Sprite("ConfirmationYesButton", new Vector3(-5, -3, -6), new Vector3(6, 3, 1));
				s.ConfirmationYesButtonOff = Build.Sprite("ConfirmationYesButtonOff", new Vector3(-5, -3, -6), new Vector3(6, 3, 1), null, false);
				// Only the pressed Off art is hidden; the Yes and No buttons stay active with
				// their colliders.
				s.ConfirmationYesButtonOff.SetActive(false);
				s.ConfirmationNoButton = Build.Sprite("ConfirmationNoButton", new Vector3(5, -3, -6), new Vector3(6, 3, 1));
				s.ConfirmationNoButtonOff = Build.Sprite("ConfirmationNoButtonOff", new Vector3(5, -3, -6), new Vector3(6, 3, 1), null, false);
				s.ConfirmationNoButtonOff.SetActive(false);
				s.NoMoneyMessage = Build.Text("NoMoneyMessage", new Vector3(0, 0, -7), "Not enough King's favour");
				s.NotAvailableMessage = Build.Text("NotAvailableMessage", new Vector3(0, 0, -7), "Not available yet");
				s.PurchaseEffects = Build.Sprite("PurchaseEffects", Vector3.zero, new Vector3(28, 7, 1), null, false);
				// Made into a prefab, so it is kept aside and used only through its Instantiate
				// clones.
				s.CategoryEffects = Build.Prefab(Build.Sprite("CategoryShine", Vector3.zero, new Vector3(10, 10, 1), null, false));
			});

			// A second script on the same manager object as StoreControl, given its own buttons
			// and King's favour display.
			Build.Script<MainStoreButtons>(manager, b =>
			{
				b.ButtonForLevelSelect = Build.Sprite("ButtonForLevelSelect", Vector3.zero, new Vector3(6, 3, 1));
				b.ButtonForLevelSelectDown = Build.Sprite("ButtonForLevelSelectDown", Vector3.zero, new Vector3(6, 3, 1), null, false);
				b.KingsFavorContainer = Build.Sprite("KingsFavorContainer", Vector3.zero, new Vector3(12, 3, 1), null, false);
				b.KingsFavorText = Build.Text("KingsFavorText", Vector3.zero, "");
			});
		}
	}
}

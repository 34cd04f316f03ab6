// The kingdom scene before a level: the loadout (weapon orbs, elementals, defenses), the unlock banners and the
// level's start, played through the player's builder, frames and input.
using System.Linq;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class KingdomTests : GameTest
	{
		// A level of Kingdom1, reached as LoadingScreen would add it, with the given weapon orbs owned; unless the
		// highest level reached is given, levels 2-4 are played again (their tutorials hold a first play).
		static void LoadLevel(int level, int orbs, int highest = 0)
		{
			// With one orb no Max level is set, so only the start-up orb is owned.
			if (orbs > 1) GUIControl.MaxMageOrbLevel = 1;
			if (orbs > 2) GUIControl.MaxSpearOrbLevel = 1;
			if (orbs > 3) GUIControl.MaxAxeOrbLevel = 1;
			// The default highest level is at least 5. For example, level 3 gives 5, so its
			// tutorial is skipped; level 7 gives 7, a first reach.
			LoadKingdomLevel(level, highest > 0 ? highest : Mathf.Max(level, 5));
			Commands.Wait(0.5f);
		}

		static string[] Active(string prefix)
		{
			// Names are sorted so that checks do not depend on scene order. An empty prefix takes
			// every active object.
			return Host.SceneObjects().Where(go => go.activeInHierarchy && go.name.StartsWith(prefix)).Select(go => go.name).OrderBy(n => n).ToArray();
		}

		// The loadout opens with four orbs; drag the mage orb to the south slot, tap the spear in, tap the arrow out,
		// drag the axe to the north slot; Start puts those orbs round the castle.
		[Fact]
		public void WeaponOrbsArePickedAndSetRoundTheCastle()
		{
			LoadLevel(2, 4);
			Assert.Equal(0, GUIControl.currentState);
			Assert.Equal(new[] { "ArrowOrb(Clone)", "AxeOrb(Clone)", "MageOrb(Clone)", "SpearOrb(Clone)" }, Active("").Where(n => n.Contains("Orb(")).ToArray());

			Commands.Drag(435, 128, 512, 269);
			// One entry per slot, and -1 means empty. The first entry is the north slot, as the
			// axe's orientation shows later.
			Assert.Equal(new[] { 0, 1, -1 }, GUIControl.LastUsedOrbs);
			Commands.Click(474, 128);
			Assert.Equal(new[] { 0, 1, 2 }, GUIControl.LastUsedOrbs);
			Commands.Click(512, 499);
			Assert.Equal(new[] { -1, 1, 2 }, GUIControl.LastUsedOrbs);
			Commands.Drag(550, 128, 512, 499);
			Assert.Equal(new[] { 3, 1, 2 }, GUIControl.LastUsedOrbs);

			Commands.Click(970, 714);
			Commands.Wait(0.5f);
			Assert.Equal(1, GUIControl.currentState);
			Assert.Equal(new[] { "AxeOrb(Clone)", "MageOrb(Clone)", "SpearOrb(Clone)" }, Active("").Where(n => n.Contains("Orb(")).ToArray());
			Assert.Equal("N", Host.SceneObjects().First(go => go.name == "AxeOrb(Clone)").GetComponent<weaponOrb>().weaponAttack.orientation);
			NoErrors();
		}

		// With four elementals the chest opens on them; tap ice into the tray, drag earth to its third slot,
		// drag fire back out; Return, then Start gives the elemental tray those three.
		[Fact]
		public void ElementalsArePickedInTheChest()
		{
			GUIControl.MaxFireLevel = 1;
			GUIControl.MaxIceLevel = 1;
			GUIControl.MaxWindLevel = 1;
			GUIControl.MaxEarthLevel = 1;
			LoadLevel(3, 1);
			Assert.Equal(new[] { 0, -1, -1 }, GUIControl.LastUsedElementals);
			Commands.Click(38, 38);
			Commands.Wait(0.5f);

			Commands.Click(475, 512);
			Assert.Equal(new[] { 0, 1, -1 }, GUIControl.LastUsedElementals);
			Vector2 first = ShownAt("ElementalSlotPointer(Clone)"), third = ShownAt("ElementalSlotPointer(Clone)", 2);
			Commands.Drag(512, 410, third.x, third.y);
			Assert.Equal(new[] { 0, 1, 3 }, GUIControl.LastUsedElementals);
			Commands.Drag(first.x, first.y, 400, 450);
			// Taking out the first elemental closes the gap: {0, 1, 3} becomes {1, 3, -1}.
			Assert.Equal(new[] { 1, 3, -1 }, GUIControl.LastUsedElementals);

			Commands.Click(38, 38);
			Commands.Wait(1.5f);
			Commands.Click(970, 714);
			Commands.Wait(0.5f);
			Assert.Equal(1, GUIControl.currentState);
			var tray = GameObject.Find("GUI CAMERA").GetComponent<ElementalTraysGUI>();
			// Buttons are numbered from 1. Button 3 is null because the third slot is empty.
			Assert.Equal("IceOrbIcon(Clone)", tray.GetTheButton(1).name);
			Assert.Equal("EarthOrbIcon(Clone)", tray.GetTheButton(2).name);
			Assert.Null(tray.GetTheButton(3));
			NoErrors();
		}

		// With four defenses the chest opens on them; tap the thorns into the tray, drag the ice spell to its
		// third slot; Return, then Start gives the defense tray those three. On level 6, before the tiger is found,
		// the tiger takes the last place by itself, and only one place when the thorns are tapped out of the tray.
		[Fact]
		public void DefensesArePickedInTheChest()
		{
			GUIControl.MaxBarricadeLevel = 1;
			GUIControl.MaxThornLevel = 1;
			GUIControl.MaxFireSpell = 1;
			GUIControl.MaxIceSpell = 1;
			LoadLevel(3, 1);
			Commands.Click(986, 38);
			Commands.Wait(0.5f);
			Commands.Click(438, 486);
			// A tap fills the first empty slot.
			Assert.Equal(new[] { 0, 6, -1 }, GUIControl.LastUsedDefenses);
			Vector2 third = ShownAt("DefenseSlotPointer(Clone)", 2);
			Commands.Drag(549, 486, third.x, third.y);
			Assert.Equal(new[] { 0, 6, 9 }, GUIControl.LastUsedDefenses);
			Commands.Click(986, 38);
			Commands.Wait(1.5f);
			Commands.Click(970, 714);
			Commands.Wait(0.5f);
			var tray = GameObject.Find("GUI CAMERA").GetComponent<DefenseTraysGUI>();
			Assert.Equal(new[] { "BarricadeIcon(Clone)", "ThornsOfNatureIcon(Clone)", "IceSpellIcon(Clone)" },
				new[] { tray.GetTheButton(1).name, tray.GetTheButton(2).name, tray.GetTheButton(3).name });
			NoErrors();

			// Host.Reset alone does not reset the statics. So each case here sets LastUsedDefenses
			// and MaxThornLevel itself.
			Host.Reset();
			Scenes.RegisterAll();
			GUIControl.LastUsedDefenses = new[] { 0, -1, -1 };
			GUIControl.MaxThornLevel = 0;
			LoadLevel(6, 1);
			// With thorns not owned, level 6 fills the empty slots by itself, and the tiger takes
			// the last.
			Assert.Equal(new[] { 0, 8, 12 }, GUIControl.LastUsedDefenses);
			Assert.Equal("TigerSummonIcon(Clone)", GameObject.Find("GUI CAMERA").GetComponent<DefenseTraysGUI>().GetTheButton(3).name);
			NoErrors();

			Host.Reset();
			Scenes.RegisterAll();
			GUIControl.LastUsedDefenses = new[] { 0, 6, -1 };
			GUIControl.MaxThornLevel = 1;
			LoadLevel(6, 1);
			Commands.Click(986, 38);
			Commands.Wait(0.5f);
			Assert.Equal(new[] { 0, 6, 12 }, GUIControl.LastUsedDefenses);
			Vector2 second = ShownAt("DefenseSlotPointer(Clone)", 1);
			Commands.Click(second.x, second.y);
			// Tapping the thorns out closes the gap, so the tiger moves up. It holds only one
			// place, and the last slot is left empty.
			Assert.Equal(new[] { 0, 12, -1 }, GUIControl.LastUsedDefenses);
			NoErrors();
		}

		// On level 7, reached for the first time, the ice banner comes in and holds the level; a tap sends it
		// away, finds the ice elemental, and the level (three items or fewer) starts by itself.
		[Fact]
		public void UnlockBannerFindsItsItem()
		{
			LoadLevel(7, 1);
			Commands.Wait(0.5f);
			Assert.Equal(new[] { "BannerText(Clone)" }, Active("BannerText"));
			Assert.Equal("New elemental: Ice!", GameObject.Find("BannerText(Clone)").GetComponent<TextMesh>().text);
			Assert.Equal(0, GUIControl.currentState);
			Assert.False(GUIControl.IceFound);

			Commands.Click(512, 384);
			Commands.Wait(1);
			Assert.True(GUIControl.IceFound);
			Assert.Empty(Active("Banner"));
			Assert.Equal(1, GUIControl.currentState);
			NoErrors();
		}

		// Start turns on the current level only, sets the trays (the elemental tray stays hidden before level 3)
		// and the start money; the level runs.
		[Fact]
		public void StartSetsUpTheLevel()
		{
			// Money starts at 0, so 100 after Start proves Start set it.
			MoneyControl.setMoney(0);
			LoadLevel(2, 4, 2);
			// Before Start, no child of _GameControl is active.
			Assert.DoesNotContain(GameObject.Find("_GameControl").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
			Commands.Click(970, 714);
			Commands.Wait(0.5f);
			var levels = GameObject.Find("_GameControl").transform.Cast<Transform>().Where(t => t.name.StartsWith("Level"));
			Assert.Equal(new[] { "Level02" }, levels.Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray());
			// Kingdom1 holds ten Level children, and Start turns on only the current one.
			Assert.Equal(10, levels.Count());
			Assert.Equal(100, MoneyControl.getMoney());
			Assert.Equal(-1, GUIControl.currentState);	// level 2's first play: its tutorial holds the level
			Assert.False(GameObject.Find("GUI CAMERA").transform.Cast<Transform>().First(t => t.name == "Elemental_Tray").gameObject.activeSelf);
			Assert.NotNull(GameObject.Find("Def_Tray"));
			NoErrors();
		}
	}
}

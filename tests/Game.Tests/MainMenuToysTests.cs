// The main menu's extra objects: the credits button, the cheat button and the ragdoll.
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	/// <summary>
	/// The ragdoll is read through the ConstantForce on its parts, which holds gravity's -30 on y
	/// plus the sideways push from tilt or drag.
	/// </summary>
	public class MainMenuToysTests : GameTest
	{
		/// <summary>
		/// GameObject.Find returns null for a missing or inactive object, so this throws rather
		/// than giving a position.
		/// </summary>
		static Vector3 At(string name) { return Commands.ScreenPosition(GameObject.Find(name).transform.position); }

		static Vector3 Force(string name) { return GameObject.Find(name).GetComponent<ConstantForce>().force; }

		[Fact]
		public void TheCreditsButtonGoesToTheCredits()
		{
			Host.LoadScene("MainMenu");
			Commands.Step(1);
			Vector3 button = At("Credits Button");
			Commands.Click(button.x, button.y);
			Assert.Equal("Credits", GUIControl.sceneToLoad);
			Assert.Equal("LoadingScreen", Host.LoadedScenes[Host.LoadedScenes.Count - 1]);
			NoErrors();
		}

		[Fact]
		public void TheCheatButtonFillsSlot1()
		{
			Host.LoadScene("MainMenu");
			Commands.Step(1);
			Vector3 button = At("Cheat Button");
			Commands.Click(button.x, button.y);
			Assert.Equal("Cheat Slot", SaveControl.GetName("1"));
			Assert.Equal(999999, SaveControl.GetKingsFavor("1"));
			Assert.Equal(50, SaveControl.GetMaxLevelReached("1"));
			Assert.Equal(1, SaveControl.GetCatapultOrbLevel("1"));
			Assert.Equal(3, SaveControl.GetBarricadeLevel("1"));
			Assert.Equal("", SaveControl.GetName("2"));
			NoErrors();
		}

		[Fact]
		public void TheGyroPushesTheRagdollAndADragPullsIt()
		{
			Host.LoadScene("MainMenu");
			Commands.Step(1);
			Assert.Equal(new Vector3(0, -30, 0), Force("Ragdoll Left Arm Tip"));
			// A z tilt of -30 puts -30 on the force's x for the parts checked, and +30 puts +30,
			// while y keeps gravity's -30.
			Commands.Tilt(0, 0, -30);
			Assert.Equal(new Vector3(-30, -30, 0), Force("Ragdoll Left Arm Tip"));
			Assert.Equal(new Vector3(-30, -30, 0), Force("Ragdoll Right Leg Tip"));
			Commands.Tilt(0, 0, 30);
			Assert.Equal(new Vector3(30, -30, 0), Force("Ragdoll Stem Base"));

			// Held, the head follows the pointer's move in that frame, whatever the tilt.
			Vector3 head = At("Ragdoll Head");
			Host.SetMouse(head.x, head.y);
			Host.SetButton(0, true);
			Commands.Step(1);
			Host.SetMouse(head.x + 60, head.y - 30);
			Commands.Step(1);
			// Between the two steps the pointer moved 60 right and 30 down. The force is five
			// times that move, (60*5, -30*5) = (300, -150), and it stands in place of the tilt
			// force while the button is held.
			Assert.Equal(new Vector3(300, -150, 0), Force("Ragdoll Left Leg Tip"));
			Host.SetButton(0, false);
			Commands.Step(1);
			// Once released, the part goes back to the force of the last tilt.
			Assert.Equal(new Vector3(30, -30, 0), Force("Ragdoll Left Leg Tip"));
			NoErrors();
		}
	}
}

// The main menu's extra objects, built at the end of MainMenu: the credits button (JumpToCreditsButton), the
// cheat button that fills slot 1 (CheatAddAllButton) and the ragdoll moved by the gyro and by drags
// (RagdollControl). Placed for MainMenu's camera (26.7 x 20 units), clear of the menu's own objects.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		static partial void AddMainMenuToys()
		{
			var credits = Build.Object("JumpToCreditsButton", Vector3.zero);
			Build.Script<JumpToCreditsButton>(credits, j =>
			{
				j.JumpButtonUpObject = Build.Sprite("Credits Button", new Vector3(9.8f, -8.5f, -1), new Vector3(4, 1.5f, 1), credits.transform);
				j.JumpButtonDownObject = Build.Sprite("Credits Button Down", new Vector3(9.8f, -8.5f, -1), new Vector3(4, 1.5f, 1), credits.transform, false);
			});

			Build.Script<CheatAddAllButton>(Build.Object("CheatAddAllButton", Vector3.zero), c =>
				c.SpecialButtonObject = Build.Sprite("Cheat Button", new Vector3(12, 8.5f, -1), new Vector3(1.5f, 1.5f, 1)));

			// The ragdoll: a head to drag, and the stem, arms and legs, each pushed by its ConstantForce.
			var head = Build.Sprite("Ragdoll Head", new Vector3(-9.5f, 4, -1), new Vector3(1.5f, 1.5f, 1));
			head.AddComponent<ConstantForce>();
			Build.Script<RagdollControl>(head, r =>
			{
				r.StemBase = RagdollPart("Ragdoll Stem Base", -9.5f, 2.8f);
				r.StemTip = RagdollPart("Ragdoll Stem Tip", -9.5f, 1.6f);
				r.LeftArmBase = RagdollPart("Ragdoll Left Arm Base", -10.5f, 2.8f);
				r.LeftArmTip = RagdollPart("Ragdoll Left Arm Tip", -11.3f, 2.4f);
				r.RightArmBase = RagdollPart("Ragdoll Right Arm Base", -8.5f, 2.8f);
				r.RightArmTip = RagdollPart("Ragdoll Right Arm Tip", -7.7f, 2.4f);
				r.LeftLegBase = RagdollPart("Ragdoll Left Leg Base", -10, 0.6f);
				r.LeftLegTip = RagdollPart("Ragdoll Left Leg Tip", -10.2f, -0.4f);
				r.RightLegBase = RagdollPart("Ragdoll Right Leg Base", -9, 0.6f);
				r.RightLegTip = RagdollPart("Ragdoll Right Leg Tip", -8.8f, -0.4f);
			});
		}

		static GameObject RagdollPart(string name, float x, float y)
		{
			var part = Build.Sprite(name, new Vector3(x, y, -1), new Vector3(0.5f, 1, 1), null, false);
			part.AddComponent<ConstantForce>();
			return part;
		}
	}
}

// The Credits scene: CreditsControl rolls the titles and names over a rotating cube, then a tap goes back to
// the main menu.
using UnityEngine;

namespace GamePlayer
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the Credits scene: an orthographic main camera, a large animated cube with no
		/// collider behind the texts, and a CreditsControl object filled with its two empty texts,
		/// the category titles, the names with one picture prefab each, and the closing lines.
		/// </summary>
		static void Credits()
		{
			Build.Camera("CreditsCamera", new Vector3(0, 0, -10), 6, "MainCamera");
			var cube = Build.Sprite("CreditsCube", new Vector3(0, 0, 5), new Vector3(16, 12, 1), null, false);
			cube.AddComponent<Animation>();

			Build.Script<CreditsControl>(Build.Object("CreditsControl", Vector3.zero), c =>
			{
				c.AnimatedCube = cube;
				c.TitleText = Build.Text("TitleText", new Vector3(0, 5, 3), "");
				c.NameText = Build.Text("NameText", new Vector3(0, 0, -3), "");
				c.Categories = new[] { "Game Design", "Programming", "Art\nand Animation" };
				c.PeopleNameList = new[] { "Designer", "Programmer", "Artist", "Animator" };
				// The picture array is sized from the name list, so picture i always pairs with
				// name i.
				c.PeopleImageList = new GameObject[c.PeopleNameList.Length];
				for (int i = 0; i < c.PeopleNameList.Length; i++)
					c.PeopleImageList[i] = Build.Prefab(Build.Sprite(c.PeopleNameList[i] + "Picture", Vector3.zero, new Vector3(3, 3, 1), null, false));
				// One vector per entry of Categories, three each.
				c.CategoryPeople = new[] { new Vector3(0, -1, -1), new Vector3(1, -1, -1), new Vector3(2, 3, -1) };
				c.BetaTestName = "Beta Testers";
				c.BetaTestersPeople1 = "Everyone who\nplayed the beta";
				c.BetaTestersPeople2 = "";
				c.SpecialThanksName = "Special Thanks";
				c.SpecialThanksPeople1 = "Our players";
				c.SpecialThanksPeople2 = "";
				c.LastText = "Thanks for playing!";
			});
		}
	}
}

// LoadingScreen: loadingScreen saves the slot and, after its wait, adds GUIControl.sceneToLoad and removes
// itself with everything under it; LoadingScreenImageControl picks a tip or a first-levels image,
// ResolutionLoadingImages a background for the level reached, LoadingEggControl rocks the egg.
using UnityEngine;

namespace GamePlayer
{
	static partial class Scenes
	{
		static void LoadingScreen()
		{
			// The camera, texts, egg and images all hang under this root, so when loadingScreen
			// removes it they go too.
			var root = Build.Object("LoadingScreen", Vector3.zero);
			Build.Script<loadingScreen>(root);
			var cam = Build.Camera("Loading Camera", new Vector3(0, 0, -10), 10);
			cam.transform.parent = root.transform;
			Build.Sprite("Loading Background", new Vector3(0, 0, 5), MenuScreenSize, root.transform, false);
			Build.Text("Loading Text", new Vector3(0, -8, -1), "Loading...", root.transform);
			var egg = Build.Sprite("Loading Egg", new Vector3(10, -7, -1), new Vector3(2, 2.5f, 1), root.transform, false);
			Build.Script<LoadingEggControl>(egg);

			var images = Build.Object("Loading Images", Vector3.zero, root.transform);
			Build.Script<LoadingScreenImageControl>(images, c => {
				c.TheCamera = cam.gameObject;
				c.FirstLevelLoadingScreen = Build.Prefab(Build.Sprite("Loading Screen Level 2", Vector3.zero, MenuScreenSize, null, false));
				c.ThirdLevelLoadingScreen = Build.Prefab(Build.Sprite("Loading Screen Level 4", Vector3.zero, MenuScreenSize, null, false));
				c.AppstoreLoadingImage = Build.Sprite("Appstore Loading Image", new Vector3(0, -4, -1), new Vector3(4, 4, 1), images.transform, false);
				c.AppstoreLoadingImage.SetActive(false);
				c.TitleTextObject = Build.Text("Tip Title", new Vector3(0, 6, -1), "", images.transform);
				c.DescriptionTextObject = Build.Text("Tip Description", new Vector3(0, 4.5f, -1), "", images.transform);
				c.ImageLocation = Build.Object("Tip Image Location", new Vector3(0, -1, -1), images.transform);
				// These are parallel arrays: tip i is TitleTexts[i], DescriptionTexts[i],
				// ImageObjects[i] and LevelToUnlock[i], so keep all four the same length.
				c.TitleTexts = new[] { "Weapon orbs", "Barricades", "Thorns" };
				c.DescriptionTexts = new[] {
					"Drag an orb around the castle to aim it",
					"A barricade holds the monsters back",
					"Thorns hurt every monster that walks on them" };
				c.ImageObjects = new[] {
					Build.Prefab(Build.Sprite("Tip Image Orbs", Vector3.zero, new Vector3(8, 6, 1), null, false)),
					Build.Prefab(Build.Sprite("Tip Image Barricade", Vector3.zero, new Vector3(8, 6, 1), null, false)),
					Build.Prefab(Build.Sprite("Tip Image Thorns", Vector3.zero, new Vector3(8, 6, 1), null, false)) };
				c.LevelToUnlock = new[] { 1, 3, 6 };
			});

			var backgrounds = Build.Object("Loading Backgrounds", Vector3.zero, root.transform);
			Build.Script<ResolutionLoadingImages>(backgrounds, r => {
				r.IphoneImagesList = new GameObject[3];
				r.IpadImagesList = new GameObject[3];
				for (int i = 0; i < 3; i++)
				{
					// Both lists are filled in one loop, so index i names the same background in
					// its iPhone and iPad form.
					r.IphoneImagesList[i] = Build.Prefab(Build.Sprite("Loading Image iPhone " + (i + 1), Vector3.zero, MenuScreenSize, null, false));
					r.IpadImagesList[i] = Build.Prefab(Build.Sprite("Loading Image " + (i + 1), Vector3.zero, MenuScreenSize, null, false));
				}
				// There are six entries, each an index into the three-image lists; they go in
				// pairs, so entries 2 and 3 both show image 1.
				r.KingdomAllowedImages = new[] { 0, 0, 1, 1, 2, 2 };
			});
		}
	}
}

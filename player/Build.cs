// Helpers shared by the scene builders: plain objects, placeholder art (a renderer with a blank material),
// colliders where the game raycasts, texts, cameras and prefabs.
using System;
using UnityEngine;
using Host = UnityEngine.Player;

namespace GamePlayer
{
	public static class Build
	{
		public static GameObject Object(string name, Vector3 position, Transform parent = null)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.position = position;
			return go;
		}

		// A visible placeholder: a blank quad of the given size, with a box collider for the game's raycasts.
		public static GameObject Sprite(string name, Vector3 position, Vector3 scale, Transform parent = null, bool collider = true)
		{
			var go = Object(name, position, parent);
			go.transform.localScale = scale;
			go.AddComponent<Renderer>();
			if (collider) go.AddComponent<BoxCollider>();
			return go;
		}

		public static GameObject Text(string name, Vector3 position, string text, Transform parent = null)
		{
			var go = Object(name, position, parent);
			go.AddComponent<Renderer>();
			go.AddComponent<TextMesh>().text = text;
			return go;
		}

		// An orthographic camera at z = -10 looking along +z.
		public static Camera Camera(string name, Vector3 position, float orthographicSize, string tag = "Untagged")
		{
			var go = Object(name, position);
			go.tag = tag;
			var cam = go.AddComponent<UnityEngine.Camera>();
			cam.orthographicSize = orthographicSize;
			return cam;
		}

		public static T Script<T>(GameObject go, Action<T> fill = null) where T : Component
		{
			var c = go.AddComponent<T>();
			if (fill != null) fill(c);
			return c;
		}

		// An object kept aside as a prefab: only cloned by Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			return Host.Prefab(go);
		}
	}
}

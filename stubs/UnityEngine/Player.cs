// The stand-in's own player loop (not Unity API): it does the Unity player's part for this project.
// Scene builders are registered by name; a frame runs Awake, Start, FixedUpdate, Update, LateUpdate,
// the trigger messages and OnGUI, then the destroys and the scene loads, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly HashSet<long> overlaps = new HashSet<long>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static bool loading;
		static GameObject[] sceneCache;
		static int cacheVersion = -1;
		internal static int version;

		// The scenes built so far, last one last; exceptions thrown by the game's messages; addresses opened.
		public static readonly List<string> LoadedScenes = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static int FrameCount { get; private set; }

		public static void AddScene(string name, Action builder)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, builder));
		}

		public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

		// A GameObject kept outside the running scene, only cloned by Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			version++;
			return go;
		}

		// Back to nothing: no objects, time 0, no input, empty PlayerPrefs (the file is left alone), seeded Random.
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) Kill(go);
			objects.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			overlaps.Clear();
			LoadedScenes.Clear();
			Errors.Clear();
			OpenedURLs.Clear();
			FrameCount = 0;
			Time.Reset();
			Input.Reset();
			Screen.width = 1024;
			Screen.height = 768;
			PlayerPrefs.Clear();
			Random.InitState(1);
			Application.loadedLevel = 0;
		}

		public static void LoadScene(string name) { Build(name, false); }

		internal static void QueueLoad(string name, bool additive)
		{
			pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		internal static bool HasPendingLoads { get { return pendingLoads.Count > 0; } }

		static void Build(string name, bool additive)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded: no builder is registered for it.");
				LoadedScenes.Add(name);
				return;
			}
			if (!additive)
			{
				foreach (var go in objects.ToArray()) Kill(go);
				overlaps.Clear();
				Application.loadedLevel = index;
			}
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			LoadedScenes.Add(name);
			foreach (var go in SceneObjects()) if (go.transform.parent == null) AwakeTree(go);
		}

		internal static void Register(GameObject go) { objects.Add(go); version++; }

		// The running scene's objects, prefabs left out.
		public static IEnumerable<GameObject> SceneObjects()
		{
			if (sceneCache == null || version != cacheVersion)
			{
				sceneCache = objects.Where(go => go.inScene).ToArray();
				cacheVersion = version;
			}
			return sceneCache;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj != null) pendingDestroy.Add(obj);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			go.transform.SetParentRaw(null);
			objects.Remove(go);
			version++;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy) return;
			foreach (var b in go.GetComponents<MonoBehaviour>())
			{
				if (b.awoken || b.destroyed) continue;
				b.awoken = true;
				// Only Awake is sent; Unity sends OnEnable right after Awake, which this loop does
				// not.
				Send(b, "Awake");
			}
			foreach (Transform child in go.transform.children.ToArray())
				AwakeTree(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var b in go.GetComponents<MonoBehaviour>())
					yield return b;
			}
		}

		// A script that destroyed itself (Destroy(this)) gets no more messages in that frame: the game's scripts
		// that end themselves in Start (the tutorials, on a level played again) rely on their Update not running.
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !pendingDestroy.Contains(b); }

		static void Phase(string message)
		{
			foreach (var b in Live().ToArray())
				if (b.started && Runs(b)) Send(b, message);
		}

		// One frame of dt seconds (before Time.timeScale).
		public static void Step(float dt)
		{
			// FixedUpdate runs exactly once per Step whatever dt is, where Unity runs it zero or
			// more times per frame on a fixed timestep; OnGUI also runs once, where Unity calls it
			// once per GUI event.
			FrameCount++;
			Time.Advance(dt);
			foreach (var go in SceneObjects()) if (go.transform.parent == null) AwakeTree(go);
			foreach (var b in Live().ToArray())
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				Send(b, "Start");
			}
			Phase("FixedUpdate");
			Phase("Update");
			Phase("LateUpdate");
			// Trigger messages come after LateUpdate here; Unity sends them within the physics
			// step that follows FixedUpdate.
			Triggers();
			Phase("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		static void EndOfFrame()
		{
			var destroys = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (var obj in destroys)
			{
				if (obj is GameObject) Kill((GameObject)obj);
				else if (obj is Component && !(obj is Transform) && !obj.destroyed)
				{
					obj.destroyed = true;
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var load in loads) Build(load.Key, load.Value);
		}

		static void Triggers()
		{
			var colliders = new List<Collider>();
			foreach (var go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.GetComponents<Collider>())
						if (c.enabled) colliders.Add(c);
			var now = new HashSet<long>();
			var entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				var a = colliders[i];
				Bounds ab = a.bounds;
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var b = colliders[j];
					// Any pair with one trigger counts, with no Rigidbody needed as Unity
					// requires, and no OnTriggerStay is sent as Unity does for each frame of
					// contact.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!a.Overlaps(b, ab)) continue;
					long key = PairKey(a, b);
					now.Add(key);
					if (!overlaps.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			var byId = colliders.ToDictionary(c => c.instanceId);
			foreach (long key in overlaps)
			{
				if (now.Contains(key)) continue;
				Collider a, b;
				if (byId.TryGetValue((int)(key >> 32), out a) && byId.TryGetValue((int)key, out b)) SendTrigger("OnTriggerExit", a, b);
			}
			overlaps.Clear();
			overlaps.UnionWith(now);
			foreach (var pair in entered) SendTrigger("OnTriggerEnter", pair.Key, pair.Value);
		}

		static long PairKey(Collider a, Collider b)
		{
			int lo = Math.Min(a.instanceId, b.instanceId), hi = Math.Max(a.instanceId, b.instanceId);
			return ((long)lo << 32) | (uint)hi;
		}

		static void SendTrigger(string message, Collider a, Collider b)
		{
			foreach (var s in a.gameObject.GetComponents<MonoBehaviour>()) if (Runs(s)) Send(s, message, b);
			foreach (var s in b.gameObject.GetComponents<MonoBehaviour>()) if (Runs(s)) Send(s, message, a);
		}

		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), message, args.Length);
			if (m == null) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e)
			{
				string error = b.GetType().Name + "." + message + " on " + b.gameObject.name + ": " + e.InnerException;
				Errors.Add(error);
				Console.Error.WriteLine(error);
			}
		}

		static MethodInfo Find(Type type, string message, int arity)
		{
			string key = type.FullName + ":" + message;
			MethodInfo m;
			if (messages.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == arity);
			messages[key] = m;
			return m;
		}

		// Host input, read by Input in the frames that follow.
		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void SetButton(int button, bool down) { Input.buttons[button] = down; }
		public static void TypeText(string text) { Input.inputString += text; }
		public static void Scroll(float amount) { Input.scroll += amount; }
		public static void SetGyro(Quaternion attitude) { Input.gyro.attitude = attitude; }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
	}
}

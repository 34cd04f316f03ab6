// Stand-in for Unity's engine (UnityEngine.GameObject), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;
		internal bool isPrefab;
		Transform _transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool awake)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Player.Register(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get
			{
				// A destroyed object reads as inactive here; in Unity, reading this on a destroyed
				// object throws a MissingReferenceException.
				if (destroyed) return false;
				for (Transform t = _transform; t != null; t = t.parent)
					if (!t.gameObject._active) return false;
				return true;
			}
		}

		// True while the object belongs to the running scene (not a prefab kept aside).
		internal bool inScene { get { return !destroyed && !root.isPrefab; } }

		internal GameObject root
		{
			get
			{
				Transform t = _transform;
				while (t.parent != null) t = t.parent;
				return t.gameObject;
			}
		}

		internal void SetActiveRaw(bool value) { _active = value; }

		/// <summary>
		/// Activation only sends Awake to scripts not yet awoken; Unity also sends OnEnable on
		/// activation and OnDisable on deactivation.
		/// </summary>
		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			if (value) Player.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour) Player.AwakeTree(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal IEnumerable<T> GetComponents<T>() where T : Component
		{
			foreach (var c in components.ToArray())
				if (!c.destroyed && c is T) yield return (T)c;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			var c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in _transform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public static GameObject Find(string name)
		{
			foreach (var go in Player.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws for a tag not
		/// defined in its tag settings.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in Player.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}

// Stand-in for Unity's engine (UnityEngine.Object), written for this project: destroyed objects equal null,
// Instantiate clones a whole hierarchy, Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		string _name = "";
		internal bool destroyed;
		internal readonly int instanceId = ++lastId;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o)
		{
			if (o == null) return destroyed;
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Player.QueueDestroy(obj); }

		// Clones the original's whole hierarchy with its components; references inside point into the clone.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
			{
				var from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Player.AwakeTree(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false);
			map[src] = go;
			map[src.transform] = go.transform;
			go.tag = src.tag;
			go.layer = src.layer;
			go.SetActiveRaw(src.activeSelf);
			if (parent != null) go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Unity copies serialized fields: a game script's public fields; the engine's own components copy all their state.
		static FieldInfo[] CopiedFields(Type t)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(t, out fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type k = t; k != null && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
			{
				bool engine = k.Assembly == typeof(Object).Assembly;
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Game scripts copy only their public fields here; Unity also copies private
					// fields marked SerializeField.
					if (engine || (f.IsPublic && Serializable(f.FieldType))) list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[t] = fields;
			return fields;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || Marked(t);
			return Marked(t) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool Marked(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (var f in CopiedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, from.GetType().Assembly == typeof(Object).Assembly));
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engine)
		{
			// A null field stays null here, where Unity's serializer puts a new instance of a
			// Serializable class in its place.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			// Each referenced Material is cloned for the copy, where Unity's Instantiate copies
			// the reference, so original and clone share one material.
			if (v is Material) { var m = ((Material)v).Clone(); map[v] = m; return m; }
			if (v is Object) return v;
			if (v is Array)
			{
				var a = (Array)v;
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, engine), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in (IList)v) list.Add(CopyValue(e, map, engine));
				return list;
			}
			// Marked classes are copied with all their fields not marked NonSerialized, private
			// ones included, and by their runtime type; Unity serializes only public or
			// SerializeField fields, by the declared type.
			if (v.GetType().IsValueType || engine || !Marked(v.GetType())) return v;
			var obj = Activator.CreateInstance(v.GetType(), true);
			map[v] = obj;
			foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(obj, CopyValue(f.GetValue(v), map, engine));
			return obj;
		}
	}
}

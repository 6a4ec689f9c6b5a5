// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours, as far as the
// game's scripts call them. Not the engine: a plain replacement so that the scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// Destroyed at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj)
				Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component)
				go = ((Component)obj).gameObject;
			if (go)
				go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				foreach (Component c in go.components)
				{
					if (c is T && !c.destroyed)
						return (T)(Object)c;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the whole hierarchy of a game object or of a component's object. Each component is
		/// a new instance with its serialized fields copied; references into the copied hierarchy
		/// point at the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject;
			if (source == null)
				source = ((Component)(Object)original).gameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneObject(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is MonoBehaviour)
					CopyFields(pair.Key, pair.Value, map);
			}
			Engine.Activate(copy);
			return (T)map[original];
		}

		private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			copy.transform.parentTransform = parent;
			if (parent != null)
				parent.children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = copy.AddComponentQuiet(c.GetType());
				Behaviour b = c as Behaviour;
				if (b != null)
					((Behaviour)cc).enabledFlag = b.enabledFlag;
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CloneObject(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null && map.ContainsKey(obj))
				return map[obj];
			IList list = value as IList;
			if (list != null)
			{
				IList copy = value is Array ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
				for (int i = 0; i < list.Count; i++)
				{
					if (copy is Array)
						copy[i] = CopyValue(list[i], map);
					else
						copy.Add(CopyValue(list[i], map));
				}
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool keptOnLoad;
		internal bool isPrefab;
		private Transform ownTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeFlag; }
		}

		public bool activeInHierarchy
		{
			get { return activeFlag && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		// Outside every prefab: found, and run by the frame step.
		internal bool inScene
		{
			get { return !destroyed && !ownTransform.root.gameObject.isPrefab; }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value)
				return;
			bool was = activeInHierarchy;
			activeFlag = value;
			if (!was && activeInHierarchy)
				Engine.Activate(this);
			else if (was && !activeInHierarchy)
				Engine.Deactivate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectComponents(found, includeInactive);
			return found.ToArray();
		}

		private void CollectComponents<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					found.Add((T)(object)c);
			}
			foreach (Transform child in ownTransform.children)
				child.gameObject.CollectComponents(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)AddComponentQuiet(typeof(T));
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
				Engine.Awaken(b);
			return c;
		}

		internal Component AddComponentQuiet(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Engine.Register((MonoBehaviour)c);
			return c;
		}

		/// <summary>
		/// Calls the named method, private ones included, on every behaviour of an active object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed)
						received |= Engine.Call((MonoBehaviour)c, methodName, value);
				}
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		/// <summary>
		/// An active object by name, or by a path of names such as "windows/settings".
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if (go.name != parts[0])
					continue;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if (go.tag == tag)
					return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			owner.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.awakened && gameObject.activeInHierarchy)
					Engine.SetLive(b, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakened;
		internal bool started;
		internal bool live;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T asset = (T)Activator.CreateInstance(typeof(T), true);
			asset.name = typeof(T).Name;
			Engine.Call(asset, "OnEnable", null);
			return asset;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}
}

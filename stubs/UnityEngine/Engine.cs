// Stand-in for the Unity engine (UnityEngine): the engine's own loop. The host side (scene registry,
// frame step, prefabs, pause and quit) is called only by the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float waitStart;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Engine
	{
		private static List<GameObject> objects = new List<GameObject>();
		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<Object> destroyQueue = new List<Object>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static string levelToLoad;
		private static bool building;

		private static int frameCount;

		#region host
		/// <summary>
		/// Registers a scene: the action builds its objects, as a scene file would hold them.
		/// </summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// A prefab's root: it and its children stay out of the scene until instantiated.
		/// </summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		/// <summary>
		/// Unloads the scene's objects and builds the named scene; every Awake runs once it is built.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keptOnLoad)
					DestroyNow(go);
			}
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' is not registered.");
				return;
			}
			Application.loadedLevelName = name;
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
					Activate(go);
			}
		}

		/// <summary>
		/// One frame: Start, FixedUpdate, Update, coroutines, then the end of the frame.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();

			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.awakened && !b.started && Runs(b))
					{
						b.started = true;
						startedAny = true;
						Call(b, "Start", null);
					}
				}
			}
			foreach (string method in new string[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started && Runs(b))
						Call(b, method, null);
				}
			}
			RunCoroutines(false);
			RunCoroutines(true);

			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj is GameObject)
					DestroyNow((GameObject)obj);
				else if (!obj.destroyed)
					DestroyComponent((Component)obj);
			}
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		// The scene's root objects, those kept across scenes included.
		public static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (go.inScene && go.transform.parent == null)
					roots.Add(go);
			}
			return roots;
		}

		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
		}

		/// <summary>
		/// Destroys every object, those kept across scenes too, and starts the clock again.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
					DestroyNow(go);
			}
			destroyQueue.Clear();
			coroutines.Clear();
			levelToLoad = null;
			frameCount = 0;
			Time.time = 0f;
			Input.Clear();
		}
		#endregion

		#region objects
		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Register(MonoBehaviour b)
		{
			behaviours.Add(b);
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.inScene && go.activeInHierarchy)
					yield return go;
			}
		}

		private static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		internal static void QueueDestroy(Object obj)
		{
			destroyQueue.Add(obj);
		}

		internal static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		// Awake (once) and OnEnable for each behaviour of an object that has just become active.
		internal static void Activate(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
					Awaken(b);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
			}
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (building || b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy)
				return;
			if (!b.awakened)
			{
				b.awakened = true;
				Call(b, "Awake", null);
			}
			SetLive(b, b.enabled && !b.destroyed);
		}

		// OnEnable or OnDisable, once each way, as the behaviour starts or stops running.
		internal static void SetLive(MonoBehaviour b, bool live)
		{
			if (b.live == live)
				return;
			b.live = live;
			Call(b, live ? "OnEnable" : "OnDisable", null);
		}

		// OnDisable for each behaviour of an object that has just become inactive; its coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awakened)
				{
					StopCoroutines(b);
					SetLive(b, false);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.inScene && go.activeInHierarchy)
				Deactivate(go);
			DestroyTree(go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awakened && !b.destroyed)
					Call(b, "OnDestroy", null);
				c.destroyed = true;
				if (b != null)
					behaviours.Remove(b);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awakened)
			{
				StopCoroutines(b);
				SetLive(b, false);
				Call(b, "OnDestroy", null);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			if (b != null)
				behaviours.Remove(b);
		}

		private static void Broadcast(string method, object value)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.awakened && Runs(b))
					Call(b, method, value);
			}
		}

		/// <summary>
		/// Calls a method by name, private ones included, as the engine does: the one taking the
		/// value where there is one, else the other; false when there is none. An exception is
		/// logged and the frame goes on.
		/// </summary>
		internal static bool Call(object target, string method, object value)
		{
			MethodInfo found = null;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name == method && count <= 1 && (found == null || count == (value == null ? 0 : 1)))
						found = m;
				}
			}
			if (found == null)
				return false;
			try
			{
				found.Invoke(target, found.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
			return true;
		}
		#endregion

		#region coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == (object)owner)
					co.done = true;
			}
		}

		private static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
						co.done = true;
					continue;
				}
				if (top.Current is IEnumerator)
				{
					co.stack.Push((IEnumerator)top.Current);
					continue;
				}
				co.wait = top.Current;
				co.waitFrame = frameCount;
				co.waitStart = Time.time;
				return;
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || (co.wait is WaitForEndOfFrame) != endOfFrame)
					continue;
				WaitForSeconds seconds = co.wait as WaitForSeconds;
				Coroutine other = co.wait as Coroutine;
				bool due = seconds != null ? Time.time >= co.waitStart + seconds.seconds
					: other != null ? other.done
					: co.waitFrame < frameCount;
				if (due)
					Advance(co);
			}
			coroutines.RemoveAll(delegate(Coroutine co) { return co.done || co.owner.destroyed; });
		}
		#endregion
	}
}

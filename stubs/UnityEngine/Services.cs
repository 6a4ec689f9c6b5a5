// Stand-in for the Unity engine (UnityEngine): time, input, screen, camera, application, logging,
// audio and device info, as far as the game's scripts call them. The setters marked "host" are
// for the start and the tests, which play the engine's and the player's part.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static bool buttonHeld;
		private static bool heldThisFrame;
		private static bool heldLastFrame;

		public static bool multiTouchEnabled = true;
		// host: where the mouse is, and the touches of the coming frame
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		// host: the left button is held from the coming frame on, or released
		public static void SetMouseButton(bool held)
		{
			buttonHeld = held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && heldThisFrame && !heldLastFrame;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !heldThisFrame && heldLastFrame;
		}

		internal static void NextFrame()
		{
			heldLastFrame = heldThisFrame;
			heldThisFrame = buttonHeld;
		}

		internal static void Clear()
		{
			buttonHeld = heldThisFrame = heldLastFrame = false;
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		// host: the device's screen
		public static int width = 1280;
		public static int height = 768;
		public static float dpi = 160f;
	}

	/// <summary>
	/// An orthographic camera with one world unit a pixel, centred on its object.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (viewport.x - 0.5f) * Screen.width, centre.y + (viewport.y - 0.5f) * Screen.height, viewport.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 centre = transform.position;
			return new Vector3((world.x - centre.x) / Screen.width + 0.5f, (world.y - centre.y) / Screen.height + 0.5f, world.z);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The scene loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		// The browser is the host's: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioClip : Object
	{
	}

	// There is no sound device: playing is a state.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				// A hash of the machine's and user's names, the same on every start.
				uint hash = 2166136261;
				foreach (char c in Environment.MachineName + Environment.UserName)
					hash = (hash ^ c) * 16777619;
				return hash.ToString("x8");
			}
		}
	}

	/// <summary>
	/// The JNI bridge: a static call goes to the C# stand-in whose full type name is the Java class
	/// name.
	/// </summary>
	public class AndroidJavaObject
	{
		private Type type;

		public AndroidJavaObject(string className, params object[] args)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (type == null)
					type = assembly.GetType(className);
			}
			if (type == null)
				throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
			if (method == null)
				throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			method.Invoke(null, args);
		}
	}
}

using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The start: plays the engine's part. It builds the scenes, runs frames and feeds the input read
	/// from standard input, one command a line; the game's log is printed as it goes.
	/// Its one argument is the PlayerPrefs file.
	/// </summary>
	public static class Program
	{
		public const float FrameTime = 1f / 30f;
		const int DragFrames = 10;

		public static void Main(string[] args)
		{
			PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "prefs.txt";
			Scenes.Register();
			Engine.LoadScene("home");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				Console.WriteLine("> " + line);
				if (!Run(line))
					break;
			}
		}

		/// <summary>
		/// Runs one command; false after quit.
		/// </summary>
		public static bool Run(string command)
		{
			string[] words = command.Split(new char[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "frames":
					Frames(int.Parse(arg));
					break;
				case "wait":
					Frames((int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime));
					break;
				case "click":
					Click(arg);
					break;
				case "drag":
					Drag(float.Parse(arg, CultureInfo.InvariantCulture), false);
					break;
				case "touchdrag":
					Drag(float.Parse(arg, CultureInfo.InvariantCulture), true);
					break;
				case "pause":
					Engine.Pause(true);
					Engine.Pause(false);
					break;
				case "quit":
					Engine.Quit();
					return false;
				case "screen":
					Console.Write(ScreenText());
					break;
				default:
					Console.WriteLine("Commands: frames N, wait SECONDS, click PATH, drag DX, touchdrag DX, pause, quit, screen");
					break;
			}
			return true;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Step(FrameTime);
		}

		// A click on the UI item of the object at that name or path, then a frame.
		public static void Click(string path)
		{
			GameObject go = GameObject.Find(path);
			tk2dUIItem item = go != null ? go.GetComponent<tk2dUIItem>() : null;
			if (item == null)
				Console.WriteLine("No button at " + path);
			else
				item.SimulateClick();
			Frames(1);
		}

		// Press in the middle of the screen, move dx pixels over some frames, release.
		public static void Drag(float dx, bool touch)
		{
			Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			for (int i = 0; i <= DragFrames + 1; i++)
			{
				Vector2 at = start + new Vector2(dx * Math.Min(i, DragFrames) / DragFrames, 0f);
				bool held = i <= DragFrames;
				if (touch)
				{
					Touch t = new Touch();
					t.position = at;
					t.phase = i == 0 ? TouchPhase.Began : (held ? TouchPhase.Moved : TouchPhase.Ended);
					Input.touches = new Touch[] { t };
				}
				else
				{
					Input.mousePosition = at;
					Input.SetMouseButton(held);
				}
				Frames(1);
			}
			Input.touches = new Touch[0];
			Frames(1);
		}

		/// <summary>
		/// The active scene: each active object's path, with its label text, sprite name, clip
		/// width, whether its UI item is enabled, and its x position.
		/// </summary>
		public static string ScreenText()
		{
			StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			foreach (GameObject go in Engine.Roots())
				Print(sb, go.transform, "");
			return sb.ToString();
		}

		static void Print(StringBuilder sb, Transform t, string parentPath)
		{
			if (!t.gameObject.activeSelf)
				return;
			string path = parentPath + t.name;
			sb.Append(path).Append(" x=").Append(t.position.x.ToString("0", CultureInfo.InvariantCulture));
			tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
			if (text != null)
				sb.Append(" text=\"").Append(text.text).Append("\"");
			tk2dSprite sprite = t.GetComponent<tk2dSprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
				sb.Append(" sprite=").Append(sprite.spriteName);
			tk2dClippedSprite clipped = sprite as tk2dClippedSprite;
			if (clipped != null)
				sb.Append(" clip=").Append(clipped.ClipRect.width.ToString("0.00", CultureInfo.InvariantCulture));
			tk2dUIItem item = t.GetComponent<tk2dUIItem>();
			if (item != null)
				sb.Append(item.enabled ? " button=on" : " button=off");
			sb.Append("\n");
			foreach (Transform child in t)
				Print(sb, child, path + "/");
		}
	}
}

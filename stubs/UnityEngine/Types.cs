// Stand-in for the Unity engine, not the engine: textures, skins, geometry, screen, input, time, application, events.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUISkin : Object { }

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return "(" + (int)x + "," + (int)y + "," + (int)width + "," + (int)height + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero { get { return new Vector2(); } }
	}

	/// <summary>A phone in portrait.</summary>
	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	/// <summary>A key is down for the frame after its key event.</summary>
	public static class Input
	{
		internal static HashSet<string> keys = new HashSet<string>();

		public static bool GetKey(string name)
		{
			return keys.Contains(name);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		/// <summary>The folder named by PERSISTENT_DATA_PATH (else ./data), created if missing.</summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "data").FullName; }
		}

		public static void Quit()
		{
			Host.Quit = true;
		}
	}

	public enum EventType { MouseDown, KeyDown, Repaint }

	public class Event
	{
		public EventType type;
		public static Event current;
	}
}

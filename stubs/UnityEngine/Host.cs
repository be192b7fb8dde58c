// Stand-in for the Unity engine, not the engine: the host loop that runs frames, and the console screen.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<MonoBehaviour> components = new List<MonoBehaviour>();
		static List<IEnumerator> coroutines = new List<IEnumerator>();
		static Queue<(EventType type, int index, string target, string text)> events = new Queue<(EventType, int, string, string)>();
		static HashSet<string> keys = new HashSet<string>();
		internal static List<Control> drawn = new List<Control>();
		internal static int aim = -1;
		internal static string aimText, typed, focused = string.Empty;

		/// <summary>The controls of the last Repaint pass, in order: the screen.</summary>
		public static List<Control> Controls = new List<Control>();
		/// <summary>Set by Application.Quit; ends the console loop.</summary>
		public static bool Quit;

		/// <summary>Empties the scene, for a fresh one.</summary>
		public static void Reset()
		{
			components.Clear();
			coroutines.Clear();
			events.Clear();
			keys.Clear();
			Controls = new List<Control>();
			focused = string.Empty;
			Quit = false;
		}

		internal static void StartCoroutine(IEnumerator routine)
		{
			if (Step(routine))
				coroutines.Add(routine);
		}

		/// <summary>
		/// Aims a click at a control of the last screen: by its text, the first such control shown that takes
		/// events, found again in the event's pass; else by its number.
		/// </summary>
		public static void Click(string target) { Aim(EventType.MouseDown, target, null); }
		public static void Type(string target, string text) { Aim(EventType.KeyDown, target, text); }
		public static void Key(string name) { keys.Add(name); }

		static void Aim(EventType type, string target, string text)
		{
			if (Controls.Exists(c => c.Takes(target)))
				events.Enqueue((type, -1, target, text));
			else if (int.TryParse(target, out int i) && i >= 0 && i < Controls.Count)
				events.Enqueue((type, i, null, text));
			else
				throw new ArgumentException("no control " + target);
		}

		/// <summary>One frame: Start and Update, coroutines, one OnGUI pass per input event, then a Repaint pass.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Input.keys = keys;
			keys = new HashSet<string>();
			foreach (MonoBehaviour m in components.ToArray())
				Run(m, "Update");
			foreach (IEnumerator routine in coroutines.ToArray())
			{
				(routine.Current as WWW)?.Wait();
				if (!Step(routine))
					coroutines.Remove(routine);
			}
			while (events.Count > 0)
			{
				(EventType type, int index, string target, string text) e = events.Dequeue();
				(aim, aimText, typed) = (e.index, e.target, e.text);
				Pass(e.type);
				(aim, aimText) = (-1, null);
			}
			Pass(EventType.Repaint);
			Controls = drawn;
		}

		static void Pass(EventType type)
		{
			Event.current = new Event { type = type };
			drawn = new List<Control>();
			foreach (MonoBehaviour m in components.ToArray())
				Run(m, "OnGUI");
		}

		static void Run(MonoBehaviour m, string method)
		{
			if (!m.enabled)
				return;
			try
			{
				if (!m.started)
				{
					m.started = true;
					Call(m, "Start");
				}
				Call(m, method);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		/// <summary>Calls a script's message method by name, private ones included, if it has one.</summary>
		internal static void Call(object m, string method)
		{
			m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, null);
		}

		static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				return false;
			}
		}

		/// <summary>The screen, one control a line; controls wholly off the screen are left out but keep their numbers.</summary>
		public static string Show()
		{
			StringBuilder s = new StringBuilder("--\n");
			for (int i = 0; i < Controls.Count; i++)
				if (Controls[i].OnScreen)
					s.Append(i).Append(' ').Append(Controls[i]).Append('\n');
			return s.ToString();
		}

		/// <summary>
		/// The console screen: about 30 frames a second; prints the screen when it changes; takes
		/// click N|TEXT, type N TEXT, key NAME, wait SECONDS, show, quit, one a line, one event a frame.
		/// </summary>
		public static void RunConsole(TextReader input)
		{
			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() =>
			{
				for (string line; (line = input.ReadLine()) != null;)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			DateTime resume = DateTime.MinValue;
			string printed = null;
			while (!Quit)
			{
				DateTime start = DateTime.Now;
				Frame(1f / 30);
				string screen = Show();
				if (screen != printed)
					Console.Write(printed = screen);
				while (start >= resume && events.Count == 0 && keys.Count == 0 && lines.TryTake(out string line))
					resume = Command(line, start, ref printed);
				if (lines.IsCompleted && events.Count == 0 && keys.Count == 0 && start >= resume)
					break;
				Thread.Sleep(Math.Max(0, 33 - (int)(DateTime.Now - start).TotalMilliseconds));
			}
		}

		static DateTime Command(string line, DateTime now, ref string printed)
		{
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : string.Empty;
			try
			{
				switch (words[0])
				{
					case "click": Click(rest); break;
					case "type": string[] t = rest.Split(' ', 2); Type(t[0], t.Length > 1 ? t[1] : string.Empty); break;
					case "key": Key(rest); break;
					case "wait": return now.AddSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
					case "show": Console.Write(printed = Show()); break;
					case "quit": Quit = true; break;
					case "": break;
					default: Console.WriteLine("unknown command: " + line); break;
				}
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
			return now;
		}
	}
}

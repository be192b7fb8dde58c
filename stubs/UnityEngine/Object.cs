// Stand-in for the Unity engine, not the engine: objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		/// <summary>Going from false to true calls the script's OnEnable at once, inside the assignment.</summary>
		public bool enabled
		{
			get { return on; }
			set
			{
				bool was = on;
				on = value;
				if (value && !was)
					Host.Call(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Returns nothing here, unlike Unity's, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(routine);
		}

		/// <summary>
		/// Writes to standard output, where Unity's print goes to its log.
		/// </summary>
		public static void print(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Host.components.Add(c);
			return c;
		}
	}
}

// Stand-in for the Unity engine, not the engine: immediate-mode GUI calls record the controls they draw.
namespace UnityEngine
{
	public class GUI
	{
		/// <summary>Kept, with no look.</summary>
		public static GUISkin skin;
		static string nextName;

		public static void SetNextControlName(string name)
		{
			nextName = name;
		}

		public static string GetNameOfFocusedControl()
		{
			return Host.focused;
		}

		/// <summary>Records a control; true when the pending event is aimed at it, which then takes the focus.</summary>
		static bool Add(string kind, Rect position, string text, string value = null)
		{
			Control control = new Control(kind, text ?? string.Empty, value, position);
			Host.drawn.Add(control);
			string name = nextName;
			nextName = null;
			if (Host.aim != Host.drawn.Count - 1 && !control.Takes(Host.aimText))
				return false;
			(Host.aim, Host.aimText) = (-1, null);
			Host.focused = name ?? string.Empty;
			return true;
		}

		static bool Clicked(string kind, Rect position, string text, string value = null)
		{
			return Add(kind, position, text, value) && Event.current.type == EventType.MouseDown;
		}

		static string Field(string kind, Rect position, string text, string shown)
		{
			return Add(kind, position, string.Empty, shown) && Event.current.type == EventType.KeyDown ? Host.typed : text;
		}

		public static void Label(Rect position, string text) { Add("Label", position, text); }
		public static void Box(Rect position, string text) { Add("Box", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Add("Texture", position, image?.name); }

		public static bool Button(Rect position, string text) { return Clicked("Button", position, text); }
		public static bool Button(Rect position, Texture image) { return Clicked("Button", position, image?.name); }
		public static bool Button(Rect position, string text, string style) { return Clicked("Button", position, text); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			return Clicked("Toggle", position, text, value.ToString()) ? !value : value;
		}

		public static string TextField(Rect position, string text) { return Field("TextField", position, text, text); }
		public static string TextArea(Rect position, string text, string style) { return Field("TextArea", position, text, text); }

		public static string PasswordField(Rect position, string password, char maskChar)
		{
			return Field("PasswordField", position, password, new string(maskChar, password.Length));
		}

		/// <summary>The controls inside are listed with the rest.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	/// <summary>One control of the screen: its kind, text (a texture's name), value of a field or toggle, rectangle.</summary>
	public record Control(string kind, string text, string value, Rect rect)
	{
		public bool OnScreen
		{
			get { return rect.x < Screen.width && rect.y < Screen.height && rect.x + rect.width > 0 && rect.y + rect.height > 0; }
		}

		/// <summary>Shown, taking events, with this text.</summary>
		public bool Takes(string target)
		{
			return text == target && OnScreen && kind != "Label" && kind != "Box" && kind != "Texture";
		}

		public override string ToString()
		{
			return kind + " \"" + text.Replace("\n", "\\n").Replace("\t", "\\t") + "\" " + rect + (value == null ? string.Empty : " = " + value);
		}
	}
}

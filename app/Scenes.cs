using System;
using System.Collections.Generic;
using System.Reflection;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// The start: builds each scene in code and hands it to the host loop.
/// No arguments: the phone client; quiz USERNAME "FULL NAME": the quiz client.
/// </summary>
public static class Scenes
{
	public static void Main(string[] args)
	{
		if (args.Length == 3 && args[0] == "quiz")
			Quiz(args[1], args[2]);
		else
			Phone();
		Host.RunConsole(Console.In);
	}

	public static void Phone()
	{
		Host.Reset();
		GameObject phone = new GameObject("Phone");
		Add<miza>(phone, true);
		Add<SignIn>(phone, true);
		Add<SignUpForm>(phone, false);
		Add<GUIEconnect>(phone, false);
		Add<GUISMS>(phone, false);
		Add<RetreiveContracts>(phone, true);
		Add<ViewContracts>(phone, false);
		Add<DisplayAContract>(phone, false);
		Add<AddEditContractMenu>(phone, false);
		Add<AddNewContractPopUp>(phone, false);
		Add<ViewHistoryVoiceAndSMS>(phone, false);
		Add<ProfileAnimation>(phone, true);
		Add<ShowProfile>(phone, false);
		Add<econnect>(phone, true);
	}

	public static void Quiz(string username, string fullName)
	{
		Host.Reset();
		aStudent.oneStudent.UserName = username;
		aStudent.oneStudent.FullName = fullName;
		GameObject quiz = new GameObject("Quiz");
		Add<ViewProfile>(quiz, true).isActive = true;
		Add<QuestionRedirect>(quiz, true);
	}

	/// <summary>Adds a component with a blank placeholder for each texture, named after its field, and four frames for each texture list.</summary>
	static T Add<T>(GameObject gameObject, bool enabled) where T : MonoBehaviour, new()
	{
		T component = gameObject.AddComponent<T>();
		component.enabled = enabled;
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (typeof(Texture).IsAssignableFrom(field.FieldType))
				field.SetValue(component, new Texture2D { name = field.Name });
			else if (field.FieldType == typeof(List<Texture2D>))
				for (int i = 0; i < 4; i++)
					((List<Texture2D>)field.GetValue(component)).Add(new Texture2D { name = field.Name + "[" + i + "]" });
		}
		return component;
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: the services' stand-in on a free port with ann's account, a data folder of its own, and the phone
/// scene as the start builds it, with a fresh Customer.
/// </summary>
public class Scene : IDisposable
{
	protected readonly string Data = Directory.CreateTempSubdirectory().FullName;
	protected readonly string Url;
	protected readonly Services Server;

	public Scene()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		Server = new Services(port);
		Server.AddAccount("ann:secret:Ann Lee:+447700900001:12.5");
		Url = "http://127.0.0.1:" + port;
		Environment.SetEnvironmentVariable("WWW_BASE_URL", Url);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
		NewPhone();
	}

	public void Dispose()
	{
		Server.Stop();
	}

	protected static void NewPhone()
	{
		session.CustomerAtTheCurrentSession = new Customer();
		session.dontQuitPlease = 0;
		Scenes.Phone();
		Host.Frame(0.1f);
	}

	/// <summary>Types the credentials into the sign-in screen and taps Sign In.</summary>
	protected static void SignIn(string password = "secret")
	{
		Type(1, "ann");
		Type(2, password);
		Click("Sign In");
	}

	/// <summary>Posts the fields, given as name and value in turn, to a path of the services' stand-in.</summary>
	protected void Post(string path, params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		for (int i = 0; i < fields.Length; i += 2)
			form[fields[i]] = fields[i + 1];
		new HttpClient().PostAsync(Url + path, new FormUrlEncodedContent(form)).Result.EnsureSuccessStatusCode();
	}

	/// <summary>Signs in and brings the dialer's panel down.</summary>
	protected static void Dialer()
	{
		SignIn();
		See("Show panel");
		Click("Show panel");
		See("12.500$");
	}

	/// <summary>Gives ann three contacts on the server, signs in and opens the contacts list.</summary>
	protected void Contacts()
	{
		Server.Accounts["ann"].Contacts.Add(new[] { "Bob Stone", "+11", "0", "0" });
		Server.Accounts["ann"].Contacts.Add(new[] { "Al Ray", "+22", "+33", "0" });
		Server.Accounts["ann"].Contacts.Add(new[] { "Cy Dee", "0", "0", "+44" });
		Dialer();
		Click("ContactButton");
		See("Add New Contract");
	}

	/// <summary>Keys the number on the dialer, calls it and taps Finish.</summary>
	protected static void CallAndFinish(params string[] keys)
	{
		foreach (string key in keys)
			Click(key);
		Click("");
		See("Status:Ringing");
		Click("Finish");
	}

	/// <summary>Points the scripts' requests at a port where nothing listens, or back at the services' stand-in.</summary>
	protected void Offline(bool offline)
	{
		Environment.SetEnvironmentVariable("WWW_BASE_URL", offline ? "http://127.0.0.1:1" : Url);
	}

	/// <summary>Taps the first control of the screen that matches, by its number.</summary>
	protected static void Click(Predicate<Control> match)
	{
		Click(Host.Controls.FindIndex(match).ToString());
	}

	protected static bool Shows(string text)
	{
		return Host.Controls.Any(c => c.OnScreen && c.text.Contains(text));
	}

	/// <summary>Runs frames of 0.1 s until the screen shows the text.</summary>
	protected static void See(string text)
	{
		for (int i = 0; i < 1000 && !Shows(text); i++)
			Host.Frame(0.1f);
		Assert.True(Shows(text), text + " is not on the screen:\n" + Host.Show());
	}

	protected static void Click(string target)
	{
		Host.Click(target);
		Host.Frame(0.1f);
	}

	protected static void Key(string name)
	{
		Host.Key(name);
		Host.Frame(0.1f);
	}

	protected static void Type(int field, string text)
	{
		Host.Type(field.ToString(), text);
		Host.Frame(0.1f);
	}
}

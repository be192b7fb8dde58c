using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: the phone scene as the start builds it, a fresh Customer and a data folder of its own.</summary>
public class Scene
{
	protected readonly string Data = Directory.CreateTempSubdirectory().FullName;

	public Scene()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
		Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:" + FreePort());
		session.CustomerAtTheCurrentSession = new Customer();
		session.dontQuitPlease = 0;
		Scenes.Phone();
		Host.Frame(0.1f);
	}

	protected static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		listener.Stop();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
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

	protected static void Type(int field, string text)
	{
		Host.Type(field.ToString(), text);
		Host.Frame(0.1f);
	}
}

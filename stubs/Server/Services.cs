// Stand-in for the web services that the scripts call, not those services: one HttpListener on
// 127.0.0.1, state in memory. Within it, makecall2.php stands in for the call server (which commands
// the telephone network), sms-rest.php for the SMS gateway, test.php for the verification call,
// /phone/keypad for the phone that takes it, and /lecturer/ask and /lecturer/close for the lecturer.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class Account
{
	public string Password, First, Last;
	public decimal Credits;
	/// <summary>The default number first.</summary>
	public List<string> Numbers = new List<string>();
	/// <summary>name, mobile, home, work</summary>
	public List<string[]> Contacts = new List<string[]>();
	/// <summary>caller, called (without its +), duration, date, price</summary>
	public List<string[]> Calls = new List<string[]>();
	/// <summary>receiver, date, price, text</summary>
	public List<string[]> Sms = new List<string[]>();
}

public class Services
{
	public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
	readonly HashSet<string> verified = new HashSet<string>();
	readonly Dictionary<string, string> codes = new Dictionary<string, string>();
	/// <summary>The open question as quiz.php answers it; null when none is open.</summary>
	string question;
	/// <summary>score, daily score</summary>
	public readonly Dictionary<string, int[]> Scores = new Dictionary<string, int[]>();
	readonly HttpListener listener = new HttpListener();

	public static void Main(string[] args)
	{
		int port = 8080;
		List<string> accounts = new List<string>();
		for (int i = 0; i + 1 < args.Length; i += 2)
			if (args[i] == "--port")
				port = int.Parse(args[i + 1]);
			else if (args[i] == "--account")
				accounts.Add(args[i + 1]);
		Services services = new Services(port);
		accounts.ForEach(services.AddAccount);
		Console.WriteLine("Services' stand-in listening on http://127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	public Services(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	/// <summary>USER:PASSWORD:FIRST LAST:+NUMBER:CREDITS</summary>
	public void AddAccount(string spec)
	{
		string[] p = spec.Split(':');
		string[] name = p[2].Split(' ', 2);
		lock (this)
			Accounts[p[0]] = new Account { Password = p[1], First = name[0], Last = name.Length > 1 ? name[1] : string.Empty, Numbers = { p[3] }, Credits = decimal.Parse(p[4], CultureInfo.InvariantCulture) };
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			try
			{
				HttpListenerContext c = listener.GetContext();
				NameValueCollection fields = HttpUtility.ParseQueryString(c.Request.Url.Query);
				fields.Add(HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd()));
				string answer;
				lock (this)
					answer = Answer(c.Request.Url.AbsolutePath, fields);
				c.Response.StatusCode = answer == null ? 404 : 200;
				c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? "Not found"));
				c.Response.Close();
			}
			catch (Exception e)
			{
				if (listener.IsListening)
					Console.Error.WriteLine(e.Message);
			}
		}
	}

	string Answer(string path, NameValueCollection f)
	{
		Accounts.TryGetValue(f["username"] ?? string.Empty, out Account a);
		bool signedIn = a != null && a.Password == f["password"];
		string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
		switch (path)
		{
			case "/beta/mobile/login.php":
				if (!signedIn)
					return "ERROR";
				return a.First + " " + a.Last + "," + a.Credits.ToString("0.0000", CultureInfo.InvariantCulture) + "!" + a.Numbers[0] + "!" + string.Concat(a.Numbers.Select(n => n + "!"));
			case "/beta/ajax_check_username.php":
				return a == null ? "0" : "1";
			case "/beta/checkvalid.php":
				return verified.Contains(f["telephone"]) ? "1" : "0";
			case "/beta/test.php":
				return codes[f["telephone"]] = Random.Shared.Next(1000, 10000).ToString();
			case "/phone/keypad":
				if (!codes.TryGetValue(f["telephone"] ?? string.Empty, out string code) || code != f["code"])
					return "Wrong code";
				verified.Add(f["telephone"]);
				return "Verified " + f["telephone"];
			case "/beta/mobile/insert.php":
				if (a != null)
					return "ERROR";
				Accounts[f["username"]] = new Account { Password = f["password"], First = f["first"], Last = f["last"], Numbers = { f["telephone"] } };
				return "Account " + f["username"] + " created";
			case "/beta/mobile/retcontacts.php":
				if (!signedIn)
					return "ERROR";
				return string.Concat(a.Contacts.Select(c => c[0] + "," + string.Join(",", c.Skip(1).Select(n => n == string.Empty ? "0" : n)) + "-")) + "EN!D";
			case "/beta/mobile/addcontact.php":
				if (!signedIn)
					return "ERROR";
				a.Contacts.Add(new[] { f["name"], f["mobile"], f["home"], f["office"] });
				return "Contact " + f["name"] + " added";
			case "/beta/mobile/editcontact.php":
				if (!signedIn)
					return "ERROR";
				int i = a.Contacts.FindIndex(c => c[0] == f["name"]);
				if (i < 0)
					return "No contact named " + f["name"];
				a.Contacts[i] = new[] { f["name"], f["mobile"], f["home"], f["office"] };
				return "Contact " + f["name"] + " updated";
			case "/beta/c2c/makecall2.php":
				if (!Accounts.TryGetValue(f["c2caller"] ?? string.Empty, out Account caller))
					return "ERROR";
				caller.Calls.Add(new[] { f["caller"], f["called"].TrimStart('+'), "0", now, "0.0000" });
				return "Ringing " + f["caller"] + ", then connecting it with " + f["called"];
			case "/beta/mobile/sms-rest.php":
				if (!signedIn)
					return "ERROR";
				a.Sms.Add(new[] { f["receiver"], now, "0.0000", f["sms"] });
				return "Message sent to " + f["receiver"];
			case "/beta/mobile/apphistory.php":
				if (a == null)
					return string.Empty;
				bool sms = f["type"] == "sms";
				return string.Concat((sms ? a.Sms : a.Calls).Select((e, i) => (i + 1) + "," + string.Join(",", e.Take(sms ? 3 : 5)) + "!"));
			case "/app/done.php":
			case "/done.php":
				return question == null ? "T!RUE" : "F!ALSE";
			case "/app/quiz.php":
				return question ?? string.Empty;
			case "/scores.php":
				if (!Scores.TryGetValue(f["username"] ?? string.Empty, out int[] score))
					Scores[f["username"] ?? string.Empty] = score = new int[2];
				if (f["answer"] == "correct")
				{
					score[0]++;
					score[1]++;
				}
				return score[0] + "," + score[1];
			case "/lecturer/ask":
				question = f["question"] + "," + f["answers"] + "," + f["correct"] + ",";
				return "Asked: " + question;
			case "/lecturer/close":
				question = null;
				return "Closed";
		}
		return null;
	}
}

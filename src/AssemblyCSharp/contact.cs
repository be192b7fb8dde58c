/*
 * Stores contacts with a name and home, work and mobile numbers, and moves the current session
 * customer's contact list to and from a line-based file in the persistent data path.
 * DeployContracts writes each contact as a '>' line, four key:value lines and a '<' line.
 * withdrawContracts reads that format back, filling a contact between the markers and appending it
 * at each '<'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
namespace AssemblyCSharp
{
	public class contact
	{
		public string name = string.Empty;
		public string home = string.Empty;
		public string mobile = string.Empty;
		public string work = string.Empty;
		public contact ()
		{
		}
	}
	
	
	public class deployContacts
	{
		public deployContacts ()
		{
		}
		public static void withdrawContracts ()
		{
			// Loaded contacts are appended to the existing list without clearing it, so loading a
			// second time adds them again.
			if (File.Exists(UnityEngine.Application.persistentDataPath + "/con.ctc"))
			{
				string[] lines = File.ReadAllLines (UnityEngine.Application.persistentDataPath + "/con.ctc");
				contact c = new contact ();
				foreach (string acontactentry in lines)
				{
					if (acontactentry.StartsWith(">"))
					{
						c = new contact ();
					}
					if (acontactentry.StartsWith("<"))
					{
						session.CustomerAtTheCurrentSession.AllContracts.Add (c);
					}
					if (acontactentry.StartsWith("name:"))
					{
						// Splitting into at most two parts keeps later colons in the value:
						// "Home:12:34" gives "12:34".
						c.name = acontactentry.Split(new char[] {':'}, 2)[1];
					}
					if (acontactentry.StartsWith("Home:"))
					{
						c.home = acontactentry.Split(new char[] {':'}, 2)[1];
					}
					if (acontactentry.StartsWith("Work:"))
					{
						c.work = acontactentry.Split(new char[] {':'}, 2)[1];
					}
					if (acontactentry.StartsWith("Mobile:"))
					{
						c.mobile = acontactentry.Split(new char[] {':'}, 2)[1];
					}
				}
			}
		}
		public List<contact> AplhabeticSort (List<contact> aL)
		{
			List<contact> acontactList = new List<contact> ();
			string letters = "!@#$%^&*()-+1234567890abcdefghijklmnopqrstuvwxyz";
			foreach (char c in letters)
			{
				foreach (contact entry in aL)
				{
					// Groups contacts by their lowercased first character in the order of letters,
					// keeping input order within each group, so "Al" comes before "bob". Empty
					// names and other first characters are added last.
					if (!string.IsNullOrEmpty (entry.name) && entry.name.ToLower()[0].Equals (c))
					{
						acontactList.Add (entry);
					}
				}
			}
			foreach (contact entry in aL)
			{
				if (string.IsNullOrEmpty (entry.name) || letters.IndexOf (entry.name.ToLower()[0]) < 0)
				{
					acontactList.Add (entry);
				}
			}
			return acontactList;
		}
		public static void DeployContracts ()
		{
			List<string> strList = new List<string> ();
			foreach (contact c in session.CustomerAtTheCurrentSession.AllContracts)
			{
				strList.Add (">");
				strList.Add ("name:" + c.name);
				strList.Add ("Home:" + c.home);
				strList.Add ("Work:" + c.work);
				strList.Add ("Mobile:" + c.mobile);
				strList.Add ("<");
			}
			File.WriteAllLines (UnityEngine.Application.persistentDataPath + "/con.ctc", strList.ToArray ());
		}
	}

}

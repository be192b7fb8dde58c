using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class Customer
	{
		public string Username = "Username";
		public string Password = "Password";
		public string credits = string.Empty;
		
		public string Name = string.Empty;
		public string Surname = string.Empty;
		public string country = string.Empty;
		public string email = string.Empty;

		public string promoCode = string.Empty;

		public List<historyEntry> callsHistory = new List<historyEntry>();
		public List<historyEntry> smsHistory = new List<historyEntry>();
		
		/// <summary>
		/// Screens refer to contacts by their index in this list, so reordering or removing entries
		/// changes which contact an index points to.
		/// </summary>
		public List<contact> AllContracts = new List <contact>();
		public List<string> Telephones = new List <string>();

		/// <summary>
		/// The index in Telephones of the number that calls are placed from; the dialer cycles it on a tap.
		/// </summary>
		public int defaultTelephoneIndex;
		
		public Customer ()
		{
		}
	}
}

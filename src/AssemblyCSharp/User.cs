/*
 * Holds static user account state shared program-wide: name, password, two float credit balances
 * and three string arrays of ten slots each.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class User{
		public static string username=string.Empty;
		public static string password=string.Empty;
		public static float credits=0;

		public static float SADCredits=0;
		
		public static string[] Callhistory=new string[10];
		public static string[] SMShistory=new string[10];
		public static string[] ActiveOffers=new string[10];
	}
}

/*
 * Provides one static list of strings, empty at start, shared program-wide.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp{
	public class TheOneQuenstion {
	
		public static List<string> QuenstionFields= new List<string>();
	}
}

/*
 * Static session state shared across the app, including the current Customer whose contact list
 * the contact file code fills and saves.
 */
namespace AssemblyCSharp
{
	public class session
	{
		public session ()
		{
		}
		public static Customer CustomerAtTheCurrentSession = new Customer ();
		public static float PercentageOfImage = 0f;
		public static float overshottingForHistory = 1f;
		public static int dontQuitPlease = 0;
		public static bool pleaseWAIT = false;
	}
}

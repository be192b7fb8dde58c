/*
 * A plain record of one history item, storing type, telephone, duration, date and price as
 * strings.
 */
namespace AssemblyCSharp
{
	public class historyEntry
	{
		public string type = string.Empty;
		public string telephone = string.Empty;
		public string duration = string.Empty;
		public string Date = string.Empty;
		public string Price = string.Empty;
		
		public historyEntry ()
		{
		}
	}
}

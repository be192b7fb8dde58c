/*
 * Student profile held as strings, with the count and score fields starting at "0" for display.
 */
namespace AssemblyCSharp
{
	public class student
	{
		public string FullName = string.Empty;
		public string UserName = string.Empty;
		public string AbsentsCount = "0";
		public string DailyScore = "0";
		public string Score = "0";
		public student()
		{
		}
	}
}

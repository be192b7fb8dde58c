/*
 * Holds a single shared student record that any code can reach as static state.
 */
namespace AssemblyCSharp
{
	public class aStudent
	{
		public aStudent()
		{
		}
		public static student oneStudent = new student();
	}
}

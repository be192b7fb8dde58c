/*
 * Returns a random int in [min, max) from one shared Random, guarded by a lock.
 */
using System;

namespace AssemblyCSharp
{
	public class RandomNum
	{
		private static readonly Random random = new Random();
		private static readonly object syncLock = new object();

		public static int RandomNumber(int min, int max)
		{
			lock(syncLock) { // synchronize
			return random.Next(min, max);
		}
	}
}
}

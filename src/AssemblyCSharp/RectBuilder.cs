/*
 * Scales screen fractions to pixels: build(0.2,0.4,0.6,0.1) on 800x600 gives a 480x60 rect at
 * (160,240).
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class RectBuilder
	{
		public static Rect build(float startX, float startY, float sizeX, float sizeY)
		{
			return new Rect(Screen.width*startX,
			                Screen.height*startY,
			                Screen.width*sizeX,
			                Screen.height*sizeY
			                );
		}

	}
}

// Stand-in for Unity's UnityEngine.Random: Range(int) excludes max, Range(float) includes it.
using System;

namespace UnityEngine
{
	public static class Random
	{
		internal static System.Random s_random = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// Never returns max here, since NextDouble stays below 1; Unity's float Range includes
			// max.
			return min + (float)s_random.NextDouble() * (max - min);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
					{
						return v;
					}
				}
			}
		}
	}
}

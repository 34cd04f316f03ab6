// Stand-in for Unity's engine (UnityEngine), written for this project: Random.
// InitState(seed) is this stand-in's own way to make a run repeatable.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		// The stand-in's own: reseed the generator so that a run can be repeated.
		public static void InitState(int seed)
		{
			s_Random = new System.Random(seed);
		}

		// A float in [0, 1], both ends included.
		static float Value01()
		{
			const int steps = 1 << 24;
			return s_Random.Next(0, steps + 1) / (float)steps;
		}

		// An int in [min, max): max excluded; min when they are equal; (max, min] when max < min, as Unity.
		public static int Range(int min, int max)
		{
			if (min < max) return (int)s_Random.NextInt64(min, max);
			if (min > max) return (int)(min - s_Random.NextInt64(0, (long)min - max));
			return min;
		}

		// A float in [min, max]: both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * Value01();
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = s_Random.NextDouble() * 2.0 * Math.PI;
				double radius = Math.Sqrt(s_Random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}

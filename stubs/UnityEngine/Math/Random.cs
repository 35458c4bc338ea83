// Part of the stand-in for the Unity engine: Random, the seeded random number source.

namespace UnityEngine
{
	/// <summary>
	/// Random numbers from one System.Random, so a run repeats for the same seed. It starts seeded with 0.
	/// </summary>
	public static class Random
	{
		private static int currentSeed;
		private static System.Random generator = new System.Random(0);

		/// <summary>The last seed set; setting it starts the sequence again from that seed.</summary>
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		/// <summary>A number from 0 to 1, both included.</summary>
		public static float value
		{
			get { return generator.Next(16777217) / 16777216f; }
		}

		/// <summary>A point spread evenly over the disc of radius 1.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * Mathf.PI * 2f;
				float radius = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}

		/// <summary>A number from min to max, both included.</summary>
		public static float Range(float min, float max)
		{
			float result = min + (max - min) * value;
			return Mathf.Clamp(result, Mathf.Min(min, max), Mathf.Max(min, max));
		}

		/// <summary>A whole number from min up to but not including max; min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (max > min)
			{
				return (int)(min + generator.NextInt64((long)max - min));
			}
			if (max < min)
			{
				return (int)(min - generator.NextInt64((long)min - max));
			}
			return min;
		}
	}
}

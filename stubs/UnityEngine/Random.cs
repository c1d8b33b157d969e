// Stand-in for UnityEngine's Random: one seeded generator, so runs repeat (written from the game's calls).
namespace UnityEngine
{
	public static class Random
	{
		private const int Seed = 12345;
		private static System.Random generator = new System.Random(Seed);

		/// <summary>An int from min up to but not including max; min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return generator.Next(min, max);
		}

		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)generator.NextDouble();
		}
	}
}

// Stand-in for the Unity engine: Random, seedable and repeatable (a System.Random made anew from each seed).
namespace UnityEngine
{
	public sealed class Random
	{
		static int s_seed;
		static System.Random s_rng = new System.Random(0);

		public static int seed
		{
			get => s_seed;
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		// max exclusive; an empty range answers min
		public static int Range(int min, int max) => max > min ? s_rng.Next(min, max) : min;
		// both ends inclusive
		public static float Range(float min, float max) => min + (max - min) * value;
		public static float value => (float)(s_rng.Next(0, 16777217) / 16777216.0);
	}
}

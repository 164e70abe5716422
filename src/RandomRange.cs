using System;

namespace Randomico
{
	/// <summary>
	/// Uniform draws for the game. GetNormal is an ordinary uniform draw, not a Gaussian one: the int
	/// form includes both ends, so (0, Length-1) reaches every index of an array.
	/// </summary>
	public static class RandomRange
	{
		static System.Random Generator = new System.Random();

		public static void SetSeedFromSystemTime()
		{
			Generator = new System.Random((int)(DateTime.Now.Ticks & 0x7fffffff));
		}

		public static int GetNormal(int min, int max)
		{
			return Generator.Next(min, max + 1);
		}

		public static float GetNormal(float min, float max)
		{
			return min + (float)Generator.NextDouble() * (max - min);
		}
	}
}

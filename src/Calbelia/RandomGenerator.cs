/*
 * Declares a source of random integers and an implementation over System.Random, reseeded by
 * replacing its Random instance.
 */
using System;

namespace Calbelia
{
	/// <summary>Source of random integers; Next draws within both bounds, inclusive.</summary>
	public interface IRandomGenerator
	{
		void Seed(int seed);
		void SeedWithClock();
		int Next(int inf, int sup);
	}

	/// <summary>IRandomGenerator over System.Random.</summary>
	public class RandomGenerator : IRandomGenerator
	{
		private Random m_random = new Random();

		public static IRandomGenerator Make()
		{
			return new RandomGenerator();
		}

		public void Seed(int seed)
		{
			m_random = new Random(seed);
		}

		public void SeedWithClock()
		{
			// The unchecked cast keeps the low 32 bits of the clock ticks as the seed, never
			// throwing on overflow.
			m_random = new Random(unchecked((int)DateTime.Now.Ticks));
		}

		public int Next(int inf, int sup)
		{
			// Random.Next excludes its upper bound, so the added one makes sup inclusive: Next(1,
			// 6) yields 1 through 6.
			return m_random.Next(inf, sup + 1);
		}
	}
}

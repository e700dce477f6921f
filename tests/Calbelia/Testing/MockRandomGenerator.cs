/*
 * A random generator for tests that records each call as a step. Seed and SeedWithClock only
 * record, and Next returns the callback's draw, or inf when no callback is set.
 */
namespace Calbelia.Testing
{
	/// <summary>Random generator whose draws come from a test's callback (inf when none is set).</summary>
	public class MockRandomGenerator : AbstractMock, IRandomGenerator
	{
		public delegate int NextIntIntDelegate(int inf, int sup);

		private NextIntIntDelegate nextIntIntCallBack_ = null;

		public NextIntIntDelegate NextIntIntCallBack
		{
			set { nextIntIntCallBack_ = value; }
		}

		public void Seed(int seed)
		{
			AddExecutionStep(new ExecutionStep("Seed", new object[] { seed }));
		}

		public void SeedWithClock()
		{
			AddExecutionStep(new ExecutionStep("SeedWithClock", new object[0]));
		}

		public int Next(int inf, int sup)
		{
			// With no callback, Next(3, 9) returns 3.
			int result = nextIntIntCallBack_ == null ? inf : nextIntIntCallBack_(inf, sup);
			AddExecutionStep(new ExecutionStep("Next", new object[] { inf, sup }, result));
			return result;
		}
	}
}

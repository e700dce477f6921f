// Stand-in for NUnit 2.x's RepeatedTest (NUnit.Framework.Extensions), which NUnit 3 dropped:
// a test run the given number of times, failing on the first failed run.
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal.Commands;

namespace NUnit.Framework.Extensions
{
	[System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class RepeatedTestAttribute : TestAttribute, IRepeatTest
	{
		private readonly int m_count;

		public RepeatedTestAttribute(int count)
		{
			m_count = count;
		}

		public TestCommand Wrap(TestCommand command)
		{
			return new RepeatAttribute.RepeatedTestCommand(command, m_count);
		}
	}
}

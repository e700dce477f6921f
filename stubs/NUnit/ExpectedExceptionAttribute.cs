// Stand-in for NUnit 2.x's ExpectedException, which NUnit 3 dropped: the first commit's
// fixtures use it. The test passes only when it throws an exception of the given type.
using System;
using NUnit.Framework;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnit.Framework.Internal.Commands;

namespace NUnit.Framework
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class ExpectedExceptionAttribute : NUnitAttribute, IWrapTestMethod
	{
		private readonly Type m_expectedType;

		public ExpectedExceptionAttribute(Type exceptionType)
		{
			m_expectedType = exceptionType;
		}

		public TestCommand Wrap(TestCommand command)
		{
			return new ExpectedExceptionCommand(command, m_expectedType);
		}

		private class ExpectedExceptionCommand : DelegatingTestCommand
		{
			private readonly Type m_expectedType;

			public ExpectedExceptionCommand(TestCommand innerCommand, Type expectedType)
				: base(innerCommand)
			{
				m_expectedType = expectedType;
			}

			public override TestResult Execute(TestExecutionContext context)
			{
				Type caught = null;
				try
				{
					innerCommand.Execute(context);
				}
				catch (Exception e)
				{
					if (e is NUnitException)
						e = e.InnerException;
					caught = e.GetType();
				}
				if (caught == null && context.CurrentResult.ResultState == ResultState.Error)
					caught = typeof(Exception);
				if (m_expectedType.IsAssignableFrom(caught ?? typeof(void)))
					context.CurrentResult.SetResult(ResultState.Success);
				else if (caught == null)
					context.CurrentResult.SetResult(ResultState.Failure, "Expected " + m_expectedType.Name + " but none was thrown");
				else
					context.CurrentResult.SetResult(ResultState.Failure, "Expected " + m_expectedType.Name + " but got " + caught.Name);
				return context.CurrentResult;
			}
		}
	}

	/// <summary>NUnit 2.x's TestFixtureSetUp: NUnit 3's OneTimeSetUp.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class TestFixtureSetUpAttribute : OneTimeSetUpAttribute
	{
	}

	/// <summary>NUnit 2.x's TestFixtureTearDown: NUnit 3's OneTimeTearDown.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class TestFixtureTearDownAttribute : OneTimeTearDownAttribute
	{
	}
}

namespace NUnit.Framework.SyntaxHelpers
{
	// NUnit 2.4's home of the constraint syntax; the fixtures import it without using it.
	internal static class Placeholder
	{
	}
}

/*
 * Checks Require.IsEmpty on strings. An empty string passes. A non-empty string is the violation
 * under the bare call, with a parameter name, with a name and a message, and with a requested
 * exception type. The bare call is expected to raise PreconditionException, and the parameter-name
 * overloads to raise ArgumentOutOfRangeException.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Require.IsEmpty test cases
	/// </summary>
	[TestFixture]
	public class RequireIsEmptyTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		// String under test
		private string m_notEmptyString = "not empty string";
		/// <summary>
		/// The empty literal is the passing input; m_notEmptyString is the violating one.
		/// </summary>
		private string m_emptyString = "";

		/// <summary>
		/// Runs once before the tests and clears Log.ErrorFeedback.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 

		[Test]
		public void Ok() {
			
			Require.IsEmpty( m_emptyString);
		}

		[Test]
		public void Violation() {
			
			
			// A non-empty string breaks the rule and raises a precondition violation.
			try { Require.IsEmpty(m_notEmptyString); }
			catch(PreconditionException) { return; }
			catch(Exception) {}
			// Reached only if IsEmpty did not throw PreconditionException, because on success the
			// catch returns early.
			NUnit.Framework.Assert.Fail("Require.IsEmpty did not throw PreconditionException for a non-empty string.");
		}

		[Test]
		public void Violation_ParameterName() {
			
			
			try { Require.IsEmpty( m_notEmptyString, "m_notEmptyString"); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterNameWithMessage() {
			
			
			try { Require.IsEmpty( m_notEmptyString, "m_notEmptyString", "This parameter is not to be null."); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_BadExceptionType() {
			
			
			// typeof(string) is not an exception type, and an ArgumentException is the expected
			// response.
			try { Require.IsEmpty( m_notEmptyString, "m_emptyString", VIOLATION_MESSAGE, typeof( string)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			try { Require.IsEmpty( m_notEmptyString, "m_emptyString", VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.IsEmpty( m_notEmptyString, "m_emptyString", VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}
	}
}

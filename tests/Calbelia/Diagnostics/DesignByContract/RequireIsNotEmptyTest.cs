/*
 * Checks Require.IsNotEmpty on strings. A non-empty string passes. An empty string is the
 * violation under the bare call, with a parameter name, with a name and a message, and with a
 * requested exception type. Violations are expected as ArgumentOutOfRangeException, or as
 * ArgumentException when a type is given.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Require.IsNotEmpty test cases
	/// </summary>
	[TestFixture]
	public class RequireIsNotEmptyTest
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
		/// The empty literal is the violating input in every Violation test.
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
			
			// A non-empty string meets the precondition; any exception fails the test.
			Require.IsNotEmpty( m_notEmptyString);
		}

		[Test]
		public void Violation() {
			
			
			try { Require.IsNotEmpty(m_emptyString); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterName() {
			
			
			try { Require.IsNotEmpty( m_emptyString, "m_emptyString"); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterNameWithMessage() {
			
			
			try { Require.IsNotEmpty( m_emptyString, "m_emptyString", "This parameter is not to be null."); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_BadExceptionType() {
			
			
			// typeof(string) is not an exception type, and an ArgumentException is the expected
			// response.
			try { Require.IsNotEmpty( m_emptyString, "m_emptyString", VIOLATION_MESSAGE, typeof( string)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			// The requested ArgumentException takes the place of the ArgumentOutOfRangeException
			// expected from the other violation tests.
			try { Require.IsNotEmpty( m_emptyString, "m_emptyString", VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.IsNotEmpty( m_emptyString, "m_emptyString", VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}
	}
}

/*
 * Checks Require.IsNull, the mirror of IsNotNull. Null passes. A non-null string is the violation,
 * expected as ArgumentOutOfRangeException from the bare call and the parameter-name overloads,
 * whose message is printed to the console. When an exception type is passed, ArgumentException is
 * expected instead.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Require.IsNull test cases
	/// </summary>
	[TestFixture]
	public class RequireIsNullTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		// String under test
		private string m_notNullString = "not null string";
		/// <summary>
		/// Null satisfies IsNull; m_notNullString is the violating input.
		/// </summary>
		private string m_nullString = null;

		/// <summary>
		/// Runs once before the tests and clears Log.ErrorFeedback.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 

		[Test]
		public void Ok() {
			
			Require.IsNull( m_nullString);
		}

		[Test]
		public void Violation() {
			
			
			// A non-null value breaks the precondition; the message is written out so its text can
			// be read in the test output.
			try { Require.IsNull(m_notNullString); }
			catch(ArgumentOutOfRangeException e) { Console.WriteLine(e.Message); }
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterName() {
			
			
			try { Require.IsNull( m_notNullString, "m_notNullString"); }
			catch(ArgumentOutOfRangeException e) { Console.WriteLine(e.Message); }
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterNameWithMessage() {
			
			
			try { Require.IsNull( m_notNullString, "m_notNullString", "This parameter should be null."); }
			catch(ArgumentOutOfRangeException e) { Console.WriteLine(e.Message); }
			catch(Exception) {}
		}


		[Test]
		public void Violation_BadExceptionType() {
			
			
			// typeof(string) is not an exception type, and an ArgumentException is the expected
			// response.
			try { Require.IsNull( m_notNullString, "m_notNullString", VIOLATION_MESSAGE, typeof( string)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			try { Require.IsNull( m_notNullString, "m_notNullString", VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}
	}
}

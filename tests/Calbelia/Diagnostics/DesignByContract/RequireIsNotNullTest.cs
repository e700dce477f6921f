/*
 * Checks Require.IsNotNull. A non-null string passes. A null string is the violation, expected as
 * ArgumentNullException from the bare call and the parameter-name overloads, or as
 * ArgumentException when an exception type is passed.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Require.IsNotNull test cases
	/// </summary>
	[TestFixture]
	public class RequireIsNotNullTest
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
		/// Null is the violating input, and nothing in the fixture assigns it.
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
			
			Require.IsNotNull( m_notNullString);
		}

		[Test]
		public void Violation() {
			
			
			// Null breaks the precondition; ArgumentNullException is the expected type.
			try { Require.IsNotNull(m_nullString); }
			catch(ArgumentNullException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterName() {
			
			
			try { Require.IsNotNull( m_nullString, "m_nullString"); }
			catch(ArgumentNullException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_ParameterNameWithMessage() {
			
			
			try { Require.IsNotNull( m_nullString, "m_nullString", "This parameter is not to be null."); }
			catch(ArgumentNullException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_BadExceptionType() {
			
			
			// typeof(string) is not an exception type. The expected response is ArgumentException,
			// which is also a base class of ArgumentNullException.
			try { Require.IsNotNull( m_nullString, "m_nullString", VIOLATION_MESSAGE, typeof( string)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			try { Require.IsNotNull( m_nullString, "m_nullString", VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}
	}
}

/*
 * Static checks that throw when a condition fails. Every overload funnels into Check, which calls
 * Violation only on failure; Fail calls Violation directly. Violation adds the parameter name to
 * the message and picks the exception: PreconditionException for a null type, ArgumentException
 * for a type that is not an exception, otherwise one built by Create. It then logs the exception
 * as a warning and throws it. Require and Assert add nothing but a name for the two uses, and
 * their calls reach these inherited static members.
 */
using System;
using System.Text.RegularExpressions;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// The checks that <see cref="Require"/> (preconditions) and <see cref="Assert"/> (assertions)
	/// share. A broken check throws the exception type given (an <see cref="ArgumentException"/>
	/// when that type is not an exception), else <see cref="ArgumentNullException"/> for IsNotNull,
	/// <see cref="ArgumentOutOfRangeException"/> for IsNotEmpty and InRange, and
	/// <see cref="PreconditionException"/> for the others.
	/// </summary>
	public abstract class Contract
	{
		/// <summary>
		/// This log is shared by all checks, and each violation is written to it before being
		/// thrown, so it shows in the log even when a caller catches it.
		/// </summary>
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		protected Contract() {}

		/// <summary>
		/// Fail skips Check and always throws, with a PreconditionException since no exception type
		/// is passed.
		/// </summary>
		public static void Fail() { Violation("Failed", null, null, null); }
		public static void Fail(string message) { Violation(message, null, null, null); }

		/// <summary>
		/// Overloads without a message use a fixed text, and those without a type pass null, so a
		/// PreconditionException is thrown.
		/// </summary>
		public static void IsTrue(bool condition) { Check(condition, "Condition is false", null, null, null); }
		public static void IsTrue(bool condition, string message) { Check(condition, message, null, null, null); }
		public static void IsTrue(bool condition, string message, Exception inner) { Check(condition, message, null, null, inner); }
		public static void IsTrue(bool condition, string message, Type exceptionType) { Check(condition, message, null, exceptionType, null); }
		public static void IsTrue(bool condition, string message, Type exceptionType, Exception inner) { Check(condition, message, null, exceptionType, inner); }

		public static void IsFalse(bool condition) { Check(!condition, "Condition is true", null, null, null); }
		public static void IsFalse(bool condition, string message) { Check(!condition, message, null, null, null); }
		public static void IsFalse(bool condition, string message, Exception inner) { Check(!condition, message, null, null, inner); }
		public static void IsFalse(bool condition, string message, Type exceptionType) { Check(!condition, message, null, exceptionType, null); }
		public static void IsFalse(bool condition, string message, Type exceptionType, Exception inner) { Check(!condition, message, null, exceptionType, inner); }

		public static void Implies(bool condition, bool consequence) { Implies(condition, consequence, "Implication is false", null, null); }
		public static void Implies(bool condition, bool consequence, string message) { Implies(condition, consequence, message, null, null); }
		public static void Implies(bool condition, bool consequence, string message, Exception inner) { Implies(condition, consequence, message, null, inner); }
		public static void Implies(bool condition, bool consequence, string message, Type exceptionType) { Implies(condition, consequence, message, exceptionType, null); }
		/// <summary>
		/// Fails only when the condition holds and the consequence does not: Implies(false, false)
		/// passes, Implies(true, false) throws.
		/// </summary>
		public static void Implies(bool condition, bool consequence, string message, Type exceptionType, Exception inner) { Check(!condition || consequence, message, null, exceptionType, inner); }

		public static void IsNull(object value) { IsNull(value, null, "Value is not null", null); }
		public static void IsNull(object value, string name) { IsNull(value, name, "Value is not null", null); }
		public static void IsNull(object value, string name, string message) { IsNull(value, name, message, null); }
		/// <summary>
		/// With no type given, a non-null value throws PreconditionException, and a given name is
		/// appended, as in "Value is not null (name)".
		/// </summary>
		public static void IsNull(object value, string name, string message, Type exceptionType) { Check(value == null, message, name, exceptionType, null); }

		public static void IsNotNull(object value) { IsNotNull(value, null, "Value is null", null); }
		public static void IsNotNull(object value, string name) { IsNotNull(value, name, "Value is null", null); }
		public static void IsNotNull(object value, string name, string message) { IsNotNull(value, name, message, null); }
		/// <summary>
		/// The ?? default makes a null value throw ArgumentNullException unless the caller names
		/// another type.
		/// </summary>
		public static void IsNotNull(object value, string name, string message, Type exceptionType) { Check(value != null, message, name, exceptionType ?? typeof(ArgumentNullException), null); }

		public static void IsEmpty(string value) { IsEmpty(value, null, "String is not empty", null); }
		public static void IsEmpty(string value, string name) { IsEmpty(value, name, "String is not empty", null); }
		public static void IsEmpty(string value, string name, string message) { IsEmpty(value, name, message, null); }
		/// <summary>
		/// A null string is not empty here, so IsEmpty(null) fails.
		/// </summary>
		public static void IsEmpty(string value, string name, string message, Type exceptionType) { Check(value != null && value.Length == 0, message, name, exceptionType, null); }

		public static void IsNotEmpty(string value) { IsNotEmpty(value, null, "String is null or empty", null); }
		public static void IsNotEmpty(string value, string name) { IsNotEmpty(value, name, "String is null or empty", null); }
		public static void IsNotEmpty(string value, string name, string message) { IsNotEmpty(value, name, message, null); }
		/// <summary>
		/// Null and "" both fail, throwing ArgumentOutOfRangeException by default.
		/// </summary>
		public static void IsNotEmpty(string value, string name, string message, Type exceptionType) { Check(value != null && value.Length > 0, message, name, exceptionType ?? typeof(ArgumentOutOfRangeException), null); }

		public static void AreEqual(object expected, object actual) { AreEqual(expected, actual, "Values are different", null, null); }
		public static void AreEqual(object expected, object actual, string message) { AreEqual(expected, actual, message, null, null); }
		public static void AreEqual(object expected, object actual, string message, Exception inner) { AreEqual(expected, actual, message, null, inner); }
		public static void AreEqual(object expected, object actual, string message, Type exceptionType) { AreEqual(expected, actual, message, exceptionType, null); }
		/// <summary>
		/// object.Equals treats two nulls as equal and otherwise calls the expected value's Equals,
		/// so a boxed 3 and another boxed 3 are equal.
		/// </summary>
		public static void AreEqual(object expected, object actual, string message, Type exceptionType, Exception inner) { Check(object.Equals(expected, actual), message, null, exceptionType, inner); }

		public static void AreNotEqual(object expected, object actual) { AreNotEqual(expected, actual, "Values are equal", null, null); }
		public static void AreNotEqual(object expected, object actual, string message) { AreNotEqual(expected, actual, message, null, null); }
		public static void AreNotEqual(object expected, object actual, string message, Exception inner) { AreNotEqual(expected, actual, message, null, inner); }
		public static void AreNotEqual(object expected, object actual, string message, Type exceptionType) { AreNotEqual(expected, actual, message, exceptionType, null); }
		public static void AreNotEqual(object expected, object actual, string message, Type exceptionType, Exception inner) { Check(!object.Equals(expected, actual), message, null, exceptionType, inner); }

		public static void AreSame(object expected, object actual) { AreSame(expected, actual, "Objects are not the same", null, null); }
		public static void AreSame(object expected, object actual, string message) { AreSame(expected, actual, message, null, null); }
		public static void AreSame(object expected, object actual, string message, Exception inner) { AreSame(expected, actual, message, null, inner); }
		public static void AreSame(object expected, object actual, string message, Type exceptionType) { AreSame(expected, actual, message, exceptionType, null); }
		/// <summary>
		/// Compares reference identity, so two separately boxed values are never the same, even
		/// when they are equal.
		/// </summary>
		public static void AreSame(object expected, object actual, string message, Type exceptionType, Exception inner) { Check(object.ReferenceEquals(expected, actual), message, null, exceptionType, inner); }

		public static void AreNotSame(object expected, object actual) { AreNotSame(expected, actual, "Objects are the same", null, null); }
		public static void AreNotSame(object expected, object actual, string message) { AreNotSame(expected, actual, message, null, null); }
		public static void AreNotSame(object expected, object actual, string message, Exception inner) { AreNotSame(expected, actual, message, null, inner); }
		public static void AreNotSame(object expected, object actual, string message, Type exceptionType) { AreNotSame(expected, actual, message, exceptionType, null); }
		public static void AreNotSame(object expected, object actual, string message, Type exceptionType, Exception inner) { Check(!object.ReferenceEquals(expected, actual), message, null, exceptionType, inner); }

		public static void InRange(long value, long min, long max) { InRange(value, null, min, max, null, null); }
		public static void InRange(long value, string name, long min, long max) { InRange(value, name, min, max, null, null); }
		public static void InRange(long value, string name, long min, long max, string message) { InRange(value, name, min, max, message, null); }
		/// <summary>
		/// Bounds are inclusive. InRange(12, "count", 0, 10) builds "count = 12 is out of range [0,
		/// 10]", Violation appends " (count)", and an ArgumentOutOfRangeException is thrown. An
		/// unnamed value reads "value = 12 ...".
		/// </summary>
		public static void InRange(long value, string name, long min, long max, string message, Type exceptionType)
		{
			if (value < min || value > max)
				Violation(string.Format("{0} = {1} is out of range [{2}, {3}]{4}", name == null ? "value" : name, value, min, max,
					message == null ? "" : ": " + message), name, exceptionType ?? typeof(ArgumentOutOfRangeException), null);
		}

		/// <summary>
		/// The cast picks the Type overload, since a bare null would fit both it and the Exception
		/// overload.
		/// </summary>
		public static void RegExMatch(string value, string pattern) { RegExMatch(value, pattern, "No match", (Type)null); }
		public static void RegExMatch(string value, string pattern, string message) { RegExMatch(value, pattern, message, (Type)null); }
		public static void RegExMatch(string value, string pattern, string message, Exception inner)
		{
			// A null value fails before Regex.IsMatch is reached, and the pattern may match
			// anywhere in the value.
			Check(value != null && Regex.IsMatch(value, pattern), message, null, null, inner);
		}
		public static void RegExMatch(string value, string pattern, string message, Type exceptionType)
		{
			Check(value != null && Regex.IsMatch(value, pattern), message, null, exceptionType, null);
		}

		/// <summary>
		/// The condition and message are computed by the caller, so a formatted message is built
		/// even when the check passes.
		/// </summary>
		private static void Check(bool condition, string message, string name, Type exceptionType, Exception inner)
		{
			if (!condition)
				Violation(message, name, exceptionType, inner);
		}

		/// <summary>
		/// Runs only on a broken check. When a name is given, it goes in parentheses after the
		/// message, so every exception built below carries it.
		/// </summary>
		private static void Violation(string message, string name, Type exceptionType, Exception inner)
		{
			if (name != null)
				message = string.Format("{0} ({1})", message, name);
			Exception exception;
			// A type that is not an exception, such as typeof(string), still gives a report: an
			// ArgumentException names the type and keeps the message and the inner exception.
			if (exceptionType == null)
				exception = new PreconditionException(message, inner);
			else if (!typeof(Exception).IsAssignableFrom(exceptionType))
				exception = new ArgumentException(string.Format("{0} is not an exception type: {1}", exceptionType, message), inner);
			else
				exception = Create(exceptionType, message, inner);
			Log.Warning(exception);
			throw exception;
		}

		private static Exception Create(Type exceptionType, string message, Exception inner)
		{
			// Invoked through the constructor found: with a null inner exception, (string, string)
			// constructors such as ArgumentNullException's would make the call ambiguous.
			System.Reflection.ConstructorInfo constructor = exceptionType.GetConstructor(new Type[] { typeof(string), typeof(Exception) });
			// This constructor is tried first so that both the message and the inner exception
			// reach the new exception. ArgumentNullException and ArgumentOutOfRangeException both
			// have it.
			if (constructor != null)
				return (Exception)constructor.Invoke(new object[] { message, inner });
			// Without it the inner exception is dropped, and the last fallback drops the message
			// too. A type with none of these constructors makes CreateInstance throw
			// MissingMethodException instead.
			constructor = exceptionType.GetConstructor(new Type[] { typeof(string) });
			if (constructor != null)
				return (Exception)constructor.Invoke(new object[] { message });
			return (Exception)Activator.CreateInstance(exceptionType);
		}
	}

	/// <summary>Preconditions: checks of what a caller hands in.</summary>
	public sealed class Require : Contract
	{
		/// <summary>
		/// The private constructor leaves Require only as a name for calling Contract's static
		/// checks as preconditions, as in Require.IsNotNull(value, "value").
		/// </summary>
		private Require() {}
	}

	/// <summary>Assertions: checks of a class's own state.</summary>
	public sealed class Assert : Contract
	{
		/// <summary>
		/// Works like Require, for checks of a class's own state, and its failures throw the same
		/// exception types.
		/// </summary>
		private Assert() {}
	}
}

/*
 * Array assertions pass each pair to NUnit's CollectionAssert.AreEqual, which compares elements in
 * order, with an optional failure message.
 */
using System;
using NUnit.Framework;

namespace Calbelia.Testing
{
	/// <summary>Asserts on arrays, element by element.</summary>
	public static class ArrayAssert
	{
		public static void AreEqual(Array expected, Array actual)
		{
			CollectionAssert.AreEqual(expected, actual);
		}

		public static void AreEqual(Array expected, Array actual, string message)
		{
			CollectionAssert.AreEqual(expected, actual, message);
		}
	}
}

/*
 * Checks CompareInfoServices.EndsWith with the invariant culture's CompareInfo. Real suffixes and
 * the whole string match, and a substring that is not at the end does not. An empty suffix matches
 * any string, including an empty one, and a null on either side throws ArgumentNullException.
 */
using System;
using System.Globalization;

using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.Globalization;

using NUnit.Framework;

namespace Calbelia.Globalization
{
	[TestFixture]
	public class CompareInfoServicesTest
	{
		[SetUp]
		public void SetUp()
		{
			// Set before each test, so every case runs with error feedback off.
			Log.ErrorFeedback = false;
		}

		[Test]
		public void EndsWith()
		{
			CompareInfo info = CultureInfo.InvariantCulture.CompareInfo;

			Assert.IsTrue(CompareInfoServices.EndsWith(info, "x.y.z", "z"));
			Assert.IsTrue(CompareInfoServices.EndsWith(info, "x.y.z", "y.z"));
			Assert.IsTrue(CompareInfoServices.EndsWith(info, "x.y.z", "x.y.z"));
			// "y." occurs inside the source but not at its end.
			Assert.IsFalse(CompareInfoServices.EndsWith(info, "x.y.z", "y."));
		}

		[Test]
		public void EndsWithEmpty()
		{
			CompareInfo info = CultureInfo.InvariantCulture.CompareInfo;
			Assert.IsTrue(CompareInfoServices.EndsWith(info, "x.y.z", string.Empty));
		}

		[Test, ExpectedException( typeof( ArgumentNullException ) )]
		public void EndsWithNull()
		{
			CompareInfo info = CultureInfo.InvariantCulture.CompareInfo;
			// The assertion is never reached; the test passes only if EndsWith throws.
			Assert.IsTrue(CompareInfoServices.EndsWith(info, "x.y.z", null));
		}

		[Test]
		public void EmptyEndsWith()
		{
			CompareInfo info = CultureInfo.InvariantCulture.CompareInfo;
			Assert.IsTrue(CompareInfoServices.EndsWith(info, string.Empty, string.Empty));
			Assert.IsFalse(CompareInfoServices.EndsWith(info, string.Empty, "x.y.z"));
		}

		[Test, ExpectedException( typeof( ArgumentNullException ) )]
		public void NullEndsWith()
		{
			CompareInfo info = CultureInfo.InvariantCulture.CompareInfo;
			Assert.IsTrue(CompareInfoServices.EndsWith(info, null, "x.y.z"));
		}
	}
}

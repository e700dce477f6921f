/*
 * Checks the array helpers: equality and its inverse over null, empty, equal and differing arrays
 * of bytes and ints, in-place swapping of elements by index, and shuffling driven by an injected
 * random generator. The shuffle test uses a mock whose callback fixes every draw, which makes the
 * shuffled order deterministic and lets an exact result be asserted.
 */
using Calbelia;
using Calbelia.Testing;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Collections
{
	[TestFixture]
	public class ArrayServicesTest
	{
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}

		[SetUp]
		public void SetUp() 
		{
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void ByteArray_AreEqualBothNull()
		{
			byte[] array1 = null;
			byte[] array2 = null;
			// Two null arrays count as equal, while a null and a non-null array do not, even when
			// the non-null one is empty as in AreEqualOneNull.
			Assert.IsTrue(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void ByteArray_AreEqualOneNull()
		{
			byte[] array1 = new byte[]{0, 1, 2, 3};
			byte[] array2 = null;
			Assert.IsFalse(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void ByteArray_AreEqual()
		{
			byte[] array1 = new byte[]{0, 1, 2, 3};

			byte[] array2 = new byte[]{0, 1, 2, 3};

			Assert.IsTrue(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void ByteArray_AreNotSame_LengthDiffer()
		{
			byte[] array1 = new byte[]{0, 1, 2, 3};

			byte[] array2 = new byte[]{0, 1, 2};

			// Arrays that share a prefix still differ when their lengths differ.
			Assert.IsFalse(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void ByteArray_AreNotSame_ElementsDiffer()
		{
			byte[] array1 = new byte[]{0, 1, 2, 3};

			byte[] array2 = new byte[]{0, 1, 2, 4};

			Assert.IsFalse(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void AreEqualBothNull()
		{
			byte[] array1 = null;
			byte[] array2 = null;
			Assert.IsTrue(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void AreEqualOneNull()
		{
			int[] array1 = new int[]{};
			int[] array2 = null;
			Assert.IsFalse(ArrayServices.AreEqual(array1, array2));
		}

		[Test]
		public void AreEqualEmptyArrays()
		{
			int[] array1 = new int[]{};

			int[] array2 = new int[]{};

			Assert.IsTrue(ArrayServices.AreEqual(array1, array2));
			// AreNotEqual is checked to be the exact negation of AreEqual in each of these
			// int-array cases.
			Assert.IsFalse(ArrayServices.AreNotEqual(array1, array2));
		}

		[Test]
		public void AreEqualTwoElementArrays()
		{
			int[] array1 = new int[]{1, 2};

			int[] array2 = new int[]{1, 2};

			Assert.IsTrue(ArrayServices.AreEqual(array1, array2));
			Assert.IsFalse(ArrayServices.AreNotEqual(array1, array2));
		}

		[Test]
		public void AreNotEqual_LengthDiffer()
		{
			int[] array1 = new int[]{1, 2};

			int[] array2 = new int[]{1};

			Assert.IsFalse(ArrayServices.AreEqual(array1, array2));
			Assert.IsTrue(ArrayServices.AreNotEqual(array1, array2));
		}

		[Test]
		public void AreNotEqual_ElementsDiffer()
		{
			int[] array1 = new int[]{1, 2};

			int[] array2 = new int[]{1, 3};

			Assert.IsFalse(ArrayServices.AreEqual(array1, array2));
			Assert.IsTrue(ArrayServices.AreNotEqual(array1, array2));
		}

		[Test]
		public void SwapOneElementArray()
		{
			int[] array = new int[] { 1 };

			// Swapping an index with itself leaves the array unchanged.
			ArrayServices.Swap(array, 0, 0);

			ArrayAssert.AreEqual(new int[] { 1 }, array);
		}

		[Test]
		public void SwapTwoElementArray()
		{
			int[] array = new int[] { 1, 2 };

			ArrayServices.Swap(array, 0, 1);

			ArrayAssert.AreEqual(new int[] { 2, 1 }, array);
		}

		[Test]
		public void SwapMultipleElementArray()
		{
			int[] array = new int[] { 1, 2, 3, 4, 5 };

			// Swapping the outer pair and then the inner pair reverses the array: {1,2,3,4,5}
			// becomes {5,2,3,4,1}, then {5,4,3,2,1}, and the middle element is never touched.
			ArrayServices.Swap(array, 0, 4);
			ArrayServices.Swap(array, 1, 3);

			ArrayAssert.AreEqual(new int[] { 5, 4, 3, 2, 1 }, array);
		}

		[Test]
		public void Shuffle()
		{
			IRandomGenerator random = new MockRandomGenerator();
			MockRandomGenerator controller = random as MockRandomGenerator;

			int[] array = { 1, 2, 3 };

			// Every draw returns the upper bound it is given, so shuffling {1,2,3} must yield
			// {3,1,2}.
			controller.NextIntIntCallBack = new MockRandomGenerator.NextIntIntDelegate(RandomNext);

			ArrayServices.Shuffle(array, random);

			ArrayAssert.AreEqual(new int[] { 3, 1, 2 }, array);
		}

		/// <summary>
		/// Callback for the mock: it ignores the lower bound and returns the upper one.
		/// </summary>
		private int RandomNext(int inf, int sup)
		{
			return sup;
		}
	}
}

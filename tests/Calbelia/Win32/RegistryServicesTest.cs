/*
 * Checks RegistryServices.TreeEquals and CopyTree on keys named 1 and 2 under the current user
 * hive. TreeEquals is expected to hold for two empty trees, for a tree compared with itself and
 * for two trees built alike. It is expected to fail when one value is missing. CopyTree is
 * expected to return the new destination key holding a copy equal to the source. It should reject
 * an empty subkey path, a base key that is not a hive, and a destination inside the source.
 */
using Microsoft.Win32;
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for RegistryServices
	/// </summary>
	[TestFixture]
	public class RegistryServicesTest
	{
		[SetUp]
		public void SetUp()
		{
		}

		[TearDown]
		public void TearDown()
		{
		}

		/// <summary>
		/// Builds two subkeys, 11 and 12, with two string values each, plus two string values on
		/// the given key itself.
		/// </summary>
		private void CreateTree(RegistryKey k1)
		{
			RegistryKey k11 = k1.CreateSubKey(@"11\");
			RegistryKey k12 = k1.CreateSubKey(@"12\");
			k1.SetValue("n11", "v11");
			k1.SetValue("n12", "v12");
			k11.SetValue("n111", "v111");
			k11.SetValue("n112", "v112");
			k12.SetValue("n121", "v121");
			k12.SetValue("n122", "v122");
		}

		private void CreateTree1(RegistryKey k1)
		{
			k1.SetValue("n11", "v11");
			k1.SetValue("n12", "v12");
		}

		/// <summary>
		/// Same as CreateTree but without n122 on subkey 12, so the two trees differ by a single
		/// value.
		/// </summary>
		private void CreateTree2(RegistryKey k1)
		{
			RegistryKey k11 = k1.CreateSubKey(@"11\");
			RegistryKey k12 = k1.CreateSubKey(@"12\");
			k1.SetValue("n11", "v11");
			k1.SetValue("n12", "v12");
			k11.SetValue("n111", "v111");
			k11.SetValue("n112", "v112");
			k12.SetValue("n121", "v121");
		}

		[Test]
		public void TreeEqualsEmptyTrees()
		{
			RegistryKey k1 = Registry.CurrentUser.CreateSubKey(@"1\");
			RegistryKey k2 = Registry.CurrentUser.CreateSubKey(@"2\");
			Assert.IsTrue(RegistryServices.TreeEquals(k1, k2));
			Registry.CurrentUser.DeleteSubKeyTree(@"1\");
			Registry.CurrentUser.DeleteSubKeyTree(@"2\");
		}

		[Test]
		public void TreeEqualsIdentity()
		{
			RegistryKey k1 = Registry.CurrentUser.CreateSubKey(@"1\");
			CreateTree(k1);
			Assert.IsTrue(RegistryServices.TreeEquals(k1, k1));
			Registry.CurrentUser.DeleteSubKeyTree(@"1\");
		}

		[Test]
		public void TreeEqualsSameTrees()
		{
			RegistryKey k1 = Registry.CurrentUser.CreateSubKey(@"1\");
			RegistryKey k2 = Registry.CurrentUser.CreateSubKey(@"2\");
			CreateTree(k1);
			CreateTree(k2);
			Assert.IsTrue(RegistryServices.TreeEquals(k1, k2));
			Registry.CurrentUser.DeleteSubKeyTree(@"1\");
			Registry.CurrentUser.DeleteSubKeyTree(@"2\");
		}

		[Test]
		public void TreeEqualsDifferentTrees()
		{
			RegistryKey k1 = Registry.CurrentUser.CreateSubKey(@"1\");
			RegistryKey k2 = Registry.CurrentUser.CreateSubKey(@"2\");
			CreateTree(k1);
			CreateTree2(k2);
			Assert.IsFalse(RegistryServices.TreeEquals(k1, k2));
			Registry.CurrentUser.DeleteSubKeyTree(@"1\");
			Registry.CurrentUser.DeleteSubKeyTree(@"2\");
		}

		[Test, ExpectedException(typeof (System.ArgumentException))]
		public void CopyTreeSrcSubkeyEmpty()
		{
			// Both subkey paths are empty, and the call is expected to raise ArgumentException.
			RegistryServices.CopyTree(Registry.CurrentUser, string.Empty, Registry.CurrentUser, string.Empty);
		}

		[Test, ExpectedException(typeof(System.ArgumentException))]
		public void CopyTreeDstSubkeyEmpty()
		{
			RegistryServices.CopyTree(Registry.CurrentUser, @"1", Registry.CurrentUser, string.Empty);
		}

		[Test, ExpectedException(typeof(System.ArgumentException))]
		public void CopyTreeSrcNotHive()
		{
			// Key 1 is passed as the source base, which is not a hive, so the call is expected to
			// throw ArgumentException.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"1");
			try
			{
				RegistryServices.CopyTree(key, @"1", Registry.CurrentUser, @"2");
			}
			finally
			{
				// This runs in finally so key 1 is removed even when the expected exception ends
				// the test.
				Registry.CurrentUser.DeleteSubKeyTree(@"1");
			}
		}

		[Test, ExpectedException(typeof(System.ArgumentException))]
		public void CopyTreeDstNotHive()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"1");
			try
			{
				RegistryServices.CopyTree(Registry.CurrentUser, @"1", key, @"2");
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"1");
			}
		}

		[Test]
		public void CopyTree()
		{
			RegistryKey k1 = Registry.CurrentUser.CreateSubKey(@"1");
			CreateTree(k1);
			RegistryKey k2 = RegistryServices.CopyTree(Registry.CurrentUser, @"1", Registry.CurrentUser, @"2");
			// CopyTree returns the destination key, so comparing it with the source checks the
			// whole copied tree.
			Assert.IsTrue(RegistryServices.TreeEquals(k1, k2));
			Registry.CurrentUser.DeleteSubKeyTree(@"1");
			Registry.CurrentUser.DeleteSubKeyTree(@"2");
		}

		[Test, ExpectedException(typeof(System.ArgumentException))]
		public void CopyTreeEmbedded()
		{
			RegistryKey k1 = Registry.CurrentUser.CreateSubKey(@"1");
			CreateTree(k1);
			try
			{
				// The destination 1\2 lies inside the source 1, so the copy is expected to be
				// rejected.
				RegistryServices.CopyTree(Registry.CurrentUser, @"1", Registry.CurrentUser, @"1\2");
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"1");
			}
		}
	}
}

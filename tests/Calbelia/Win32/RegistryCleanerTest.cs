/*
 * Checks RegistryCleaner against real keys named 1\2\3 under the current user hive. Deleting an
 * empty key, or the last value of a key, should also remove every ancestor left empty, up to and
 * including key 1.
 */
using Microsoft.Win32;
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for RegistryCleaner
	/// </summary>
	[TestFixture]
	public class RegistryCleanerTest
	{
		[SetUp]
		public void SetUp()
		{
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void DeleteEmptyKey()
		{
			Registry.CurrentUser.CreateSubKey(@"1\2\3\");
			RegistryCleaner.DeleteEmptyKey(Registry.CurrentUser, @"1\2\");
			// Key 1 survives because key 2 still holds subkey 3.
			Assert.IsNotNull(Registry.CurrentUser.OpenSubKey(@"1\", false));
			RegistryCleaner.DeleteEmptyKey(Registry.CurrentUser, @"1\2\3\");
			Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"1\", false));

			Registry.CurrentUser.CreateSubKey(@"1\2\3\");
			// A path that does not exist still prunes the empty chain above it.
			RegistryCleaner.DeleteEmptyKey(Registry.CurrentUser, @"1\2\3\4\");
			Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"1\", false));
		}

		[Test]
		public void DeleteValue()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"1\2\3\");
			key.SetValue("x", 0);
			key.SetValue("y", 1);

			RegistryCleaner.DeleteValue(Registry.CurrentUser, @"1\2\3\", "x");
			// Value y keeps key 3 non-empty, so nothing above it is removed.
			Assert.IsNotNull(Registry.CurrentUser.OpenSubKey(@"1\", false));

			RegistryCleaner.DeleteValue(Registry.CurrentUser, @"1\2\3\", "y");
			Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"1\", false));
		}

		[Test]
		public void DeleteKey()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"1\2\3\");
			key.SetValue("x", 0);
			key.SetValue("y", 1);

			RegistryCleaner.DeleteKey(Registry.CurrentUser, @"1\2\3\", true);
			Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"1\", false));
		}
	}
}

/*
 * Checks saving a ProductId to the common settings stores and reading it back through
 * ProductId.Current. SetUp and TearDown delete the common settings file, and TearDown also resets
 * ProductId.Current to null. Each test therefore starts with no saved id, which
 * DefaultInstanceNull relies on. The registry test inspects raw values under the Product subkey.
 * The file tests check that the file appears and that ProductId.Current then equals the saved id.
 */
using System.IO;
using NUnit.Framework;
using Microsoft.Win32;
using Calbelia.Win32;

using Calbelia.Diagnostics.Log;

using Calbelia.IO;
using Calbelia.Properties;

namespace Calbelia.Profile
{
	/// <summary>
	/// Test for ProductId
	/// </summary>
	[TestFixture()]
	public class ProductIdTest
	{
		#region SetUp and TearDown

		[SetUp]
		public void SetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback=false;

			// prophylactically delete current file
			File.Delete(CommonFileProfile.Path);
		}

		[TearDown]
		public void TearDown()
		{
			// restore default
			ProductId.Current=null;

			// Removes the common settings file and checks that none is left behind.
			File.Delete(CommonFileProfile.Path);
			Assert.IsFalse(File.Exists(CommonFileProfile.Path));
		}

		#endregion


		#region Tests

		[Test]
		public void DefaultInstanceNull()
		{
			ProductId productId = ProductId.Current;

			Assert.IsNull(productId, "productId should be null");
		}

		[Test]
		public void SaveToRegistry()
		{
			ProductId productId1 = BaseTest.ProductId1;

			// save instance to registry
			productId1.SaveTo(ProfileRepository.CommonSettingsRegistry);

			// read back
			RegistryProfileId commonSettingsRegistry = CommonRegistryProfileId;
			// Reads the raw values back through RegistryKey rather than through the profile, so
			// the on-disk layout is what gets checked.
			Check(commonSettingsRegistry.Hive, commonSettingsRegistry.RootKey, productId1);
		}


		[Test]
		public void SaveToFileProfile()
		{
			FileProfile commonSettingsFile = CommonFileProfile;
			ProductId productId1 = BaseTest.ProductId1;

			productId1.SaveTo(commonSettingsFile);
			Assert.IsTrue(File.Exists(commonSettingsFile.Path));

			ProductId productIdCurrent = ProductId.Current;
			Assert.IsNotNull(productIdCurrent, "productId should not be null");

			// Equality between the saved id and the one loaded back through Current.
			Assert.AreEqual(productId1, productIdCurrent);
		}


		[Test]
		public void Save()
		{
			ProductId productId1 = BaseTest.ProductId1;

			// The parameterless Save is expected to write to the common settings file, as the
			// existence check below asserts.
			productId1.Save();

			Assert.IsTrue(File.Exists(CommonFileProfile.Path));

			ProductId productIdCurrent = ProductId.Current;
			Assert.IsNotNull(productIdCurrent, "productId should not be null");

			Assert.AreEqual(productId1, productIdCurrent);
		}

		#endregion


		#region Access

		private RegistryProfileId CommonRegistryProfileId
		{
			get
			{
				// With the as cast, a non-registry id yields null rather than an exception.
				return ProfileRepository.CommonSettingsRegistry.CurrentUser.Id as RegistryProfileId;
			}
		}

		private FileProfile CommonFileProfile
		{
			get
			{
				return ProfileRepository.CommonSettingsFile as FileProfile;
			}
		}

		#endregion


		#region Checking

		private void CheckSection(RegistryKey hive, string rootKey, string section)
		{
			string subkey = RegistryTest.GetSubKeyName(rootKey, section);
			Assert.IsNotNull(hive.OpenSubKey(subkey));
		}


		private void CheckEntry(RegistryKey hive, string rootKey,
			string section, string entry, string expected
		)
		{
			string subkey = RegistryTest.GetSubKeyName(rootKey, section);
			RegistryKey subkeyObj = hive.OpenSubKey(subkey);
			Assert.IsNotNull(subkeyObj);

			// The cast assumes a string value; a value of another registry type makes the cast
			// throw.
			string value = (string) subkeyObj.GetValue(entry);
			Assert.AreEqual(expected, value);
		}


		/// <summary>
		/// Expects three string values, Manufacturer, Name and SettingsVersion, under the Product
		/// section of the root key.
		/// </summary>
		private void Check(RegistryKey hive, string rootKey, ProductId productId)
		{
			CheckEntry(hive, rootKey,
				"Product", "Manufacturer", productId.Manufacturer);
			CheckEntry(hive, rootKey,
				"Product", "Name", productId.Name);
			CheckEntry(hive, rootKey,
				"Product", "SettingsVersion", productId.SettingsVersion);
		}

		#endregion


		#region Cleaning

		private void CleanSection(RegistryKey hive, string rootKey, string section)
		{
			string subkey = RegistryTest.GetSubKeyName(rootKey, section);
			RegistryCleaner.DeleteKey(hive, subkey);
		}


		private void Clean(RegistryKey hive, string rootKey)
		{
			CleanSection(hive, rootKey, "Product");
			CleanSection(hive, rootKey, "LogFile");
		}


		#endregion
	}
}

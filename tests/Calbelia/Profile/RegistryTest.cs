/*
 * Runs the shared profile suite against RegistryProfile and adds tests for empty and null root
 * keys and empty sections. The Create/Check Entries overrides bypass the profile and use
 * RegistryKey directly. GetValue tests thus read data the profile did not write, and SetValue
 * tests check the raw layout: integers as DWORD values, doubles and booleans as strings. The stack
 * overrides write current-user entries to HKEY_CURRENT_USER and machine entries to
 * HKEY_LOCAL_MACHINE under one shared subkey. Clean removes the section keys, both product root
 * keys and the loose values the empty-section tests leave.
 */
using System;
using System.Text;
using NUnit.Framework;

using Microsoft.Win32;
using Calbelia.Win32;

using Calbelia.Properties;

namespace Calbelia.Profile
{
	/// <summary>
	/// Test for RegistryPropfile
	/// </summary>
	[TestFixture()]
	public class RegistryTest : BaseTest
	{
		/// <summary>
		/// This gives "Software\Calbelia\Development\ProfileTest\1.0\" with a trailing backslash.
		/// Clean deletes this whole key.
		/// </summary>
		private static readonly string Root1			= string.Format(@"Software\{0}\{1}\{2}\", Manufacturer, ProductName, ProductVer1);
		private static readonly string Root2			= string.Format(@"Software\{0}\{1}\{2}\", Manufacturer, ProductName, ProductVer2);

		private const string EmptyRoot1					= "";


		[Test]
		public void EmptyRoot()
		{
			// With an empty root key, the sections become keys directly under the current-user
			// hive.
			RegistryProfile profile = RegistryProfile.GetCurrentUser(EmptyRoot1);

			SetValues(profile, Section1);

			CheckEntries(profile, Section1);
		}


		[Test]
		public void NullRoot()
		{
			// The cast picks the string overload, since a bare null would be ambiguous between it
			// and the ProductId overload used in EmptySection.
			RegistryProfile profile = RegistryProfile.GetCurrentUser((string)null);

			SetValues(profile, Section1);

			CheckEntries(profile, Section1);
		}


		[Test]
		public void EmptyRootEmptySection()
		{
			// An empty root and an empty section give an empty subkey name, so the values land
			// directly on the current-user hive.
			RegistryProfile profile = RegistryProfile.GetCurrentUser(EmptyRoot1);

			CheckEmpty(profile, EmptySection1);

			SetValues(profile, EmptySection1);

			CheckEntries(profile, EmptySection1);
		}


		[Test]
		public void EmptySection()
		{
			RegistryProfile profile = RegistryProfile.GetCurrentUser(ProductId1);

			CheckEmpty(profile, EmptySection1);

			SetValues(profile, EmptySection1);

			CheckEntries(profile, EmptySection1);
		}


		protected override IProfile CreateProfile(Principal principal, ProductId productId)
		{
			return new RegistryProfile(new RegistryProfileId(principal, productId));
		}


		protected override void CreateEntries(IProfile profile, string section)
		{
			// The hive and root key are taken from the profile, so the raw writes go where the
			// profile itself reads.
			RegistryKey hive = (profile as RegistryProfile).Hive;
			string subkey = GetSubKeyName((profile as RegistryProfile).RootKey, section);
			CreateEntry(hive, subkey, EmptyEntry1, DefaultValue1);
			CreateEntry(hive, subkey, StringEntry1, StringValue1);
			CreateEntry(hive, subkey, IntegerEntry1, IntegerValue1);
			CreateEntry(hive, subkey, DoubleEntry1, DoubleValue1);
			CreateEntry(hive, subkey, BooleanEntry1, BooleanValue1);
		}

		protected override void CheckEntries(IProfile profile, string section)
		{
			RegistryKey hive = (profile as RegistryProfile).Hive;
			string subkey = GetSubKeyName((profile as RegistryProfile).RootKey, section);
			CheckEntry(hive, subkey, EmptyEntry1, DefaultValue1);
			CheckEntry(hive, subkey, StringEntry1, StringValue1);
			CheckEntry(hive, subkey, IntegerEntry1, IntegerValue1);
			CheckEntry(hive, subkey, DoubleEntry1, DoubleValue1);
			CheckEntry(hive, subkey, BooleanEntry1, BooleanValue1);
		}


		protected override void CreateStackEntries(IProfile profile, string section)
		{
			// Only the top profile's root key is used, so both layers are assumed to share the
			// same subkey path under their own hives.
			IProfile topProfile = (profile as ProfileStack).TopProfile;
			string subkey=GetSubKeyName((topProfile as RegistryProfile).RootKey, section);
			CreateEntry(Registry.CurrentUser,subkey,EmptyEntry1,DefaultValue1);
			CreateEntry(Registry.LocalMachine,subkey,StringEntry1,StringValue1);
			CreateEntry(Registry.CurrentUser,subkey,IntegerEntry1,IntegerValue1);
			CreateEntry(Registry.LocalMachine,subkey,DoubleEntry1,DoubleValue1);
			CreateEntry(Registry.CurrentUser,subkey,BooleanEntry1,BooleanValue1);
		}

		protected override void CheckStackEntries(IProfile profile, string section)
		{
			IProfile topProfile = (profile as ProfileStack).TopProfile;
			string subkey=GetSubKeyName((topProfile as RegistryProfile).RootKey, section);
			CheckEntry(Registry.CurrentUser,subkey,EmptyEntry1,DefaultValue1);
			CheckEntry(Registry.LocalMachine,subkey,StringEntry1,StringValue1);
			CheckEntry(Registry.CurrentUser,subkey,IntegerEntry1,IntegerValue1);
			CheckEntry(Registry.LocalMachine,subkey,DoubleEntry1,DoubleValue1);
			CheckEntry(Registry.CurrentUser,subkey,BooleanEntry1,BooleanValue1);
		}


		protected override void Clean()
		{
			Clean(Registry.CurrentUser);
			Clean(Registry.LocalMachine);
		}

		public static string GetSubKeyName(string rootKey, string section)
		{
			// A null rootKey gives an empty builder. A backslash is added only when both parts are
			// non-empty, so ("Software\X", "_Section1") gives "Software\X\_Section1" and ("",
			// "_Section1") gives "_Section1".
			StringBuilder name = new StringBuilder(rootKey,256);
			if (section!=null)
			{
				if (name.Length>0 && section.Length>0) name.Append('\\');
				name.Append(section);
			}
			return name.ToString();
		}

		#region Checking

		private object GetValue(RegistryKey hive, string subkey, string entry)
		{
			RegistryKey subkeyObj = hive.OpenSubKey(subkey);
			// Both asserts name what is missing, so a missing key or value fails with that name
			// rather than a null cast error.
			Assert.IsNotNull(subkeyObj, "subkey {0} not found", subkey);

			object value=subkeyObj.GetValue(entry);
			Assert.IsNotNull(value, "entry {0} not found", entry);

			return value;
		}


		private void CheckEntry(RegistryKey hive, string subkey, string entry, string expected)
		{
			string value = (string) GetValue(hive, subkey, entry);
			Assert.AreEqual(expected, value);
		}


		private void CheckEntry(RegistryKey hive, string subkey, string entry, int expected)
		{
			// Integers are expected back as int, that is, as DWORD values.
			int value = (int) GetValue(hive, subkey, entry);
			Assert.AreEqual(expected, value);
		}


		private void CheckEntry(RegistryKey hive, string subkey, string entry, double expected)
		{
			// Doubles are expected as strings. RegistryKey.SetValue with an object stores a double
			// through its string form, and Double.Parse reads it back.
			string value = (string) GetValue(hive, subkey, entry);
			Assert.AreEqual(expected, Double.Parse(value));
		}


		private void CheckEntry(RegistryKey hive, string subkey, string entry, bool expected)
		{
			string value = (string) GetValue(hive, subkey, entry);
			// Booleans are likewise stored as strings such as "True" and parsed back.
			Assert.AreEqual(expected, Boolean.Parse(value));
		}
		#endregion


		#region Creating

		private RegistryKey CreateKey(RegistryKey hive, string subkey)
		{
			// CreateSubKey opens the key if it already exists, so repeated writes to one section
			// reuse it.
			RegistryKey subkeyObj = hive.CreateSubKey(subkey);
			Assert.IsNotNull(subkeyObj, "unable to create subkey {0}", subkey);

			return subkeyObj;
		}


		private void CreateEntry(RegistryKey hive, string subkey, string entry, object value)
		{
			RegistryKey subkeyObj = CreateKey(hive, subkey);
			subkeyObj.SetValue(entry, value);
		}

		#endregion


		#region Cleaning

		private void CleanValues(RegistryKey hive, string rootKey, string section)
		{
			string subkey = GetSubKeyName(rootKey, section);
			RegistryCleaner.DeleteValue(hive, subkey, EmptyEntry1);
			RegistryCleaner.DeleteValue(hive, subkey, StringEntry1);
			RegistryCleaner.DeleteValue(hive, subkey, IntegerEntry1);
			RegistryCleaner.DeleteValue(hive, subkey, DoubleEntry1);
			RegistryCleaner.DeleteValue(hive, subkey, BooleanEntry1);
		}


		private void Clean(RegistryKey hive)
		{
			// The empty-root tests create sections directly under the hive, so those keys are
			// removed at hive level.
			RegistryCleaner.DeleteKey(hive, Section1, true);
			RegistryCleaner.DeleteKey(hive, Section11, true);
			RegistryCleaner.DeleteKey(hive, Section12, true);

			RegistryCleaner.DeleteKey(hive, Root1, true);
			RegistryCleaner.DeleteKey(hive, Root2, true);

			// Values written with an empty section sit on the root key itself, or on the hive when
			// the root is empty. Deleting a key cannot reach them, so each value is deleted by
			// name.
			CleanValues(hive, EmptyRoot1, EmptySection1);
			CleanValues(hive, Root1, EmptySection1);
			CleanValues(hive, Root2, EmptySection1);
		}

		#endregion
	}
}

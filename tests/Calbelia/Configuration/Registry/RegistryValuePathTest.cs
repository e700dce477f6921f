/*
 * Checks that RegistryValuePath splits a full registry path into three parts: the RegistryKey of
 * its hive, the key path below that hive, and the final value name. Each test parses the same
 * value path under two hives and expects identical results apart from the root.
 */
using Microsoft.Win32;

using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Configuration.Registry
{
	/// <summary>
	/// Summary description for RegistryValuePathTest.
	/// </summary>
	/// 
	[TestFixture]
	public class RegistryValuePathTest
	{
		private const	string	VALUE_NAME			= "Culture";
		private const string	CULTURE				= "fr";
		/// <summary>
		/// KEY1 and KEY2 differ only in the hive name at the front, so the root comes from the
		/// first segment.
		/// </summary>
		private	static	string	KEY1				= Microsoft.Win32.Registry.LocalMachine.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + VALUE_NAME;
		private	static	string	KEY2				= Microsoft.Win32.Registry.CurrentUser.Name + '\\' + RegistryManager.DEFAULT_ROOT + '\\' + VALUE_NAME;
		
		#region TestFixture
		
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}
		
		#endregion
		#region SetUp and TearDown method
		
		[SetUp]
		public void SetUp() 
		{
		}

		[TearDown]
		public void TearDown() 
		{
		}
		
		#endregion

		[Test]
		public void RootRegistryKey()
		{
			RegistryValuePath valuePath1 = new RegistryValuePath(KEY1);
			RegistryValuePath valuePath2 = new RegistryValuePath(KEY2);

			Assert.AreEqual(Microsoft.Win32.Registry.LocalMachine, valuePath1.RootRegistryKey);
			Assert.AreEqual(Microsoft.Win32.Registry.CurrentUser, valuePath2.RootRegistryKey);
		}
		
		[Test]
		public void RegistryKeyPath()
		{
			RegistryValuePath valuePath1 = new RegistryValuePath(KEY1);
			RegistryValuePath valuePath2 = new RegistryValuePath(KEY2);

			// The key path leaves out both the hive name and the value name, so only DEFAULT_ROOT
			// remains.
			Assert.AreEqual(RegistryManager.DEFAULT_ROOT, valuePath1.KeyPath);
			Assert.AreEqual(RegistryManager.DEFAULT_ROOT, valuePath2.KeyPath);
		}

		[Test]
		public void ValueName()
		{
			RegistryValuePath valuePath1 = new RegistryValuePath(KEY1);
			RegistryValuePath valuePath2 = new RegistryValuePath(KEY2);

			Assert.AreEqual(VALUE_NAME, valuePath1.ValueName);
			Assert.AreEqual(VALUE_NAME, valuePath2.ValueName);
		}
	}
}

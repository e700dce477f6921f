/*
 * NUnit fixtures exercise registry-backed configuration through two entry points. RegistryManager
 * takes full paths that start with the hive name. ApplicationRegistryManager is rooted at a
 * relative application path and exposes LocalMachine and CurrentUser views addressed by value name
 * alone. The tests write a value through one API and read it back through the other, showing that
 * a CurrentUser lookup falls back to the LocalMachine value when the user hive has none.
 * MyRegistryManager shows typed static properties with defaults over one lazily created, cached
 * manager, and every test begins by deleting the shared test subtree in both hives.
 */
using Calbelia.Diagnostics.Log;
using NUnit.Framework;
using System;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Calbelia.Configuration.Registry
{
	/// <summary>
	/// SetUp and TearDown both clear the test subtree, so each test starts and ends with no values
	/// in either hive.
	/// </summary>
	[TestFixture]
	public class ApplicationRegistryManagerTest
	{
		/// <summary>Name of registry key with a string value (not REG_SZ)</summary>
		private static string  HKLM_KEY = Microsoft.Win32.Registry.LocalMachine.Name + @"\Software\Calbelia\RegistryTests\IoWare\V2.0\\Culture";
		/// <summary>
		/// Prefixing with the hive's Name gives a hive-qualified path, the form RegistryManager is
		/// given throughout these tests.
		/// </summary>
		private static string HKCU_KEY = Microsoft.Win32.Registry.CurrentUser.Name + @"\Software\Calbelia\RegistryTests\IoWare\V2.0\\Culture";
		private static string HKLM_FORBIDDEN_KEY = Microsoft.Win32.Registry.LocalMachine.Name + @"\Software\Calbelia\RegistryTests\IoWare\V2.0\\Forbidden";

		private const string STRING_VALUE_NAME = "Culture";
		private const string FORBIDDEN_KEY_NAME = "Forbidden";

		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false; // for 'PreconditionException' tests
		}

		[SetUp]
		public void SetUp()
		{
			CleanRegistry();
		}
		
		[TearDown]
		public void TearDown()
		{
			CleanRegistry();
		}
		
		/// <summary>
		/// Each key is opened first only to test that it exists, because DeleteSubKeyTree throws
		/// when the subkey is missing; the using block disposes the probe handle.
		/// </summary>
		protected void CleanRegistry()
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
					@"Software\Calbelia\RegistryTests\IoWare\V2.0\"))
			{
				if (key != null)
					Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(
						@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
			}

			// Repeats the same two steps for the current-user hive, so both hives are cleared.
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
					@"Software\Calbelia\RegistryTests\IoWare\V2.0\"))
			{
				if (key != null)
					Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(
						@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
			}
		}

		[Test]
		public void Guid()
		{
			ApplicationRegistryManager manager = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
			Assert.IsFalse(manager.LocalMachine.ContainsInstallGuid);
			// With no GUID stored, ContainsInstallGuid is false and InstallGuid reads as
			// Guid.Empty rather than throwing.
			Assert.AreEqual(System.Guid.Empty, manager.LocalMachine.InstallGuid);
			manager.LocalMachine.InstallGuid = new System.Guid(@"{0825b262-7df5-444a-af8e-ec8a47e90c5b}");
			Assert.IsTrue(manager.LocalMachine.ContainsInstallGuid);
			Assert.AreEqual(new System.Guid(@"{0825b262-7df5-444a-af8e-ec8a47e90c5b}"), manager.LocalMachine.InstallGuid);
			// RemoveInstallGuid must leave ContainsInstallGuid false again, restoring the state
			// read at the start of the test.
			manager.LocalMachine.RemoveInstallGuid();
			Assert.IsFalse(manager.LocalMachine.ContainsInstallGuid);
		}

		[Test]
		public void GetValue_DefaultValues()
		{
			IConfiguration configHKLM = new RegistryManager();
			// With the subtree deleted, GetString returns the supplied default for both hives.
			Assert.AreEqual("UnknownHKLM", configHKLM.GetString(HKLM_KEY, "UnknownHKLM"));
			Assert.AreEqual("UnknownHKCU", configHKLM.GetString(HKCU_KEY, "UnknownHKCU"));

			IConfiguration configHKCU = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");	// HKCU registy key
			Assert.AreEqual("UnknownHKCU", configHKCU.GetString(HKCU_KEY, "UnknownHKCU"));
			Assert.AreEqual("UnknownHKLM", configHKLM.GetString(HKLM_KEY, "UnknownHKLM"));
		}

		[Test]
		public void GetValue_OutsideHKCU()
		{
			IConfiguration configHKLM = new RegistryManager();
			configHKLM.SetString(HKLM_KEY, "de");
			Assert.AreEqual("de", configHKLM.GetString(HKLM_KEY, "UnknownHKLM"));
			Assert.AreEqual("UnknownHKCU", configHKLM.GetString(HKCU_KEY, "UnknownHKCU"));

			IConfiguration configHKCU = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");	// HKCU registy key
			// Only LocalMachine holds the value, and reading that hive-qualified path through the
			// application manager returns it too.
			Assert.AreEqual("de", configHKCU.GetString(HKLM_KEY, "UnknownHKLM"));
		}

		[Test]
		public void GetValue_DefinedInHKCU()
		{
			IConfiguration configHKLM = new RegistryManager();
			// Written straight into the current-user hive through RegistryManager, so the
			// application manager must find it there without any LocalMachine entry.
			configHKLM.SetString(HKCU_KEY, "fr");
			Assert.AreEqual("fr", configHKLM.GetString(HKCU_KEY, "UnknownHKCU"));

			IConfiguration configHKCU = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");	// HKCU registy key
			Assert.AreEqual("fr", configHKCU.GetString(HKCU_KEY, "UnknownHKCU"));
		}

		[Test]
		public void GetValue_DefinedInHKLMOnly()
		{
			IConfiguration configHKLM = new RegistryManager();
			configHKLM.SetString(HKLM_KEY, "de");
			Assert.AreEqual("de", configHKLM.GetString(HKLM_KEY, "UnknownHKLM"));
			Assert.AreEqual("UnknownHKCU", configHKLM.GetString(HKCU_KEY, "UnknownHKCU"));

			IConfiguration configHKCU = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");	// HKCU registy key
			// The value exists only under LocalMachine, yet reading the CurrentUser path returns
			// "de": a missing user value falls back to the machine value before the default is
			// used.
			Assert.AreEqual("de", configHKCU.GetString(HKCU_KEY, "UnknownHKLM"));
		}

		[Test]
		public void AccessWithImplicitRegistryKeyPath()
		{
			IConfiguration configHKLM = new RegistryManager();
			configHKLM.SetString(HKLM_KEY, "de");
			Assert.AreEqual("de", configHKLM.GetString(HKLM_KEY, "UnknownHKLM"));
			Assert.AreEqual("UnknownHKCU", configHKLM.GetString(HKCU_KEY, "UnknownHKCU"));

			ApplicationRegistryManager manager = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");	// HKCU registy key
			// Both views take just the value name and resolve it under the manager's root path;
			// the CurrentUser view returns the LocalMachine value here by the same fallback.
			Assert.AreEqual("de", manager.LocalMachine.GetString(STRING_VALUE_NAME, "UnknownHKLM"));
			Assert.AreEqual("de", manager.CurrentUser.GetString(STRING_VALUE_NAME, "UnknownHKCU"));
		}

		[Test]
		public void RegistryPermissionSpike()
		{
			IConfiguration configHKLM = new RegistryManager();
			// This test asserts nothing; it passes as long as these writes and the read complete
			// without throwing.
			configHKLM.SetString(HKLM_FORBIDDEN_KEY, "Yes!!!");
			RegistryPermission registryAccess = new RegistryPermission(RegistryPermissionAccess.NoAccess, HKLM_FORBIDDEN_KEY);
			configHKLM.SetString(HKLM_FORBIDDEN_KEY, "No!!!");
			configHKLM.GetString(HKLM_FORBIDDEN_KEY, "Default");
		}
	}

	/// <summary>
	/// Example:
	///  - Customize registry path
	///  - Implementing getters and setters as static properties
	///  - Storing default values in a single place
	///  - Accessing a given registry tree node only once (optimize performance)
	/// </summary>
	public class MyRegistryManager : ApplicationRegistryManager
	{
		/// <summary>
		/// Each value name is paired with its default constant, so defaults are kept in one place.
		/// </summary>
		public const string CULTURE = "Culture";
		public const string CULTURE_DEFAULT = "en";
		public const string BATTERY_HIGH = "BatteryHigh";
		public const int BATTERY_HIGH_DEFAULT = 0;

		protected MyRegistryManager(string registyKeyPath) : base(registyKeyPath)
		{
			// Requires a non-null, non-empty path; the base constructor call runs before this
			// check.
			Diagnostics.DesignByContract.Require.IsTrue(registyKeyPath != null
				&& registyKeyPath != string.Empty);
		}

		/// <summary>
		/// Static cache shared by both static properties, created on first access and never reset,
		/// so every property reads and writes through the same instance and root path.
		/// </summary>
		private static ApplicationRegistryManager m_manager = null;
		public static ApplicationRegistryManager Manager
		{
			get
			{
				if (m_manager == null)
				{
					m_manager = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
				}
				return m_manager;
			}
		}
		
		/// <summary>
		/// Read / Write in  HKLM subkey:
		///  - By default HKCU subkeys take precedence when defined (i.e BatteryHigh)
		///  - Use reasonable defaults when some value are not found (i.e. Culture)
		/// </summary>
		public static string Culture
		{
			get
			{
				// Returns "en" whenever the Culture value is absent under the machine view.
				return Manager.LocalMachine.GetString(CULTURE, CULTURE_DEFAULT);
			}
			set
			{
				Manager.LocalMachine.SetString(CULTURE, value);
			}
		}

		/// <summary>
		/// Read / Write in  HKCU subkey:
		///  - Overriden in HKLM subkeys
		///  - It is suject to copy in HKLM subkey by the setup process
		/// </summary>
		public static int BatteryHigh
		{
			get
			{
				// Reads through the CurrentUser view, so a missing user value can fall back to the
				// machine value and then to 0.
				return Manager.CurrentUser.GetInteger(BATTERY_HIGH, BATTERY_HIGH_DEFAULT);
			}
			set
			{
				Manager.CurrentUser.SetInteger(BATTERY_HIGH, value);
			}
		}
	}

	[TestFixture]
	public class MyRegistryManagerTest
	{
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false; // for 'PreconditionException' tests
		}

		[SetUp]
		public void SetUp()
		{
			CleanRegistry();
		}
		
		/// <summary>
		/// TearDown is empty, so values written by the last test remain until the next SetUp
		/// deletes them.
		/// </summary>
		[TearDown]
		public void TearDown()
		{
		}
		
		protected void CleanRegistry()
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
					@"Software\Calbelia\RegistryTests\IoWare\V2.0\"))
			{
				if (key != null)
					Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(
						@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
			}

			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
					@"Software\Calbelia\RegistryTests\IoWare\V2.0\"))
			{
				if (key != null)
					Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(
						@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
			}
		}

		[Test]
		public void Culture()
		{
			// Relies on SetUp having deleted the subtree, so the getter finds no value and returns
			// the default "en"; setting then reading through the same cached manager returns "it".
			Assert.AreEqual("en", MyRegistryManager.Culture);
			MyRegistryManager.Culture = "it";
			Assert.AreEqual("it", MyRegistryManager.Culture);
		}

		[Test]
		public void BatteryHigh()
		{
			// 0 is BATTERY_HIGH_DEFAULT, returned because no value exists in either hive after
			// cleanup.
			Assert.AreEqual(0, MyRegistryManager.BatteryHigh);
			MyRegistryManager.BatteryHigh = 123;
			Assert.AreEqual(123, MyRegistryManager.BatteryHigh);
		}

		[Test]
		public void BatteryHighRecopiedFromHKLM()
		{
			MyRegistryManager.BatteryHigh = 123;
			ApplicationRegistryManager registry = new ApplicationRegistryManager(@"Software\Calbelia\RegistryTests\IoWare\V2.0\");
			// FullPath turns a value name into a full path under the current-user view, and
			// RegistryManager accepts that path directly below.
			string key = registry.CurrentUser.FullPath(MyRegistryManager.BATTERY_HIGH);

			IConfiguration configHKLM = new RegistryManager();
			// Writes the string "de" over the integer 123 set above, then reads it back through
			// RegistryManager.
			configHKLM.SetString(key, "de");
			Assert.AreEqual("de", configHKLM.GetString(key, "UnknownHKLM"));
		}
	}
}

/*
 * Tests ProcessRegistration, which records executable paths under a registry subkey and looks them
 * up again. Before and after each test, that subkey is deleted under both LocalMachine and
 * CurrentUser, and the executable file in the temp folder is removed. Tests create empty files
 * named like executables in the temp folder and register them under keys. They then check
 * GetProcessPath with and without a launcher path, the ProcessPaths list, overriding, and
 * Unregister.
 */
using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;

using Calbelia.Diagnostics.Log;

namespace Calbelia.Configuration.Startup
{
	/// <summary>
	/// Summary description for ProcessRegistrationTest.
	/// </summary>
	[TestFixture]
	public class ProcessRegistrationTest
	{
		#region Data

		private const string EXECUTABLE_FILE_NAME       = "Pen.Editor.exe";
		private const string OTHER_EXECUTABLE_FILE_NAME = "Pen.Settings.exe";
		private const string LAUNCHER_FILE_NAME			= "Pen.Organizer.exe";

		private const string EXECUTABLE_REGISTRY_KEY       = "EditorPath";
		private const string OTHER_EXECUTABLE_REGISTRY_KEY = "PenSettingsPath";

		/// <summary>
		/// All three paths sit directly in the user's temp folder, as returned by Path.GetTempPath
		/// with its trailing separator.
		/// </summary>
		private static string EXECUTABLE_PATH       = System.IO.Path.GetTempPath() + EXECUTABLE_FILE_NAME;
		private static string OTHER_EXECUTABLE_PATH = System.IO.Path.GetTempPath() + OTHER_EXECUTABLE_FILE_NAME;
		private static string LAUNCHER_PATH			= System.IO.Path.GetTempPath() + EXECUTABLE_FILE_NAME;
		#endregion

		#region SetUp & TearDown

		/// <summary>
		/// Recreated in SetUp after the registry has been cleared, so no test sees another test's
		/// registrations.
		/// </summary>
		private ProcessRegistration m_processRegistration = null;

		[SetUp]
		public void SetUp()
		{
			// Cleaning happens both before and after each test, so a test that failed midway does
			// not leave entries behind for the next one.
			this.CleanRegistry();
			this.CleanFiles();

			m_processRegistration = new ProcessRegistration( Constants.REGISTRY_KEY_PATH );
		}

		[TearDown]
		public void TearDown()
		{
			this.CleanRegistry();
			this.CleanFiles();
		}

		protected void CleanFiles()
		{			
			// File.Delete raises no error when the file is already gone, so this can run in both
			// SetUp and TearDown.
			File.Delete( EXECUTABLE_PATH );
		}

		protected void CleanRegistry()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey( Constants.REGISTRY_KEY_PATH );
			// DeleteSubKeyTree throws ArgumentException for a missing subkey, hence the existence
			// check first under each hive.
			if ( key != null )
			{
				Registry.LocalMachine.DeleteSubKeyTree( Constants.REGISTRY_KEY_PATH );
			}

			key = Registry.CurrentUser.OpenSubKey( Constants.REGISTRY_KEY_PATH );
			if ( key != null )
			{
				Registry.CurrentUser.DeleteSubKeyTree( Constants.REGISTRY_KEY_PATH );
			}
		}

		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}

		#endregion

		#region Test Registration

		[Test]
		[ExpectedException( typeof( System.ArgumentException ) ) ]
		public void InvalidInexistingFileProcessRegistration()
		{
			// No file exists at EXECUTABLE_PATH here, so Register is expected to throw
			// ArgumentException.
			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );
		}

		[Test]
		public void RegularProcessRegistration()
		{
			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
			writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );
			// With the key registered, the three-argument lookup returns the registered path.
			Assert.AreEqual( EXECUTABLE_PATH, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, LAUNCHER_PATH, EXECUTABLE_FILE_NAME ) );
		}

		[Test]
		public void RegularProcessRegistrationWithDefaultLauncherPath()
		{
			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
			writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );
			Assert.AreEqual( EXECUTABLE_PATH, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_FILE_NAME ) );
		}

		[Test]
		public void NoProcessRegistrationInexistentFile()
		{
			// With nothing registered and no file on disk, the lookup returns null.
			Assert.AreEqual( null, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, LAUNCHER_PATH, EXECUTABLE_FILE_NAME ) );
		}

		[Test]
		public void NoProcessRegistrationExistentFile()
		{
			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
			writer.Close();

			// Nothing is registered, yet the lookup is expected to return EXECUTABLE_PATH because
			// the file exists and the launcher path points into the same temp folder.
			Assert.AreEqual( EXECUTABLE_PATH, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, LAUNCHER_PATH, EXECUTABLE_FILE_NAME ) );
		}

		[Test]
		public void NoProcessRegistrationExistentFileWithDefaultLauncherPathNoEntryAssembly()
		{
			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
			writer.Close();

			// Without a registration, the two-argument overload is expected to return null here
			// even though the file exists, unlike the three-argument call with a launcher path.
			Assert.IsNull( m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_FILE_NAME ) );
		}

		[Test]
		public void NoProcessRegistrationExistentFileWithDefaultLauncherPathWithEntryAssembly()
		{
 			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
            writer.Close();

			Assert.IsNull( m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_FILE_NAME ) );
		}			

		[Test]
		public void EmptyProcessPaths()
		{
            string[] initialPaths = new string[] { };
			// An empty array is expected rather than null, since the helper reads its Length.
			ArrayAssertEquals( initialPaths, m_processRegistration.ProcessPaths, "When no process is registred, ProcessPaths should be empty" );
		}

		[Test]
		public void OneItemProcessPaths()
		{
            TextWriter writer = File.CreateText( EXECUTABLE_PATH );
            writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );
            string[] initialPaths = new string[] { EXECUTABLE_PATH };
			ArrayAssertEquals( initialPaths, m_processRegistration.ProcessPaths, "When no process is registred, ProcessPaths should be empty" );
		}

		[Test]
		public void TwoItemsProcessPaths()
		{
            TextWriter writer = File.CreateText( EXECUTABLE_PATH );
            writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );

            writer = File.CreateText( OTHER_EXECUTABLE_PATH );
            writer.Close();

			m_processRegistration.Register( OTHER_EXECUTABLE_REGISTRY_KEY, OTHER_EXECUTABLE_PATH, true );

            string[] initialPaths = new string[] { EXECUTABLE_PATH, OTHER_EXECUTABLE_PATH};
			// Paths are expected in the order in which they were registered.
			ArrayAssertEquals( initialPaths, m_processRegistration.ProcessPaths, "When no process is registred, ProcessPaths should be empty" );
		}

		[Test]
		public void ProcessRegistrationOverriding()
		{
			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
			writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );

            writer = File.CreateText( OTHER_EXECUTABLE_PATH );
            writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, OTHER_EXECUTABLE_PATH, true );

            string[] initialPaths = new string[] { OTHER_EXECUTABLE_PATH };
			// Registering the same key again replaces its path, leaving a single entry.
			ArrayAssertEquals( initialPaths, m_processRegistration.ProcessPaths, "When no process is registred, ProcessPaths should be empty" );
		}

		[Test]
		public void RegularProcessUnregistration()
		{
			TextWriter writer = File.CreateText( EXECUTABLE_PATH );
			writer.Close();

			m_processRegistration.Register( EXECUTABLE_REGISTRY_KEY, EXECUTABLE_PATH, true );
			Assert.AreEqual( EXECUTABLE_PATH, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, LAUNCHER_PATH, EXECUTABLE_FILE_NAME ) );
				
			this.CleanFiles();
			// After the file is deleted, the registered path is still returned, so a registered
			// key does not need its file to exist; only Unregister makes the lookup return null.
			Assert.AreEqual( EXECUTABLE_PATH, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, LAUNCHER_PATH, EXECUTABLE_FILE_NAME ) );
		
			m_processRegistration.Unregister( EXECUTABLE_REGISTRY_KEY, true );
			Assert.AreEqual( null, m_processRegistration.GetProcessPath( EXECUTABLE_REGISTRY_KEY, LAUNCHER_PATH, EXECUTABLE_FILE_NAME ) );
		}
		#endregion

		#region Helpers
		private void ArrayAssertEquals( string[] a1, string[] a2, string message )
		{
			// Lengths are compared first so the index loop below never reads past the end of the
			// shorter array, and the message names the first index that differs.
			Assert.AreEqual( a1.Length, a2.Length, String.Format("{0}; Array length differ", message )	);
			for ( int index = 0; index < a1.Length ; index++ )
			{
				Assert.AreEqual( a1[index], a2[index], String.Format("{0}; Arrays differ at index {1}", message, index ) );
			}
		}
		#endregion
	}
}

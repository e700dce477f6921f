/*
 * Drives MyStartupProtocol through each launch scenario. Each test seeds an install GUID in the
 * profile's local-machine part, its current-user part, or both, then constructs the protocol. It
 * then checks which handler added to LaunchCase.Case and which GUID the current-user part holds
 * afterwards. SetUp and TearDown reset the counter, remove the profile section and delete both
 * resource files, so every test begins with no stored GUIDs and no files.
 */
using System;
using System.IO;
using Microsoft.Win32;

using NUnit.Framework;
using Calbelia.Diagnostics.Log;

using Calbelia.Profile;



namespace Calbelia.Configuration.Startup {
	/// <summary>
	/// Summary description for StartupProtocolTest.
	/// </summary>
	[TestFixture]
	public class MyStartupProtocolTest {
		
		ISingleSectionProfile m_profile;
		ISingleSectionProfile m_currentUser;
		ISingleSectionProfile m_localMachine;
		
		#region TestFixture
		
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
			
			// Sets the product before the profile is built from ProfileRepository.CurrentProduct;
			// the fixture teardown sets it back to null.
			ProductId.Current = ProductId.Development;
			m_profile = new SingleSectionProfile(ProfileRepository.CurrentProduct, "StartupProtocolTest");
			m_currentUser = m_profile.CurrentUser;
			m_localMachine = m_profile.LocalMachine;
		}

		[TestFixtureTearDown]
		public void TestFixtureTearDown()
		{
			ProductId.Current = null;
		}
		
		#endregion
		#region SetUp and TearDown method
		
		[SetUp]
		public void SetUp() 
		{
			LaunchCase.Case = 0;
			CleanRegistry();
			CleanFiles();
		}

		[TearDown]
		public void TearDown() 
		{
			CleanRegistry();
			CleanFiles();
		}
			
		#endregion
		#region Test

		[Test]
		public void RegularLaunch() {	
			// When both parts hold the same GUID, a regular launch (1) is expected, and the user's
			// GUID must stay Guid1.
			SetInstallGuid(m_localMachine, new Guid(Constants.Guid1));
			SetInstallGuid(m_currentUser, new Guid(Constants.Guid1));
			File.Delete(Calbelia.Configuration.Constants.CURRENT_USER_RESOURCE_PATH);
				
			new MyStartupProtocol(m_profile);
			
			Assert.AreEqual(1, LaunchCase.Case);
			Assert.IsTrue(m_currentUser.HasEntry(Constants.StartupProtocolTest.Entry.InstallGuid));
			Assert.AreEqual(Constants.Guid1, GetInstallGuid(m_currentUser).ToString());
		}
		
		[Test]
		public void FirstLaunchAfterReinstall() {
			SetInstallGuid(m_localMachine, new Guid(Constants.Guid1));
			SetInstallGuid(m_currentUser, new Guid(Constants.Guid1));

			// Overwriting only the local-machine GUID leaves the user's copy stale. This is
			// expected to count as a reinstall (2), after which the user's GUID must be Guid2.
			SetInstallGuid(m_localMachine, new Guid(Constants.Guid2));
			
			new MyStartupProtocol(m_profile);
			
			Assert.AreEqual(2, LaunchCase.Case);
			Assert.IsTrue(m_currentUser.HasEntry(Constants.StartupProtocolTest.Entry.InstallGuid));
			Assert.AreEqual(Constants.Guid2, GetInstallGuid(m_currentUser).ToString());
		}
		
		[Test]
		public void FirstLaunchAfterInstall() {
			// Only the local-machine GUID exists, which is the install case (3). The install
			// resource file is written first so the handler has something to copy, and the user
			// copy must then match its content.
			SetInstallGuid(m_localMachine, new Guid(Constants.Guid1));
			
			StreamWriter writer = File.CreateText(Calbelia.Configuration.Constants.INSTALL_RESOURCE_PATH);
			writer.Write("resource content");
			writer.Close();
					
			new MyStartupProtocol(m_profile);
			
			Assert.AreEqual(3, LaunchCase.Case);
			Assert.IsTrue(m_currentUser.HasEntry(Constants.StartupProtocolTest.Entry.InstallGuid));
			Assert.AreEqual(Constants.Guid1, GetInstallGuid(m_currentUser).ToString());
			
			Assert.IsTrue(File.Exists(Calbelia.Configuration.Constants.CURRENT_USER_RESOURCE_PATH));
			StreamReader reader = File.OpenText(Calbelia.Configuration.Constants.CURRENT_USER_RESOURCE_PATH);
			string content = reader.ReadToEnd();
			reader.Close();
			Assert.AreEqual("resource content", content);
		}
		
		[Test]
		public void FirstLaunchAfterDeinstall() {	
			SetInstallGuid(m_localMachine, new Guid(Constants.Guid1));
			SetInstallGuid(m_currentUser, new Guid(Constants.Guid1));
			
			Assert.IsTrue(m_localMachine.HasEntry(Constants.StartupProtocolTest.Entry.InstallGuid));		
			// With the local-machine entry removed but the user entry kept, a bad install (31) is
			// expected.
			m_localMachine.RemoveEntry(Constants.StartupProtocolTest.Entry.InstallGuid);
			Assert.IsFalse(m_localMachine.HasEntry(Constants.StartupProtocolTest.Entry.InstallGuid));		
			
			new MyStartupProtocol(m_profile);
			
			Assert.AreEqual(31, LaunchCase.Case);
		}
		
		[Test]
		public void FirstLaunchAfterBadInstall() {	
			SetInstallGuid(m_currentUser, new Guid(Constants.Guid1));
			
			new MyStartupProtocol(m_profile);
			Assert.AreEqual(31, LaunchCase.Case);
		}
		
		[Ignore("Not testable automatically, set LIMITED_RIGHTS and in StartupProtocol and only run this test")]
		[Test]
		public void FirstLaunchAfterBadInstallLimitedRights() {	
			SetInstallGuid(m_currentUser, new Guid(Constants.Guid1));
			
			new MyStartupProtocol(m_profile);
			Assert.AreEqual(32, LaunchCase.Case);
		}
		
		[Ignore("Not testable automatically, set LIMITED_RIGHTS and in StartupProtocol and only run this test")]
		[Test]
		public void FirstLaunchAfterBadInstallLimitedRights2() {
			new MyStartupProtocol(m_profile);
			Assert.AreEqual(32, LaunchCase.Case);
		}
		
		/// <summary>
		/// With no GUID in either part, the expected total is 3, the same as the install case.
		/// </summary>
		[Test]
		public void NextLaunchesAfterBadInstall() {	
			new MyStartupProtocol(m_profile);
			Assert.AreEqual(3, LaunchCase.Case);
		}
		
		[Test]
		public void Spike() {
			Console.WriteLine(Calbelia.Configuration.Constants.INSTALL_RESOURCE_PATH);
			Console.WriteLine(Guid.Empty.ToString());
		}
		#endregion
		
		
		#region Helper methods

		private void SetInstallGuid(ISingleSectionProfile profile, Guid guid) {
			profile.SetValue(Constants.StartupProtocolTest.Entry.InstallGuid, guid.ToString());
		}
		
		/// <summary>
		/// Parses the stored string back into a Guid. If the entry is missing, Guid.Empty's string
		/// is used, so the result is Guid.Empty.
		/// </summary>
		private Guid GetInstallGuid(ISingleSectionProfile profile) {
			return new Guid(profile.GetValue(Constants.StartupProtocolTest.Entry.InstallGuid, Guid.Empty.ToString()));
		}
		
		protected void CleanFiles() {
			File.Delete(Calbelia.Configuration.Constants.INSTALL_RESOURCE_PATH);
			File.Delete(Calbelia.Configuration.Constants.CURRENT_USER_RESOURCE_PATH);
		}
		
		protected void CleanRegistry()
		{
			// Tests such as NextLaunchesAfterBadInstall rely on this clearing the entries of both
			// parts.
			m_profile.RemoveSection();
		}

		#endregion
		
		#region Constants
		
		/// <summary>
		/// Inside this class, the name Constants refers to this nested class. That is why the
		/// resource paths are written as Calbelia.Configuration.Constants. Section repeats the
		/// section name passed when the profile is built.
		/// </summary>
		private class Constants {
			public const string Guid1 = "0825b262-7df5-444a-af8e-ec8a47e90c5b";
			public const string Guid2 = "2fe82474-31ce-4582-91f7-cde61eb12942";
			
			public class StartupProtocolTest {
				public const string Section = "StartupProtocolTest";
				
				public class Entry {
					public const string InstallGuid = "InstallGuid";
				}
			}
		}
		
		#endregion
	}
}

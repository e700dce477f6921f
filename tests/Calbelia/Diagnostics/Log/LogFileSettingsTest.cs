/*
 * Tests that LogFileSettings.Instance builds its default path from the local user data directory,
 * the current ProductId and a log file name, and that settings written by Save come back through
 * Instance. SetUp and TearDown null both ProductId.Current and the cached Instance, so each test
 * reads a settings object built fresh from the state it sets up. TearDown also clears the common
 * settings file, so a Save in one test cannot change the defaults another test expects. The
 * expected file name is "nunit-gui.log" unless CombineLogFiles is called first, in which case it
 * is "Diagnostics.log".
 */
using System;
using System.IO;

using Calbelia.Core;
using Calbelia.IO;
using Calbelia.Profile;
using Calbelia.ExtensionInterface;

using NUnit.Framework;


namespace Calbelia.Diagnostics.Log
{
	[TestFixture]
	public class LogFileSettingsTest
	{
		[SetUp]
		public void SetUp()
		{
			Log.ErrorFeedback = false;
			ProductId.Current = null;
			// Nulling the cached instance makes the next read of Instance rebuild it; without
			// this, a path built under another test's ProductId would be returned.
			LogFileSettings.Instance = null;
		}
		
		[TearDown]
		public void TearDown()
		{
			ProductId.Current = null;
			LogFileSettings.Instance = null;
			// Removes anything SaveAndLoad stored, so the default-path tests see no saved
			// settings.
			ProfileRepository.CommonSettingsFile.Clear();
		}
		
		[Test]
		public void DefaultProduct()
		{
			LogFileSettings logFileSettings = LogFileSettings.Instance;
			Assert.IsNotNull(logFileSettings, "log file settings should not be null");
			// The expected path joins the three parts with no separator; with ProductId.Current
			// left null, the product part is expected to be ProductId.Unknown.
			Assert.AreEqual(Calbelia.Core.Environment.LocalCurrentUserDataDirectory + ProductId.Unknown.ToString() + "nunit-gui.log", logFileSettings.Path);
			Console.WriteLine(logFileSettings.Path);
		}

		[Test]
		public void DefaultProductCombineLogFiles()
		{
			// CombineLogFiles has to run before Instance is first read for the combined name
			// "Diagnostics.log" to be expected.
			LogFileSettings.CombineLogFiles();
			LogFileSettings logFileSettings = LogFileSettings.Instance;
			Assert.IsNotNull(logFileSettings, "log file settings should not be null");
			Assert.AreEqual(Calbelia.Core.Environment.LocalCurrentUserDataDirectory + ProductId.Unknown.ToString() + "Diagnostics.log", logFileSettings.Path);
			Console.WriteLine(logFileSettings.Path);
		}

		[Test]
		public void DevelopmentProduct()
		{
			// Current is set before the first read of Instance, which SetUp left null, so the path
			// is built with Development.
			ProductId.Current = ProductId.Development;
			LogFileSettings logFileSettings = LogFileSettings.Instance;
			Assert.IsNotNull(logFileSettings, "log file settings should not be null");
			Assert.AreEqual(Calbelia.Core.Environment.LocalCurrentUserDataDirectory + ProductId.Development.ToString() + "nunit-gui.log", logFileSettings.Path);
			Console.WriteLine(logFileSettings.Path);
		}

		[Test]
		public void DevelopmentProductCombineLogFiles()
		{
			ProductId.Current = ProductId.Development;
			LogFileSettings.CombineLogFiles();
			LogFileSettings logFileSettings = LogFileSettings.Instance;
			Assert.IsNotNull(logFileSettings, "log file settings should not be null");
			Assert.AreEqual(Calbelia.Core.Environment.LocalCurrentUserDataDirectory + ProductId.Development.ToString() + "Diagnostics.log", logFileSettings.Path);
			Console.WriteLine(logFileSettings.Path);
		}

		[Test]
		public void SaveAndLoad()
		{
			// 2097152 is 2 × 1024 × 1024; each value passed here is checked against the reloaded
			// copy below.
			LogFileSettings settings = new LogFileSettings("Diagnostics.log",  Calbelia.Core.Environment.CurrentProcessDirectory, 2097152L, 4096L, 4096L, true);
			Console.WriteLine(settings.Path);
			settings.Save();
			// Instance is still null from SetUp, so this read builds the settings from what Save
			// just stored, and each property must match.
			LogFileSettings logFileSettings = LogFileSettings.Instance;
			Assert.AreEqual(settings.FileName, logFileSettings.FileName);
			Assert.AreEqual(settings.Directory, logFileSettings.Directory);
			Assert.AreEqual(settings.MaxLength, logFileSettings.MaxLength);
			Assert.AreEqual(settings.BlockSize, logFileSettings.BlockSize);
			Assert.AreEqual(settings.ShiftLength, logFileSettings.ShiftLength);
			Assert.AreEqual(settings.ShiftAlign, logFileSettings.ShiftAlign);
		}
	}
}

/*
 * Checks MyConfigurationManager's typed properties against a Configuration.xml path built the same
 * way as in ConfigurationManagerTest. One test writes a file holding only the export flag and then
 * reads three flags. The other test sets a flag, calls Store and reads the flags back from the
 * same instance.
 */
using System.IO;

using NUnit.Framework;
using Calbelia.Testing;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Configuration
{
	/// <summary>
	/// Summary description for MyConfigurationManagerTest.
	/// </summary>
	[TestFixture]
	public class MyConfigurationManagerTest : TestCase
	{
		#region Tests Configuration File
		private const string XmlDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>";

		private static readonly string ConfigurationFile = TestFolderPath + @"\Configuration.xml";

		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}

		#region SetUp & TearDown
		/// <summary>
		/// Initial test set up
		/// </summary>
		[SetUp]
		public override void SetUp()
		{		
			base.SetUp();
		}

		/// <summary>
		/// Test clean up
		/// </summary>
		[TearDown]
		public override void TearDown()
		{
			base.TearDown();
		}
		#endregion

		#region Tests Read
		[Test]
		public void SomeKeysInReadingMode()
		{	
			//Prepare ConfigurationFile
			StreamWriter tw = File.CreateText(ConfigurationFile);
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			tw.WriteLine("    <LocalizationTool>");
			tw.WriteLine("      <ExportLogCriticalCasesOnly>True</ExportLogCriticalCasesOnly>");
			tw.WriteLine("    </LocalizationTool>");
			tw.WriteLine("  </Calbelia>");
			tw.WriteLine("</Configuration>");
			tw.Flush();
			tw.Close();
	
			MyConfigurationManager cm = new MyConfigurationManager();
			cm.SetName(ConfigurationFile);
		
			Assert.AreEqual(true, cm.ExportLogCriticalCasesOnly);        
			Assert.AreEqual(false, cm.ImportLogCriticalCasesOnly);
			// Neither this key nor the import key is in the file, so both values come from the
			// property defaults: true here and false for import.
			Assert.AreEqual(true, cm.ClearLogsAfterEachOperation);
		}
		#endregion

		#region Tests Modification
		[Test]
		public void SomeKeysInWritingMode()
		{
			// No file is written first, so the import and clear-logs results depend on what the
			// shared file holds from earlier tests.
			MyConfigurationManager cm = new MyConfigurationManager();
			cm.SetName(ConfigurationFile);
		
			cm.ExportLogCriticalCasesOnly = false;        
		
			cm.Store();

			// Read from the same instance right after Store, with no new manager opening the file.
			Assert.AreEqual(false, cm.ExportLogCriticalCasesOnly);
			Assert.AreEqual(false, cm.ImportLogCriticalCasesOnly);
			Assert.AreEqual(true, cm.ClearLogsAfterEachOperation);
		}
		#endregion
		#endregion
	}
}

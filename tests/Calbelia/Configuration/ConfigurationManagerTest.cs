/*
 * Exercises ConfigurationManager through its IConfiguration interface against one XML file on
 * disk. The read test writes that file by hand, points a manager at it with SetName and checks
 * typed lookups and their defaults. The modification tests write a hand-built expected file beside
 * it, change values through the manager, call Store, then compare the whole stored text with the
 * expected text. Indentation, element order, line breaks and boolean spelling must therefore all
 * match exactly. Every test uses the same file path, so what one test leaves on disk can be seen
 * by a later one.
 */
using System;
using System.IO;
using System.Collections;

using NUnit.Framework;

using Calbelia.Testing;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Configuration
{
    /// <summary>
    /// Summary description for ConfigurationManagerTest.
    /// </summary>
	[TestFixture]
	public class ConfigurationManagerTest : TestCase
	{
        #region Data
        /// <summary>
        /// Written as the first line of every hand-built file; the stored output must begin with
        /// exactly this declaration for the text comparisons to pass.
        /// </summary>
        private const string XmlDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>";
        /// <summary>
        /// Shared by every test here; TestFolderPath comes from the TestCase base class, and the
        /// backslash separator assumes a Windows path.
        /// </summary>
        private static string ConfigurationFile = TestFolderPath + @"\Configuration.xml";
        private const string ExpectedSuffix = ".expected";
        #endregion

        [TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			// Turned off once for the whole fixture, before any test runs.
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

        #region Helpers
        /// <summary>
        /// Get the filename of the reference file
        /// </summary>
        protected static string ExpectedFileName(string fileName)
        {
            // For example, a path ending in Configuration.xml becomes one ending in
            // Configuration.xml.expected, so the expected file sits in the same folder as the one
            // Store writes.
            return fileName + ExpectedSuffix;
        }

        #endregion

        #region Tests Read
        [Test]
		public void TestGet()
		{
			//Prepare ConfigurationFile
			StreamWriter tw = File.CreateText(ConfigurationFile);
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			tw.WriteLine("    <LocalizationTool>");
			tw.WriteLine("      <Object>object</Object>");
			tw.WriteLine("      <ExportLogCriticalCasesOnly>True</ExportLogCriticalCasesOnly>");
			tw.WriteLine("      <ImportLogCriticalCasesOnly>False</ImportLogCriticalCasesOnly>");
			tw.WriteLine("    </LocalizationTool>");
            tw.WriteLine("    <Pen>");
            tw.WriteLine("      <Version>1</Version>");
            tw.WriteLine("      <AKey>val</AKey>");
            tw.WriteLine("    </Pen>");
            tw.WriteLine("  </Calbelia>");
			tw.WriteLine("</Configuration>");
			tw.Flush();
			tw.Close();

			// Each test builds a manager and names its file with SetName before any read or write
			// goes through it.
			ConfigurationManager cm = new ConfigurationManager();
			cm.SetName(ConfigurationFile);

			// String
            Assert.AreEqual("object", ((IConfiguration)cm).GetObject("/Calbelia/LocalizationTool/Object", "UNDEF"));

			//Bool
			Assert.AreEqual( true, ((IConfiguration)cm).GetBoolean("/Calbelia/LocalizationTool/ExportLogCriticalCasesOnly", false));        
			// The stored False is returned here; the /NotThere pair below shows that the default
			// only applies when the path is missing.
			Assert.AreEqual( false, ((IConfiguration)cm).GetBoolean("/Calbelia/LocalizationTool/ImportLogCriticalCasesOnly", false));
            // A missing path yields the caller's default: false here and true on the next line.
            Assert.AreEqual(false, ((IConfiguration)cm).GetBoolean("/NotThere", false));
            Assert.AreEqual(true, ((IConfiguration)cm).GetBoolean("/NotThere", true));

            // Int
            Assert.AreEqual(10, ((IConfiguration)cm).GetInteger("/Calbelia/Pen/NotThere", 10));
            // The element text 1 is read back as the integer 1, and the default 0 is ignored
            // because the key exists.
            Assert.AreEqual(1, ((IConfiguration)cm).GetInteger("/Calbelia/Pen/Version", 0));

            // Text
            Assert.AreEqual("x", ((IConfiguration)cm).GetString("/Calbelia/Pen/NotThere", "x"));
            Assert.AreEqual("val", ((IConfiguration)cm).GetString("/Calbelia/Pen/AKey", "x"));
		}
        #endregion

        #region Tests Modification
        [Test]
		public void TestAdd()
		{
			//Prepare expected file
			StreamWriter tw = File.CreateText(ExpectedFileName(ConfigurationFile));
			// The expected text shows the manager's output format: two-space indentation per
			// level, booleans spelled True and False, and elements in the order in which they were
			// first set.
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			tw.WriteLine("    <LocalizationTool>");
			tw.WriteLine("      <Object>object</Object>");
			// Key1 was set twice, and only the last value, val2, may appear, so a repeated
			// SetString must replace the element rather than add a second one.
			tw.WriteLine("      <Key1>val2</Key1>");
			tw.WriteLine("      <Key2>123</Key2>");
			tw.WriteLine("      <Key3>True</Key3>");
			tw.WriteLine("      <Key4>False</Key4>");
			tw.WriteLine("    </LocalizationTool>");
			tw.WriteLine("  </Calbelia>");
			// Write, not WriteLine: the stored file must end right after the closing tag with no
			// trailing newline.
			tw.Write("</Configuration>");
			tw.Flush();
			tw.Close();

			ConfigurationManager cm = new ConfigurationManager();
			cm.SetName(ConfigurationFile);

			((IConfiguration)cm).SetObject("/Calbelia/LocalizationTool/Object", "object");

			((IConfiguration)cm).SetString("/Calbelia/LocalizationTool/Key1", "val1");
			((IConfiguration)cm).SetString("/Calbelia/LocalizationTool/Key1", "val2");
			((IConfiguration)cm).SetInteger("/Calbelia/LocalizationTool/Key2", 123);
			((IConfiguration)cm).SetBoolean("/Calbelia/LocalizationTool/Key3", true);
			((IConfiguration)cm).SetBoolean("/Calbelia/LocalizationTool/Key4", false);

			// Store writes the manager's configuration to ConfigurationFile, which the test then
			// reads back as raw text.
			cm.Store();

            StreamReader reader = File.OpenText(ConfigurationFile);
          	String actualContent   = reader.ReadToEnd();            
			reader.Close();

			StreamReader expectedReader = File.OpenText(ExpectedFileName(ConfigurationFile));
			String expectedContent  = expectedReader.ReadToEnd();      
			expectedReader.Close();

			// A plain string comparison, so any difference in whitespace or line endings fails the
			// test.
			Assert.AreEqual( expectedContent, actualContent);

		}

		[Test]
		public void TestRemoveExistingKey()
		{
			//Prepare expected file
			StreamWriter tw = File.CreateText(ExpectedFileName(ConfigurationFile));
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			// Removing /Calbelia/LocalizationTool drops that element together with its Key1 child,
			// and the now empty Calbelia is still written as an opening and a closing tag on two
			// lines.
			tw.WriteLine("  </Calbelia>");
			tw.Write("</Configuration>");
			tw.Flush();
			tw.Close();

			ConfigurationManager cm = new ConfigurationManager();
			cm.SetName(ConfigurationFile);

			((IConfiguration)cm).SetString("/Calbelia/LocalizationTool/Key1", "val1");
			((IConfiguration)cm).Remove("/Calbelia/LocalizationTool");

			cm.Store();

			StreamReader reader = File.OpenText(ConfigurationFile);
          	String actualContent   = reader.ReadToEnd();            
			reader.Close();

			StreamReader expectedReader = File.OpenText(ExpectedFileName(ConfigurationFile));
			String expectedContent  = expectedReader.ReadToEnd();      
			expectedReader.Close();

			Assert.AreEqual( expectedContent, actualContent);
		}

		[Test]
		public void TestRemoveNonExistingKey()
		{
			//Prepare expected file
			StreamWriter tw = File.CreateText(ExpectedFileName(ConfigurationFile));
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			tw.WriteLine("    <LocalizationTool>");
			// Key1 must survive: removing a sibling that does not exist, and a path that goes
			// below the value element Key1, must both leave the file unchanged and raise no error.
			tw.WriteLine("      <Key1>val1</Key1>");
			tw.WriteLine("    </LocalizationTool>");
			tw.WriteLine("  </Calbelia>");
			tw.Write("</Configuration>");
			tw.Flush();
			tw.Close();

			ConfigurationManager cm = new ConfigurationManager();
			cm.SetName(ConfigurationFile);

			((IConfiguration)cm).SetString("/Calbelia/LocalizationTool/Key1", "val1");
			((IConfiguration)cm).Remove("/Calbelia/LocalizationToolGUI");
			((IConfiguration)cm).Remove("/Calbelia/LocalizationTool/Key1/Key11");

			cm.Store();

			StreamReader reader = File.OpenText(ConfigurationFile);
			String actualContent = reader.ReadToEnd();            
			reader.Close();

			StreamReader expectedReader = File.OpenText(ExpectedFileName(ConfigurationFile));
			String expectedContent  = expectedReader.ReadToEnd();      
			expectedReader.Close();

			Assert.AreEqual( expectedContent, actualContent);

		}

		[Test]
		public void Rename()
		{
			//Prepare expected file
			StreamWriter tw = File.CreateText(ExpectedFileName(ConfigurationFile));
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			// After Rename only Key2 remains, holding the value val that was set on Key1.
			tw.WriteLine("    <Key2>val</Key2>");
			tw.WriteLine("  </Calbelia>");
			tw.Write("</Configuration>");
			tw.Flush();
			tw.Close();


			ConfigurationManager cm = new ConfigurationManager();
			cm.SetName(ConfigurationFile);
        
			((IConfiguration)cm).SetString("/Calbelia/Key1", "val");

			((IConfiguration)cm).Rename("/Calbelia/Key1", "/Calbelia/Key2");

			cm.Store();

			StreamReader reader = File.OpenText(ConfigurationFile);
			String actualContent = reader.ReadToEnd();            
			reader.Close();

			StreamReader expectedReader = File.OpenText(ExpectedFileName(ConfigurationFile));
			String expectedContent  = expectedReader.ReadToEnd();      
			expectedReader.Close();

			Assert.AreEqual( expectedContent, actualContent);
		}

		[Test]
		public void Copy()
		{
			//Prepare expected file
			StreamWriter tw = File.CreateText(ExpectedFileName(ConfigurationFile));
			tw.WriteLine(XmlDeclaration);
			tw.WriteLine("<Configuration>");
			tw.WriteLine("  <Calbelia>");
			tw.WriteLine("    <Key1>val</Key1>");
			// Copy keeps the source Key1 and adds Key2 with the same value, written in that order.
			tw.WriteLine("    <Key2>val</Key2>");
			tw.WriteLine("  </Calbelia>");
			tw.Write("</Configuration>");
			tw.Flush();
			tw.Close();


			ConfigurationManager cm = new ConfigurationManager();
			cm.SetName(ConfigurationFile);
        
			((IConfiguration)cm).SetString("/Calbelia/Key1", "val");
			((IConfiguration)cm).Copy("/Calbelia/Key1", "/Calbelia/Key2");

			cm.Store();

			StreamReader reader = File.OpenText(ConfigurationFile);
			String actualContent   = reader.ReadToEnd();            
			reader.Close();

			StreamReader expectedReader = File.OpenText(ExpectedFileName(ConfigurationFile));
			String expectedContent  = expectedReader.ReadToEnd();      
			expectedReader.Close();

			Assert.AreEqual( expectedContent, actualContent);

		}
        #endregion

        #region Test Specials
		[Test]
		public void ValueNames()
		{
			// Typed as IConfiguration, so SetName needs a cast to the concrete class.
			IConfiguration cm = new ConfigurationManager();
			((ConfigurationManager)cm).SetName(ConfigurationFile);

			// These keys must be absent at the start, so the test relies on the shared file
			// holding no such keys when it runs.
			Assert.IsFalse(cm.Contains("/Calbelia/Pen/Key1"));
			Assert.IsFalse(cm.Contains("/Calbelia/Pen/Key2"));
			Assert.IsFalse(cm.Contains("/Calbelia/Pen/Key3"));
			Assert.IsFalse(cm.Contains("/Calbelia/Pen/Key4"));
			
			cm.SetString("/Calbelia/Pen/Key1", "val");
			cm.SetInteger("/Calbelia/Pen/Key2", 123);
			cm.SetBoolean("/Calbelia/Pen/Key3", false);
			// One key per setter type, including a double, so GetValueNames is checked across four
			// kinds of value.
			cm.SetDouble("/Calbelia/Pen/Key4", 3.14);

			Assert.IsTrue(cm.Contains("/Calbelia/Pen/Key1"));
			Assert.IsTrue(cm.Contains("/Calbelia/Pen/Key2"));
			Assert.IsTrue(cm.Contains("/Calbelia/Pen/Key3"));
			Assert.IsTrue(cm.Contains("/Calbelia/Pen/Key4"));

			string[] values = cm.GetValueNames("/Calbelia/Pen");
			ArrayList valuesList = new ArrayList(values);
			
			// Exactly four names means /Calbelia/Pen must hold no other values at this point, such
			// as the Version and AKey that TestGet writes into the shared file; names come back
			// without their parent path.
			Assert.AreEqual( 4, valuesList.Count);
			Assert.IsTrue(valuesList.Contains("Key1"));
			Assert.IsTrue(valuesList.Contains("Key2"));
			Assert.IsTrue(valuesList.Contains("Key3"));
			Assert.IsTrue(valuesList.Contains("Key4"));
		}
        #endregion
    }
}

/*
 * Opens a word processor through an application wrapper, creates documents and saves them to a
 * fixed file on the desktop, then checks that the file exists. SetUp deletes any earlier copy, so
 * the existence check can only pass from this run's save.
 */
using System;
using System.IO;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.ApplicationInterfacers.MicrosoftWord
{
	[TestFixture]
	public class MicrosoftWordTest
	{
		private const string SavedWordDocFileName = "Test.doc";

		private static readonly string SavedWordDocFilePath = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.Desktop), SavedWordDocFileName);

		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback = false;
			Assert.IsTrue(Application.IsInstalled, "Microsoft Word must be installed to run this test.");
		}
		
		[SetUp]
		public void SetUp()
		{
			// remove doc file if it already exists.
			if (File.Exists(SavedWordDocFilePath))
				File.Delete(SavedWordDocFilePath);
		}

		[TearDown]
		public void TearDown()
		{

		}

		[Test]
		public void TestGetVersion()
		{
			int version = Application.MajorVersion;
			Assert.IsTrue(version > 0);
		}

		[Category("Interactive")]
		[Test]
		public void TestOpenNewDocumentAndSaveEmpty()
		{
			IApplication application = Application.Create();
			// The application starts hidden, and the test asserts that before making it visible.
			Assert.IsFalse(application.Visible);
			application.Visible = true;

			IDocument document = application.CreateDocument();
			document.SaveAs(SavedWordDocFilePath);

			// The application is quit and disposed before the file check.
			application.Quit();

			application.Dispose();
			
			Assert.IsTrue(File.Exists(SavedWordDocFilePath));
		}

		[Category("Interactive")]
		[Test]
		public void TestOpenNewDocumentAndInsertImageTwiceAndSave()
		{
			string emfFilePath = Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\etc\test.emf");
			
			IApplication application = Application.Create();
			Assert.IsFalse(application.Visible);
			application.Visible = true;

			IDocument document = application.CreateDocument();
			// Pictures are added through the application, not the document, with a page break
			// between the two.
			application.AddPicture(emfFilePath);
			application.InsertPageBreak();
			application.AddPicture(emfFilePath);
			document.SaveAs(SavedWordDocFilePath);

			application.Quit();

			application.Dispose();
			
			Assert.IsTrue(File.Exists(SavedWordDocFilePath));
		}
	}
}

/*
 * Imports a single image into a note-taking application. A section is created at a relative path,
 * a titled page is added to it and the image is placed on that page. The section is then imported
 * through the one instance created in fixture setup, and the test disposes that instance.
 */
using System;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.ApplicationInterfacers
{
	[TestFixture]
	public class MicrosoftOneNoteTest
	{
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback = false;
			Assert.IsTrue(MicrosoftOneNote.IsInstalled, "Microsoft OneNote must be installed to run this test.");
			m_microsoftOneNote = new MicrosoftOneNote();
		}

		[SetUp]
		public void SetUp()
		{

		}

		[TearDown]
		public void TearDown()
		{

		}

		[Test]
		public void TestImportEmf()
		{
			MicrosoftOneNoteSection section = MicrosoftOneNote.CreateSection(@"io2Software Imports\Test.one");
			MicrosoftOneNotePage page = MicrosoftOneNote.CreatePage("EMF");
			MicrosoftOneNoteImage image = MicrosoftOneNote.CreateImage(EmfFilePath);
			
			section.AddPage(page);
			page.AddObject(image);
			m_microsoftOneNote.Import(section);
			m_microsoftOneNote.Dispose();
		}

		private static readonly string EmfFilePath = Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Sample.emf");
		private MicrosoftOneNote m_microsoftOneNote;
	}
}

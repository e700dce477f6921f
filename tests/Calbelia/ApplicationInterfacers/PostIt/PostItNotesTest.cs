/*
 * Exercises a sticky-note application through one IPostItNotes instance, created after the
 * installation check in fixture setup and shared by every test. Tests check for a major version of
 * at least 2 and create notes from empty text, plain text and an EMF image file.
 */
using System;
using System.Drawing.Imaging;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.ApplicationInterfacers.PostIt 
{
	[TestFixture]
	public class PostItNotesTest
	{
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback = false;
			Assert.IsTrue(PostItNotes.IsInstalled, "3M Post-it Notes must be installed to run this test.");
			
			m_postItNotes = new PostItNotes();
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
		public void TestGetVersion()
		{
			Assert.IsTrue(m_postItNotes.Version.Major >= 2);
		}

		[Test]
		[Category("Interactive")]
		public void TestCreateEmptyNote()
		{
			m_postItNotes.CreateTextNote(string.Empty);
		}
		
		[Test]
		[Category("Interactive")]
		public void TestCreateTextNote()
		{
			m_postItNotes.CreateTextNote("Text");
		}	

		[Test]		
		[Category("Interactive")]
		public void TestCreateNoteWithVectorialImage()
		{
			// The EMF note is attempted only after asserting that vector formats are supported.
			Assert.IsTrue(m_postItNotes.SupportsVectorialFormat);
			m_postItNotes.CreateNoteFromImageFile(EmfFilePath, ImageFormat.Emf);
		}

		private static readonly string EmfFilePath = Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Sample.emf");

		private IPostItNotes m_postItNotes; 
	}	
}

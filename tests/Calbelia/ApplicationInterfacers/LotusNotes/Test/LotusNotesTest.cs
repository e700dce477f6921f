/*
 * Drives a desktop mail client through application, workspace and database wrappers to compose
 * mail, task and calendar documents. The fixture stops at once if the client is not installed.
 * Each test then gets a fresh application and workspace, with the workspace set to the
 * application's location and the mail database opened from the application's mail server and file.
 * Teardown disposes the database, workspace and application in the reverse of that order and
 * clears each field, and its null checks let it run after a setup that failed partway.
 */
using System;
using System.Reflection;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.ApplicationInterfacers.LotusNotes.Test
{	
	[TestFixture]
	public class LotusNotesTest
	{
		/// <summary>
		/// Created in SetUp and released in TearDown for every test; the database stays null if
		/// opening it failed.
		/// </summary>
		private IApplication m_application;
		private IWorkspace	 m_workspace;
		private IDatabase 	 m_database;

		#region Setup, TearDown, and TestFixtureSetup

		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback = false;

			Assert.IsTrue(Application.IsInstalled, "Lotus Notes must be installed to run this test.");
		}

		[SetUp]
		public void SetUp() 
		{
			m_application = Application.Create();
			m_workspace = Workspace.Create();

			m_application.Show();

			// Set current location.
			m_workspace.SetCurrentLocation(m_application.Location);

			// Open database.
			// Notes must be running and the ID password should have been entered.
			try
			{
				// The call can fail with the real error wrapped in a TargetInvocationException, as
				// reflection invocation throws it, so the inner exception's message is reported
				// instead.
				m_database = m_workspace.OpenDatabase
					(m_application.MailServer, m_application.MailFile);
			}
			catch(TargetInvocationException exception)
			{
				Assert.Fail(exception.InnerException.Message);
			}
		}
		
		[TearDown]
		public void TearDown() 
		{
			// Tidy up scripting objects.
			if(m_database != null) 
			{
				m_database.Dispose();
				m_database = null;
			}
			
			if(m_workspace != null)
			{
				m_workspace.Dispose();
				m_workspace = null;
			}
			
			if(m_application != null) 
			{
				m_application.Dispose();
				m_application = null;
			}
		}
		#endregion		
		
		
		#region test email
		/// <summary>
		/// Marked Interactive so a runner can exclude it by category; it composes a memo, fills its
		/// address, subject and body fields, then imports three images.
		/// </summary>
		[Test]
		[Category("Interactive")]
		public void TestCreateEmail()
		{
			IDocument document = null;
			
			document = m_workspace.ComposeMemoDocument(m_application.MailServer, m_application.MailFile);
			document.FieldSetTextSubject("test");
			document.FieldSetTextEnterSendTo("recipient@mail.example");
			document.FieldSetTextEnterCopyTo("copy@mail.example");
			document.FieldSetTextEnterBlindCopyTo("blindcopy@mail.example");
			document.FieldSetTextBody("this is a test");
			// Every compose test enters the body field before importing images, and the imports
			// are the last steps before the document is disposed.
			document.GotoBodyField();
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\One Page 072.jpg"));
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\Two Page 073.jpg"));
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\Three Page 074.jpg"));

			// Only the document wrapper is disposed here; the application, workspace and database
			// are left to TearDown.
			document.Dispose();
		}
		#endregion

		#region test todo
		[Test]
		[Category("Interactive")]
		public void TestCreateToDoEntry()
		{
			IDocument document = null;
			
			document = m_workspace.ComposeTaskDocument(m_application.MailServer, m_application.MailFile);
			document.FieldSetTextSubject("Gold Master of Twist 3.1");
			document.FieldSetTextDueDate(new DateTime(2004,11,15));
			document.FieldSetTextAlarm();
			document.GotoBodyField();
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\One Page 072.jpg"));
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\Two Page 073.jpg"));
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\Three Page 074.jpg"));

			document.Dispose();
		}
		#endregion

		#region test calendar entry
		[Test]
		[Category("Interactive")]
		public void TestCreateCalendarEntry()
		{
			IDocument document = null;
			
			document = m_workspace.ComposeCalendarDocument(m_application.MailServer, m_application.MailFile);
			document.FieldSetTextSubject("Visite Exemplia");
			document.FieldSetTextStartDate(new DateTime(2004,11,9));
			// Runs from 13:30 to 14:30 on the same day, a one-hour entry.
			document.FieldSetTextStartTime(new TimeSpan(0,13,30,0));
			document.FieldSetTextEndDate(new DateTime(2004,11,9));
			document.FieldSetTextEndTime(new TimeSpan(0,14,30,0));
			document.FieldSetTextAlarm();
			document.GotoBodyField();
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\One Page 072.jpg"));
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\Two Page 073.jpg"));
			document.ImportJpegImage(Environment.ExpandEnvironmentVariables("%Loli%\\DotNet\\Core\\Test\\Resource\\Three Page 074.jpg"));

			document.Dispose();
		}
		#endregion
	}

}

/*
 * Creates mail, task and appointment items through an application wrapper. Fixture setup fails
 * fast when the application is not installed, and SetUp checks before each test that a positive
 * major version is reported. Every item test follows the same order: create the application, log
 * on, create and fill an item, save it, log off. A finally block disposes the item and then the
 * application, each only if it was assigned, so an exception from Create or Logon does not lead to
 * a null dereference.
 */
using System;
using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.ApplicationInterfacers.MicrosoftOutlook
{	
	[TestFixture]
	public class MicrosoftOutlookTest
	{
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback = false;
			Assert.IsTrue(Application.IsInstalled, "Microsoft Outlook must be installed to run this test.");

			int version = Application.MajorVersion;
		}

		[SetUp]
		public void SetUp()
		{
			Assert.IsTrue(Application.MajorVersion > 0);
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void TestGetVersion()
		{
		}
		
		[Test]
		public void TestCreateEmail()
		{
			IApplication application = null;
			IItem item = null;

			try
			{
				application = Application.Create();

				application.Logon();

				item = application.CreateMailItem();
				item.Subject = "subject";
				item.To = "to";
				item.Cc = "cc";
				item.Bcc = "bcc";
				item.Body = "body";
				item.NoAging = true;
				item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\One Page 072.jpg"));
				item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Two Page 073.jpg"));
				item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Three Page 074.jpg"));
				// The mail item is saved and closed before being shown, whereas the task and
				// appointment tests show the item first and save it after filling it.
				item.CloseSave();

				item.DisplayVisible();

				application.Logoff();
			}
			finally
			{
				if (item != null)
					item.Dispose();
				if (application != null)
					application.Dispose();
			}
		}

		[Test]
		public void TestCreateThreeEmails()
		{
			IApplication application = null;
			IItem item = null;

			try
			{
				application = Application.Create();
				application.Logon();

				// Three items are made in turn, and each field gets the suffix i + 1, so the first
				// subject is subject1 and the last is subject3; the switch attaches a different
				// image to each item.
				for (int i = 0; i < 3; i++)
				{
					item = application.CreateMailItem();
					item.Subject = "subject" + (i + 1);
					item.To = "to" + (i + 1);
					item.Cc = "cc" + (i + 1);
					item.Bcc = "bcc" + (i + 1);
					item.Body = "body " + (i + 1);
					item.NoAging = true;
					switch(i)
					{
						case 0: item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\One Page 072.jpg")); break;
						case 1: item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Two Page 073.jpg")); break;
						case 2: item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Three Page 074.jpg")); break;
					}
					item.CloseSave();

					item.DisplayVisible();

					// Disposing and clearing the item inside the loop means the finally block
					// disposes only an item left open by an exception.
					item.Dispose();
					item = null;
				}

				application.Logoff();
			}
			finally
			{
				if (item != null)
					item.Dispose();

				if (application != null)
					application.Dispose();
			}
		}

		[Test]
		public void TestCreateToDoEntry()
		{
			IApplication application = null;
			IItem item = null;

			try
			{
				application = Application.Create();
				application.Logon();

				item = application.CreateTaskItem();
				item.DisplayVisible();
				item.DueDate = new DateTime(2004,12,15);
				item.Subject = "Birthday";
				item.ReminderSet = true;
				item.Attach(Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\One Page 072.jpg"));
				item.Body = "Happy birthday Bruno!";
				item.NoAging = true;
				item.Save();

				application.Logoff();
			}
			finally
			{
				if (item != null)
					item.Dispose();
				if (application != null)
					application.Dispose();
			}
		}

		[Test]
		public void TestCreateCalendarEntry()
		{
			IApplication application = null;
			IItem item = null;

			try
			{
				application = Application.Create();
				application.Logon();

				item = application.CreateAppointmentItem();
				item.DisplayVisible();
				item.Subject = "Banque Exemple";
				item.ReminderSet = true;
				// A 90-minute appointment, from 16:30 to 18:00.
				item.Start = new DateTime(2004,11,2,16,30,0);
				item.End = new DateTime(2004,11,2,18,0,0);
				item.Body = "";
				item.NoAging = true;
				item.Save();

				application.Logoff();
			}
			finally
			{
				if (item != null)
					item.Dispose();
				if (application != null)
					application.Dispose();
			}
		}

		private static readonly string EmfFilePath = Environment.ExpandEnvironmentVariables(@"%Loli%\DotNet\Core\Test\Resource\Sample.emf");
	}
}

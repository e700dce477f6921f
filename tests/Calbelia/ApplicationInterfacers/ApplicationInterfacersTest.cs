/*
 * Collects the lexicons of every available lexicons application into one list and checks that at
 * least one was found. Each application is refreshed first when it supports serialization, and is
 * disposed whether or not reading its lexicons succeeds.
 */
using System;
using System.Collections;
using Calbelia.Testing;
using NUnit.Framework;
using Calbelia.Lexicons;

namespace Calbelia.ApplicationInterfacers
{
	[TestFixture]
	public class ApplicationInterfacersTest : TestCase
	{
		
		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}
		
		[SetUp]
		public override void SetUp()
		{
			base.SetUp();
		}

		[TearDown]
		public override void TearDown()
		{}

		[Test]
		public void GetAllLexicons()
		{
			Console.WriteLine("Start");
			ArrayList lexiconsContainer = new ArrayList();

			foreach(ILexiconsAppWrapper app in ApplicationsManager.GetManager().AllAvailableLexiconsApplications)
				try
				{
					Console.WriteLine("Application: " + app.ApplicationName);

					if(app as ISerializableLexiconsAppWrapper != null)
						(app as ISerializableLexiconsAppWrapper).Refresh();
					
					ArrayList tempContainer = new ArrayList(app.Lexicons);
					lexiconsContainer.AddRange(tempContainer);
				}
				catch(Exception exception)
				{
					// Any exception from one application ends the test with its message, and the
					// finally block still disposes that application.
					Assert.Fail(exception.Message);
				}
				finally
				{
					app.Dispose();
				}					

			Assert.IsTrue(lexiconsContainer.Count > 0);

			Console.WriteLine("Lexicon1 value id: " + lexiconsContainer[0].ToString());
			Console.WriteLine("Lexicon2 value id: " + lexiconsContainer[1].ToString());
			Console.WriteLine("End");
		}
	}
}

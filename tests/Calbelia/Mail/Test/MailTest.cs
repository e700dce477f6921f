/*
 * Exercises the mail helper against the mail clients the machine reports: listing clients, reading
 * and resetting the default client name, and looking up clients by name. Error feedback from the
 * log is switched off for the whole fixture before any test runs.
 */
using System;

using NUnit.Framework;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Mail.Test
{
    [TestFixture]
    public class MailTest
    {
        /// <summary>
        /// Initialisation rid of the error feedback
        /// Mail API may return error values since we are trying stuff
        /// WE do not want a to get an error when testing.
        /// </summary>
        [TestFixtureSetUp]
        public void TestFixtureSetUp()
        {
            Log.ErrorFeedback = false;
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
        public void DefaultClient()
        {
            foreach (IMailClient c in MailHelper.MapiClients)
            {
                Console.WriteLine(c);
            }

            // The machine must have a default client whose name is non-empty and resolves through
            // GetClient to a client.
            string clientName = MailHelper.DefaultClientName;

            Assert.IsNotNull(clientName);
            Assert.IsTrue(clientName.Length > 0);
            Assert.IsNotNull(MailHelper.GetClient(clientName));

            Console.WriteLine("Default client: {0}", MailHelper.GetClient(clientName));
        }

        [Test]
        public void ResetDefaultClient()
        {
            string oldName = MailHelper.DefaultClientName;
            try
            {
                // This changes the real machine setting, so the finally block puts the old name
                // back even when the assert fails.
                MailHelper.DefaultClientName = String.Empty;
                Assert.AreEqual(0, MailHelper.DefaultClientName.Length);
            }
            finally
            {
                MailHelper.DefaultClientName = oldName;
            }
        }

        [Test]
        public void GetInexistingClient()
        {
            // An unknown name gives null, while an empty name, tested below, throws
            // ArgumentOutOfRangeException instead.
            Assert.IsNull(MailHelper.GetClient("Dummy"));
        }

        [Test][ExpectedException(typeof(System.ArgumentOutOfRangeException))]
        public void GetEmptyClient()
        {
            MailHelper.GetClient(String.Empty);
        }

        [Test]
        public void Spike()
        {
			// Prints the directory part of a path string that also carries a command-line switch;
			// nothing is asserted.
			Console.WriteLine(System.IO.Path.GetDirectoryName(
				"C:\\PROGRA~1\\AMERIC~1.0\\aol.exe -smailbox"));
        }
    }
}

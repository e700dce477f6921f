/*
 * End-to-end tests of the iTunes wrapper's lifecycle against a real process, with an application
 * manager acting as an outside observer and controller. SetUp kills any running instance and
 * asserts that none is left, and TearDown kills again, so each case starts with no process
 * running. The cases cover a launch by the wrapper followed by Dispose or by a COM Quit, an
 * external kill followed by a relaunch through the same wrapper, and an instance started
 * externally before or after the wrapper is created. In those last two, Dispose must leave the
 * process running and not minimized.
 */
using System.Threading;
using iTunesLib;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using NUnit.Framework.Extensions;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
    [TestFixture]
    public class iTunesTest : TestCase
    {
        const int LaunchingDelay = 5000;
        const int ExitDelay = 20000;
        const int OperationTimeout = 5000;
        const string PrivatePlaylistName = "ITunesTests";
        const int TestRepetitionCount = 2;
        IApplicationManager m_applicationManager;
        IiTunes m_application;

        [TestFixtureSetUp]
        public override void FixtureSetUp()
        {
            base.FixtureSetUp();
        }

        [TestFixtureTearDown]
        public override void FixtureTearDown()
        {
            base.FixtureTearDown();
        }

        [SetUp]
        public override void SetUp()
        {
            base.SetUp();
            m_applicationManager = ApplicationManager.Create(
                iTunes.iTunesExecutablePath,
                iTunes.iTunesHelperExecutablePath);
            // Ensures no iTunes process from an earlier test or session is running; the next
            // assertion stops the test if the kill did not work.
            ExternalKill();
            Assert.IsFalse(m_applicationManager.Running);
        }

        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
            // Kills the process even when a test ended with iTunes running, so the next test's
            // SetUp assertion can hold.
            ExternalKill();
        }

        #region Auxiliary methods

        IiTunes CreateApplication()
        {
            // OperationTimeout fills the first and third arguments and ExitDelay the second; the
            // private playlist name is fixed for all cases.
            return new iTunes(OperationTimeout, ExitDelay, OperationTimeout, PrivatePlaylistName);
        }

        #endregion Auxiliary methods

        [Test]
        [Category("EndToEnd")]
        public void Case1A()
        {
            m_application = CreateApplication();
            m_application.Launch();
            Assert.IsTrue(m_applicationManager.Running);
            // A process started by the wrapper is expected to be minimized.
            Assert.IsTrue(m_applicationManager.IsMinimized);

            m_application.Dispose();
            // Gives the process up to ExitDelay to end before Running is checked.
            m_applicationManager.WaitForExit(ExitDelay);
            Assert.IsFalse(m_applicationManager.Running);
        }

        [Test]
        [Category("EndToEnd")]
        public void Case1B()
        {
            m_application = CreateApplication();
            m_application.Launch();
            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsTrue(m_applicationManager.IsMinimized);

            // Quits through a separate COM client, bypassing the wrapper, and still expects the
            // process to exit.
            iTunesApp iTunes = new iTunesAppClass();
            iTunes.Quit();
            m_applicationManager.WaitForExit(ExitDelay);
            Assert.IsFalse(m_applicationManager.Running);
        }

        [Test]
        [Category("EndToEnd")]
        public void Case2()
        {
            ExternalLaunch();
            m_application = CreateApplication();
            Assert.IsTrue(m_applicationManager.Running);
            // An externally launched instance is not minimized, and creating the wrapper must not
            // change that.
            Assert.IsFalse(m_applicationManager.IsMinimized);

            m_application.Dispose();
            // Disposing a wrapper that did not start the process must leave it running.
            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsFalse(m_applicationManager.IsMinimized);
        }

        [Test]
        [Category("EndToEnd")]
        public void Case3()
        {
            m_application = CreateApplication();
            m_application.Launch();
            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsTrue(m_applicationManager.IsMinimized);

            new iTunesAppClass();
            ExternalKill();
            Assert.IsFalse(m_applicationManager.Running);

            // After the external kill, Launch on the same wrapper must start a new process, again
            // minimized.
            m_application.Launch();
            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsTrue(m_applicationManager.IsMinimized);
        }

        [Test]
        [Category("EndToEnd")]
        public void Case4()
        {
            m_application = CreateApplication();
            // Same checks as Case2, but the wrapper exists before the external launch, so it must
            // cope with a process that appears after it was created.
            ExternalLaunch();
            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsFalse(m_applicationManager.IsMinimized);

            m_application.Dispose();
            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsFalse(m_applicationManager.IsMinimized);
        }

        /// <summary>
        /// Runs TestRepetitionCount times, each with its own SetUp and TearDown.
        /// </summary>
        [RepeatedTest(TestRepetitionCount)]
        [Category("EndToEnd")]
        public void Relaunch()
        {
            m_application = CreateApplication();
            // Status stays Undefined before any Launch, and calling Exit without a prior Launch
            // must not change it.
            Assert.AreEqual(Status.Undefined, m_application.Status);

            m_application.Exit();
            Assert.AreEqual(Status.Undefined, m_application.Status);
        }

        #region Auxiliary methods

        void LetAChanceToApplicationToReact(int delay)
        {
            Thread.Sleep(delay);
        }

        void ExternalLaunch()
        {
            // Starts iTunes through the manager rather than the wrapper, waiting LaunchingDelay.
            m_applicationManager.Launch(LaunchingDelay);
        }

        void ExternalKill()
        {
            m_applicationManager.Exit();
        }

        #endregion Auxiliary methods
    }
}

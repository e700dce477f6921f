/*
 * Interactive spike that builds an application manager for the iTunes executable and helper before
 * each test. Its one test looks for an upgrade window owned by that manager's process and closes
 * it when one is found. It prints whether a window was found, so it is meant to be watched rather
 * than to pass or fail on its own.
 */
using System;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Runtime;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
    [TestFixture]
    public class iTunesSpikes : TestCase
    {
        const int Delay = 1000;
        const int DyingDelay = 5000;
        IApplicationManager m_applicationManager;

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
        }

        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
        }

        [Test]
        [Category("Interactive")]
        public void DetectAndCloseUpgradeWindow()
        {
            IWindowFinder windowFinder = new iTunesUpgradeWindowFinder();
            // The finder is limited to the manager's process, and this must be set before Search
            // is called.
            windowFinder.ProcessId = m_applicationManager.ProcessId;
            Win32.NativeWindowHandle handle = windowFinder.Search(10000);
            Console.WriteLine("Handle found {0}", handle != Win32.NativeWindowHandle.NullWindow);
            // A search that finds nothing returns NullWindow, so Close is only called on a real
            // handle.
            if (handle != Win32.NativeWindowHandle.NullWindow)
            {
                handle.Close();
            }
        }

        private void Log(string message)
        {
            Console.WriteLine(message);
            Console.Out.Flush();
        }
    }
}

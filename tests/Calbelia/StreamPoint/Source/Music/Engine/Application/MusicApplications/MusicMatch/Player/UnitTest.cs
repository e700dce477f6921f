/*
 * Interactive tests for the MusicMatch player area, meant to be run by hand. ShowDialog turns on
 * logging and opens the harness form modally. The two finder tests look for a window in the
 * process with the fixed ProcessId, each with a search limit of 10000. They print whether a window
 * was found, and the second test also closes the window it finds.
 */
using System;
using NUnit.Framework;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.MusicMatch.Player
{
	/// <summary>
	/// Summary description for UnitTest.
	/// </summary>
	[TestFixture]
    public class UnitTest : TestCase
	{
        /// <summary>
        /// The window searches target whatever process has this id at run time.
        /// </summary>
        private const int ProcessId = 5676;

        private IWindowFinder m_windowFinder;
        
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
		}
		
		[TearDown]
		public override void TearDown()
		{
 			base.TearDown();
		}

        [Test]
        [Category("Interactive")]
        public void ShowDialog()
        {
            // Logging is switched on before the form opens, so actions in the harness are logged.
            Log.Enabled = true;
            MusicMatchApplicationHarnessView viewer = new MusicMatchApplicationHarnessView();
            // ShowDialog blocks until the form is closed.
            viewer.ShowDialog();
        }

        [Test]
        [Category("Interactive")]
        public void FindLoginWindow()
        {
            m_windowFinder = new MusicMatchLoginWindowFinder();
            m_windowFinder.ProcessId = ProcessId;
            Calbelia.Win32.NativeWindowHandle windowHandle = m_windowFinder.Search(10000);
            // Success is judged only by whether the handle differs from NullWindow.
            Console.WriteLine("Window found : {0}", windowHandle != Calbelia.Win32.NativeWindowHandle.NullWindow);
        }

        [Test]
        [Category("Interactive")]
        public void FindWindowAndCloseIt()
        {
            // "#32770" is the standard Win32 dialog window class. The second argument is a pattern
            // matched against the window title.
            m_windowFinder = new WindowFinder("#32770", @"Musicmatch Jukebox(.*)");
            m_windowFinder.ProcessId = ProcessId;
            Calbelia.Win32.NativeWindowHandle windowHandle = m_windowFinder.Search(10000);
            Console.WriteLine("Window found : {0}", windowHandle != Calbelia.Win32.NativeWindowHandle.NullWindow);
            // The window is closed only when it was found; a NullWindow result is left alone.
            if (windowHandle != Calbelia.Win32.NativeWindowHandle.NullWindow)
                windowHandle.Close();
        }    
    }
}

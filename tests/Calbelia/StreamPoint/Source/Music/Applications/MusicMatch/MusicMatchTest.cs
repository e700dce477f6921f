/*
 * An NUnit fixture that tests MusicMatch as a real external program. SetUp builds an application
 * manager over the MusicMatch executable paths, so each test can ask whether that process is
 * running or minimized. Case1A creates MusicMatch, expects the process to be running and
 * minimized, disposes it, waits up to ExitDelay, and then expects the process to be gone.
 * ShowDialog opens the manual harness form, and TrackDuration only prints numbers to the console.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DirectorLib;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using Calbelia.Win32;
using NUnit.Framework;
using Application=System.Windows.Forms.Application;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// Summary description for MusicMatchTests.
	/// </summary>
	[TestFixture]
	public class MusicMatchTest : TestCase
	{
	    /// <summary>
	    /// These three values are passed to the MusicMatch constructor as its launching delay, exit
	    /// delay and operation timeout. ExitDelay also bounds WaitForExit, and Timeout bounds
	    /// Launch.
	    /// </summary>
	    private const int       LaunchingDelay  = 5000;
	    private const int       ExitDelay       = 5000;
	    private const int       Timeout         = 5000;

        private IApplicationManager                m_applicationManager;
        private IApplication                       m_application;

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

			// A new manager is created before every test over the player executable and its seven
			// companion executables.
			m_applicationManager                = ApplicationManager.Create(MusicMatch.MusicMatchExecutablePath,
                                                                            MusicMatch.MusicMatchDirectorExecutablePath,
                                                                            MusicMatch.MusicMatchUpdateMgr1ExecutablePath,
                                                                            MusicMatch.MusicMatchUpdateMgr2ExecutablePath,
                                                                            MusicMatch.MusicMatchTDMExecutablePath,
                                                                            MusicMatch.MusicMatchTaskExecutablePath,
                                                                            MusicMatch.MusicMatchTrayExecutablePath,
                                                                            MusicMatch.MusicMatchDiagExecutablePath);
        }
        
		[TearDown] 
		public override void TearDown() 
		{
			base.TearDown();
		}


        private IApplication CreateApplication()                                                   
        {
            // Case1A checks Running right after this call, so construction alone is expected to
            // leave the process running and minimized.
            return new MusicMatch(LaunchingDelay, ExitDelay, Timeout);
        }

        [Test, Category("Interactive")]
        public void ShowDialog()
        {
            MusicMatchHarnessView harnessView           = new MusicMatchHarnessView();            
            // ShowDialog blocks until the form is closed, which is why the test sits in the
            // Interactive category.
            harnessView.ShowDialog();
        }

        [Test, Category("EndToEnd")]
        public void Case1A()
        {
            m_application                       = CreateApplication();

            Assert.IsTrue(m_applicationManager.Running);
            Assert.IsTrue(m_applicationManager.IsMinimized);

            ((IDisposable) m_application).Dispose();
            // The wait gives the process up to ExitDelay to terminate after Dispose, before
            // Running is checked again.
            m_applicationManager.WaitForExit(ExitDelay);


            Assert.IsFalse(m_applicationManager.Running);
            
        }
        
        [Test, Category("Spike")]
        public void TrackDuration()
        {
            int duration            = 2321432;
            // Integer division truncates, so 2321432 / 16121 prints 144.
            Console.WriteLine(duration / 16121);        
            // TicksPerSecond is 10,000,000, so the difference printed below should be close to
            // that value for the one-second sleep.
            Console.WriteLine(TimeSpan.TicksPerSecond);
            long ticks1 =  DateTime.Now.Ticks;
            Thread.Sleep(1000);
            long ticks2 =  DateTime.Now.Ticks;

            Console.WriteLine(ticks2 - ticks1);
        }

        /// <summary>
        /// Sleep from NUnit surcharge the console. This method permit to us to lost focus from application
        /// </summary>
        private void LetAChanceToApplicationToReact(int delay)
        {
            // The calling thread is blocked for the given number of milliseconds.
            Thread.Sleep(delay);
        }

        private void ExternalLaunch()
        {
            // The launch goes through the manager directly with the Timeout bound, without
            // creating a MusicMatch object.
            m_applicationManager.Launch(Timeout);
        }

        private void ExternalKill()
        {
            // The exit goes through the manager directly, without disposing any MusicMatch object.
            m_applicationManager.Exit();
        }
    }
}

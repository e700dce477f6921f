/*
 * Developer utilities written as NUnit tests tagged "Spike" and run by hand. They delete
 * configuration and repository files, stop and start the application executables, and update the
 * write time of two AssemblyInfo files. Some tests also experiment with WaitHandle.WaitAny, the
 * executing assembly's file name, and a log timer that is started and shown from two separate
 * classes. Paths come from the %Streampoint% environment variable, expanded once when the class
 * loads. The composite tests call the single-purpose tests directly and in a fixed order.
 */
#region using

using System;

using Calbelia.IO;
using Calbelia.StreamPoint.Core;
using Calbelia.Testing;

using NUnit.Framework;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    [TestFixture]
    public class Utilities :
        TestCase
    {
        #region overrides

        /// <summary>
        /// Each of these four overrides only forwards to the base class, so the base TestCase setup
        /// and teardown run under this fixture's NUnit attributes.
        /// </summary>
        [TestFixtureSetUp]
        public override void FixtureSetUp ()
        {
            base.FixtureSetUp ();
        }

        [TestFixtureTearDown]
        public override void FixtureTearDown ()
        {
            base.FixtureTearDown ();
        }

        [SetUp]
        public override void SetUp ()
        {
            base.SetUp ();
        }

        [TearDown]
        public override void TearDown ()
        {
            base.TearDown ();
        }

        #endregion

        #region fields

        #region paths

        /// <summary>
        /// ExpandEnvironmentVariables leaves "%Streampoint%" untouched when the variable is not
        /// set, so these paths would then stay relative and unresolved.
        /// </summary>
        private static readonly string StreampointExePath =
            Environment.ExpandEnvironmentVariables ("%Streampoint%\\Application\\Main\\Launcher\\bin\\Release\\Streampoint.exe");

        private static readonly string WMPServerExePath =
            Environment.ExpandEnvironmentVariables ("%Streampoint%\\Application\\Sources\\Music\\Applications\\WMPPlayer\\Server\\bin\\Release\\Streampoint.WMPServer.exe");

        private static readonly string DeviceMediaremoteAssemblyInfoPath =
            Environment.ExpandEnvironmentVariables ("%Streampoint%\\Application\\Devices\\MediaRemote\\Engine\\Source\\AssemblyInfo.cs");

        private static readonly string MusicAssemblyInfoPath =
            Environment.ExpandEnvironmentVariables ("%Streampoint%\\Application\\Sources\\Music\\Engine\\Source\\AssemblyInfo.cs");

        #endregion

        #endregion

        #region tests

        [Test]
        [Category ("Spike")]
        public void RemoveMusicRepository ()
        {
            string path = Configuration.MusicUserFilePath;
            DeleteFile (path);
        }

        [Test]
        [Category ("Spike")]
        public void RemoveMusicConfigurationFile ()
        {
            string path = Configuration.MusicConfigurationFilePath;
            DeleteFile (path);
        }

        [Test]
        [Category ("Spike")]
        public void RemoveSourceEngineConfigurationFile ()
        {
            string path = Configuration.SourceEngineConfigurationFilePath;
            DeleteFile (path);
        }

        [Test]
        [Category ("Spike")]
        public void RemoveStreamPointConfigurationFile ()
        {
            string path = Configuration.StreamPointConfigurationFilePath;
            DeleteFile (path);
        }

        [Test]
        [Category ("Spike")]
        public void RemoveStreamPointAllConfigurationFiles ()
        {
            // This removes the whole root configuration folder, so it covers what the three
            // single-file removals above delete separately.
            string path = Configuration.RootConfigurationFolderPath;
            DeleteFolder (path);
        }

        [Test]
        [Category ("Spike")]
        public void RemoveStreamPointAllFiles ()
        {
            // Both calls go straight to the other test methods, so this runs folder removal and
            // then repository removal in one test.
            RemoveStreamPointAllConfigurationFiles ();
            RemoveMusicRepository ();
        }

        [Test]
        [Category ("Spike")]
        public void KillStreamPointExes ()
        {
            // The same variable is reused for each executable, and Exit is called only when that
            // executable reports it is running.
            Runtime.IApplicationManager application =
                Runtime.ApplicationManager.Create (StreampointExePath);

            if (application.Running)
                application.Exit ();

            application =
                Runtime.ApplicationManager.Create (WMPServerExePath);

            if (application.Running)
                application.Exit ();
        }

        [Test]
        [Category ("Spike")]
        public void CLEAN_StreamPoint ()
        {
            // This removes the files first and then stops the executables, all in one test.
            RemoveStreamPointAllFiles ();
            KillStreamPointExes ();
        }

        [Test]
        [Category ("Spike")]
        public void Touch_DeviceMediaRemoteEngine ()
        {
            Touch (DeviceMediaremoteAssemblyInfoPath);
        }

        [Test]
        [Category ("Spike")]
        public void Touch_MusicEngine ()
        {
            Touch (MusicAssemblyInfoPath);
        }

        [Test]
        [Category ("Spike")]
        public void LaunchStreamPoint ()
        {
            Runtime.IApplicationManager  application =
                Runtime.ApplicationManager.Create (StreampointExePath);

            // The 2000 argument is passed unchanged to the application manager's Launch.
            application.Launch (2000);
        }

        [Test]
        [Category ("Spike")]
        public void AutoResetEventWaitAny ()
        {
            // All three events start unsignaled. Because AutoResetEvent resets itself when a wait
            // takes it, each handle that is Set is consumed by the next WaitAny.
            System.Threading.AutoResetEvent one =
                new System.Threading.AutoResetEvent (false);

            System.Threading.AutoResetEvent two =
                new System.Threading.AutoResetEvent (false);

            System.Threading.AutoResetEvent three =
                new System.Threading.AutoResetEvent (false);

            int index;
            
            // intitial condition with no handles signal

            index =
                System.Threading.WaitHandle.WaitAny (
                    new System.Threading.WaitHandle[] { one, two, three }, 100, false);

            // 258 is WaitHandle.WaitTimeout, which WaitAny returns when no handle is signaled
            // within the 100 ms timeout.
            Assert.AreEqual (258, index);

            // first handle signaled

            one.Set ();

            index =
                System.Threading.WaitHandle.WaitAny (
                    new System.Threading.WaitHandle[] { one, two, three }, 100, false);

            // One is consumed and reset here, so it cannot satisfy the next wait.
            Assert.AreEqual (0, index);

            // second handle signaled

            two.Set ();

            index =
                System.Threading.WaitHandle.WaitAny (
                    new System.Threading.WaitHandle[] { one, two, three }, 100, false);

            // Only two is signaled now, so the result is 1 and not 0. If one had not reset, the
            // lowest signaled index, 0, would have been returned.
            Assert.AreEqual (1, index);

            // third handle signaled

            three.Set ();

            index =
                System.Threading.WaitHandle.WaitAny (
                    new System.Threading.WaitHandle[] { one, two, three }, 100, false);

            Assert.AreEqual (2, index);
        }

        [Test]
        [Category ("Spike")]
        public void AssemblyName ()
        {
            // This prints only the file name, such as "X.dll", of the assembly containing this
            // test, with its folder stripped.
            Console.WriteLine (System.IO.Path.GetFileName (System.Reflection.Assembly.GetExecutingAssembly ().Location));
        }

        [Test]
        [Category ("Spike")]
        public void PerformanceMeasurementWithLog ()
        {
            // StartTimerClass and ShowTimeClass each hold their own static Log. The timer is
            // started through one and shown through the other under the shared key "T", with a
            // one-second sleep in between.
            StartTimerClass start =
                        new StartTimerClass ();

            ShowTimeClass show =
                new ShowTimeClass ();

            start.DoIt ();

            System.Threading.Thread.Sleep (1000);

            show.DoIt ();
        }

        #endregion

        #region operations

        private void DeleteFile (string path)
        {
            // A missing file is skipped without error.
            if (!System.IO.File.Exists (path))
                return;

            // File.Delete fails on a read-only file, so the attribute is cleared first.
            FileServices.RemoveFileAttribute (
                path,
                System.IO.FileAttributes.ReadOnly);

            System.IO.File.Delete (path);
        }

        private void Touch (string path)
        {
            // The write time is updated only for a file that exists. A missing path is skipped
            // without error.
            if (!System.IO.File.Exists (path))
                return;

            // For a read-only file, the attribute is cleared around the write-time update and then
            // restored, so the file stays read-only as it was. Only its last write time changes.
            if (FileServices.IsReadOnly (path))
            {
                FileServices.RemoveFileAttribute (
                    path,
                    System.IO.FileAttributes.ReadOnly);

                System.IO.File.SetLastWriteTime (path, DateTime.Now);

                FileServices.SetReadOnly (path);
            }
            else
                System.IO.File.SetLastWriteTime (path, DateTime.Now);
        }

        public class StartTimerClass
        {
            #region log

            [NonSerializedAttribute]
            private static Diagnostics.Log.Log Log = new Diagnostics.Log.Log ();

            #endregion

            public void DoIt ()
            {
                Log.StartTimer ("T", "");
            }
        }

        public class ShowTimeClass
        {
            #region log

            [NonSerializedAttribute]
            private static Diagnostics.Log.Log Log = new Diagnostics.Log.Log ();

            #endregion

            public void DoIt ()
            {
                Log.ShowTimer ("T", "");
            }
        }

        #endregion
    }
}

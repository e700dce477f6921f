/*
 * Checks FileWatcher, which reports changes to files matching a filter in a folder through
 * FileChangedEvent, against real file writes in the TEMP folder. Each test gets a new watcher
 * built with a 200 ms delay and already stopped, pointed at the folder of file1.cs with a *.cs
 * filter. Tests that expect events start the watcher themselves. A handler counts notifications,
 * and the tests sleep for fixed times so the watcher can report and its timer can run out. A burst
 * of writes within the delay is expected to give one notification. Consumer is an IObserver that
 * records the last notification it receives.
 */
using System;
using System.IO;
using System.Threading;

using NUnit.Framework;

namespace Calbelia.Notifications
{
	#region OneConsumerUT

	public class Consumer : IObserver
	{
        public Consumer() {}

		int    m_state  = 0;
		object m_sender = null;

        void IObserver.Update(object sender, NotificationEventArgs arg)
        {
			// Data must hold a boxed int, such as the State value a Producer sends; any other type
			// makes the cast throw.
			State  = (int)arg.Data;
            Sender = sender;
        }

		public int State
		{
			get { return m_state; }
			set { m_state = value; }
		}
	
		public object Sender
		{
			get { return m_sender; }
			set { m_sender = value; }
		}
	}
	
	#endregion OneConsumerUT
	
	/// <summary>
	/// FileWatcher Test
	/// </summary>
	[TestFixture]
	public class FileWatcherTest
	{
		private const string TempEnvVariable    = "TEMP";
		private const string AllFiles           = "*.*";
		private const string CSFiles            = "*.cs";
		private const string CodeFiles          = "*.cs;*.cpp";
		/// <summary>
		/// Delay is handed to the watcher, and Latency is the time the tests allow for a
		/// notification to arrive. Waiting Delay + Latency (300 ms) lets the watcher's timer run
		/// out.
		/// </summary>
		private const int    Delay              = 200;
		private const int    Latency            = 100;
		/// <summary>
		/// Read once when the type loads. FilePath joins it with a backslash, so the tests expect a
		/// Windows path, and the handler's FullPath is compared to it.
		/// </summary>
		private static string FolderPath        = Environment.GetEnvironmentVariable(TempEnvVariable);
		private static string FilePath          = FolderPath + "\\file1.cs";

		// States list ...
		private   FileWatcher m_fileWatcher;
		private   int         m_notificationCount;
		private   string      m_fileModifiedpath;

		protected void OnFileChangedOutside(object sender, FileSystemEventArgs e)
		{
			m_notificationCount++;
			m_fileModifiedpath = e.FullPath;
		}

		protected static void GiveWatcherAChanceToNotify()
		{
			Thread.Sleep(Latency);
		}

		protected static void WaitForWatcherTimerExpiration()
		{
			Thread.Sleep(Delay + Latency);
		}

		[SetUp]
		public void SetUp()
		{
			m_fileWatcher = new FileWatcher(Delay);
			// Stopped right after construction so a test gets events only after calling Start;
			// CreationFileWatcherDisabled depends on this.
			m_fileWatcher.Stop();
			
			FileInfo fileInfo = new FileInfo(FilePath);
			m_fileWatcher.Path   = fileInfo.DirectoryName;
			m_fileWatcher.Filter = CSFiles;
			m_fileWatcher.FileChangedEvent += new FileWatcher.FileChangedHandler(this.OnFileChangedOutside);
        }                      

		[TearDown]
		public void TearDown()
		{
			m_fileWatcher.Stop();
			m_notificationCount = 0;
			// Counters are reset here because the handler writes them; the next SetUp builds a new
			// watcher and subscribes again.
			m_fileModifiedpath  =	String.Empty;
		}
		
		[Test]
		public void CreationFileWatcherDisabled()
		{
			StreamWriter w = File.CreateText(FilePath);
			w.Write("blabla blabla");
			w.Close();

			// With the watcher stopped, neither the immediate check nor the one after the timer
			// would have run out may see a notification.
			Assert.AreEqual(0, m_notificationCount);

			WaitForWatcherTimerExpiration();

			Assert.AreEqual(0, m_notificationCount);
		}
		
		[Test]
		public void CreationFileWatcherEnabled()
		{
			m_fileWatcher.Start();
			
			StreamWriter w = File.CreateText(FilePath);
			w.Write("blabla blabla");
			w.Close();

			GiveWatcherAChanceToNotify();

			// One notification carrying the full path must arrive within 100 ms. No more may
			// follow after the timer runs out, even though creating and writing the file can raise
			// several changes.
			Assert.AreEqual(1,        m_notificationCount);
			Assert.AreEqual(FilePath, m_fileModifiedpath);

			WaitForWatcherTimerExpiration();

			Assert.AreEqual(1,        m_notificationCount);
			Assert.AreEqual(FilePath, m_fileModifiedpath);
		}
		
		[Test]
		public void SeveralFileCreation()
		{
			m_fileWatcher.Start();
			
			for(int i = 0; i < 3; ++i)
			{
				StreamWriter w = File.CreateText(FilePath);
				w.Write("blabla blabla");
				w.Close();
			}

			GiveWatcherAChanceToNotify();

			// Three rewrites in quick succession must collapse into a single notification.
			Assert.AreEqual(1, m_notificationCount);

			WaitForWatcherTimerExpiration();

			Assert.AreEqual(1, m_notificationCount);
		}
	
		[Test]
		public void SeveralFileExtensionsAreNotSupported()
		{
			m_fileWatcher.Filter = CodeFiles;

			m_fileWatcher.Start();
			
			for(int i = 0; i < 3; ++i)
			{
				StreamWriter w = File.CreateText(FilePath);
				w.Write("blabla blabla");
				w.Close();
			}

			GiveWatcherAChanceToNotify();

			// A filter listing two patterns separated by a semicolon is expected to match nothing,
			// so no notification arrives.
			Assert.AreEqual(0, m_notificationCount);

			WaitForWatcherTimerExpiration();

			Assert.AreEqual(0, m_notificationCount);
		}
   }
}

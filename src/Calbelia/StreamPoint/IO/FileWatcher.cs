using System;
using System.IO;
using Calbelia.StreamPoint.EventHandling;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Ownership = Calbelia.Diagnostics.DesignByContract.Ownership;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// Watches a single file for changes.
	/// </summary>
	public class FileWatcher : Disposable, IFileWatcher
	{
		/// <summary>
		/// Log instance
		/// </summary>
		[NonSerializedAttribute]
		private static Log Log = new Log();

		/// <summary>
		/// Kept so incoming events can be matched against this one path; the watcher itself sees
		/// the whole directory.
		/// </summary>
		private string m_filePath;
		private FileSystemWatcher m_fileSystemWatcher;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FileWatcher()
		{
			// The system watcher is created once and reused across Watch calls, and disposed only
			// in Dispose.
			m_fileSystemWatcher = new FileSystemWatcher();
			EnableRaisingEvents = false;
		}

		#region Disposable Members
		/// <summary>
		/// Calls <see cref="IDisposable.Dispose()"/> on the object instance.
		/// </summary>
		/// <param name="disposing">indicates whether it was called from the <b>Dispose</b> method (true) or from the <b>finalizer</b> (false)</param>
		protected override void Dispose(bool disposing)
		{
			// Logged on both the Dispose and finalizer paths, so the flag in the log tells which
			// one ran.
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

			// The system watcher is a managed object, so it is touched only when disposing; from
			// the finalizer it may already be gone.
			if(disposing)
			{
				m_fileSystemWatcher.Changed -= new FileSystemEventHandler(OnChanged);
				m_fileSystemWatcher.Created -= new FileSystemEventHandler(OnCreated);
				m_fileSystemWatcher.Deleted -= new FileSystemEventHandler(OnDeleted);
				m_fileSystemWatcher.Renamed -= new RenamedEventHandler(OnRenamed);

				m_fileSystemWatcher.Dispose();
			}
		}
		#endregion
		/// <summary>
		/// Begins watching the specified file.
		/// </summary>
		/// <param name="filePath">File to watch</param>
		[Pre("filePath != null && filePath.Length > 0")]
		public void Watch(string filePath)
		{
			Require.IsNotEmpty(filePath, "filePath");

			// Stored before reconfiguring so the Raise filters compare against the new path as
			// soon as events flow.
			m_filePath = Path.GetFullPath(filePath);

			// Events are switched off before reconfiguring, and Watch does not switch them back
			// on; the caller must set EnableRaisingEvents again.
			StopWatching();
			WatchFile(filePath);
		}

		/// <summary>
		/// Stops watching and clear all information on watched resources.
		/// </summary>
		public void Clear()
		{
			StopWatching();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the component is enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if the component is enabled; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		public bool EnableRaisingEvents
		{
			get
			{
				return m_fileSystemWatcher.EnableRaisingEvents;
			}
			set
			{
				m_fileSystemWatcher.EnableRaisingEvents = value;
			}
		}

		#region Events
		private FileSystemEventHandler ChangedEventHandler;
		private FileSystemEventHandler CreatedEventHandler;
		private FileSystemEventHandler DeletedEventHandler;
		private RenamedEventHandler RenamedEventHandler;

		/// <summary>
		/// Occurs when a file in the folder is changed.
		/// </summary>
		public event FileSystemEventHandler Changed 
		{
			add	
			{ 
				ChangedEventHandler += value; 
			}
			remove	
			{ 
				ChangedEventHandler -= value; 
			}
		}

		/// <summary>
		/// Occurs when a file in the folder is created.
		/// </summary>
		public event FileSystemEventHandler Created 
		{ 
			add			
			{ 
				CreatedEventHandler += value; 
			}
			remove		
			{ 
				CreatedEventHandler -= value; 
			}
		}

		/// <summary>
		/// Occurs when a file in the folder is deleted.
		/// </summary>
		public event FileSystemEventHandler Deleted
		{
			add			
			{ 
				DeletedEventHandler += value; 
			}
			remove		
			{ 
				DeletedEventHandler -= value; 
			}
		}

		/// <summary>
		/// Occurs when a file in the folder is renamed.
		/// </summary>
		public event RenamedEventHandler Renamed
		{
			add			
			{ 
				RenamedEventHandler += value; 
			}
			remove		
			{ 
				RenamedEventHandler -= value; 
			}
		}
		#endregion

		#region Private helper methods
		private void WatchFile(string path)
		{
			m_fileSystemWatcher.Filter = "*.*";
			m_fileSystemWatcher.NotifyFilter = NotifyFilters.Attributes |
				NotifyFilters.CreationTime |
				NotifyFilters.DirectoryName |
				NotifyFilters.FileName |
				NotifyFilters.LastWrite |
				NotifyFilters.Size;

			FileInfo fileInfo = new FileInfo(path);
			// A system watcher watches directories, not files, so the file's parent directory is
			// watched and events are filtered by path later.
			m_fileSystemWatcher.Path = fileInfo.DirectoryName;
			// Only the file's own directory matters, so subdirectories are excluded to avoid
			// needless events.
			m_fileSystemWatcher.IncludeSubdirectories = false;

			// Handlers from an earlier Watch call are removed first, so each event is delivered
			// once however often Watch is called on one instance.
			m_fileSystemWatcher.Changed -= new FileSystemEventHandler(OnChanged);
			m_fileSystemWatcher.Created -= new FileSystemEventHandler(OnCreated);
			m_fileSystemWatcher.Deleted -= new FileSystemEventHandler(OnDeleted);
			m_fileSystemWatcher.Renamed -= new RenamedEventHandler(OnRenamed);
			m_fileSystemWatcher.Changed += new FileSystemEventHandler(OnChanged);
			m_fileSystemWatcher.Created += new FileSystemEventHandler(OnCreated);
			m_fileSystemWatcher.Deleted += new FileSystemEventHandler(OnDeleted);
			m_fileSystemWatcher.Renamed += new RenamedEventHandler(OnRenamed);
		}

		private void StopWatching()
		{
			EnableRaisingEvents = false;
		}
		#endregion
		
		#region Watcher event handler
		private void OnChanged(object sender, FileSystemEventArgs e)
		{
			RaiseChanged(sender, e);
		}

		private void OnCreated(object sender, FileSystemEventArgs e)
		{
			RaiseCreated(sender, e);
		}

		private void OnDeleted(object sender, FileSystemEventArgs e)
		{
			RaiseDeleted(sender, e);
		}

		private void OnRenamed(object sender, RenamedEventArgs e)
		{
			RaiseRenamed(sender, e);
		}
		#endregion

		#region Fire events
		private void RaiseChanged(object sender, FileSystemEventArgs e)
		{
			// The comparison ignores case, so "C:\A.txt" and "c:\a.txt" count as the same file;
			// events for other files in the directory are dropped.
			if(e.FullPath.ToLower() != m_filePath.ToLower() || ChangedEventHandler == null) return;
			ChangedEventHandler(sender, e);
		}

		private void RaiseCreated(object sender, FileSystemEventArgs e)
		{
			if(e.FullPath.ToLower() != m_filePath.ToLower() || CreatedEventHandler == null) return;
			CreatedEventHandler(sender, e);
		}

		private void RaiseDeleted(object sender, FileSystemEventArgs e)
		{
			if(e.FullPath.ToLower() != m_filePath.ToLower() || DeletedEventHandler == null) return;
			DeletedEventHandler(sender, e);
		}

		private void RaiseRenamed(object sender, RenamedEventArgs e)
		{
			// A rename matches on the old path only, so renaming another file to this name is not
			// reported here.
			if(e.OldFullPath.ToLower() != m_filePath.ToLower() || RenamedEventHandler == null) return;
			RenamedEventHandler(sender, e);
		}
		#endregion
	}
}

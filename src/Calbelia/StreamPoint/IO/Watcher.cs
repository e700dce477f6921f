using System;
using System.IO;
using System.Collections;
using Calbelia.StreamPoint.EventHandling;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// Watches a set of files and folders.
	/// </summary>
	public class Watcher : Disposable, IWatcher
	{
		/// <summary>
		/// Log instance
		/// </summary>
		[NonSerializedAttribute]
		private static Log Log = new Log();

		/// <summary>
		/// Keyed by the path string as given, so the same file added with different casing or
		/// spelling gets a separate watcher.
		/// </summary>
		private Hashtable m_fileWatchers;
		private Hashtable m_folderWatchers;
		private bool m_enableRaisingEvents;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Watcher()
		{
			m_fileWatchers = new Hashtable();
			m_folderWatchers = new Hashtable();
			// Set before any watcher exists, so only the stored flag is set here.
			EnableRaisingEvents = false;
		}

		#region Disposable Members
		/// <summary>
		/// Calls <see cref="IDisposable.Dispose()"/> on the object instance.
		/// </summary>
		/// <param name="disposing">indicates whether it was called from the <b>Dispose</b> method (true) or from the <b>finalizer</b> (false)</param>
		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

			if(disposing)
			{
				// Each child is unsubscribed before disposal so no late event reaches this object
				// during teardown.
				foreach(IFileWatcher fileWatcher in m_fileWatchers.Values)
				{
					fileWatcher.Changed -= new FileSystemEventHandler(OnChanged);
					fileWatcher.Created -= new FileSystemEventHandler(OnCreated);
					fileWatcher.Deleted -= new FileSystemEventHandler(OnDeleted);
					fileWatcher.Renamed -= new RenamedEventHandler(OnRenamed);

					fileWatcher.Dispose();
				}

				foreach(IFolderWatcher folderWatcher in m_folderWatchers.Values)
				{
					folderWatcher.Changed -= new FileSystemEventHandler(OnChanged);
					folderWatcher.Created -= new FileSystemEventHandler(OnCreated);
					folderWatcher.Deleted -= new FileSystemEventHandler(OnDeleted);
					folderWatcher.Renamed -= new RenamedEventHandler(OnRenamed);

					folderWatcher.Dispose();
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Begins watching the specified folder. Add only once per path (<see cref="WatcherKey"/>).
		/// </summary>
		/// <param name="path">Folder to watch</param>
		/// <param name="fileTypes">File types to watch (empty array = all file types)</param>
		[Pre("path != null && path.Length > 0")]
		[Pre("fileTypes != null")]
		public void AddFolder(string path, string[] fileTypes)
		{
			Require.IsNotEmpty(path, "path");
			Require.IsNotNull(fileTypes, "fileTypes");

			WatchFolder(path, fileTypes);
			// Assigning the property to itself pushes the current state onto the watcher just
			// added, which starts disabled.
			EnableRaisingEvents = EnableRaisingEvents;
		}

		/// <summary>
		/// Begins watching the specified file. Add only once per path (<see cref="WatcherKey"/>).
		/// </summary>
		/// <param name="path">File to watch</param>
		[Pre("path != null && path.Length > 0")]
		public void AddFile(string path)
		{
			Require.IsNotEmpty(path, "path");

			WatchFile(path);
			EnableRaisingEvents = EnableRaisingEvents;
		}

		/// <summary>
		/// Stops watching and clear all information on watched resources.
		/// </summary>
		public void Clear()
		{
			// Child watchers are only stopped, not disposed or unsubscribed, before the tables are
			// emptied.
			lock (m_fileWatchers.SyncRoot)
			{
				foreach(IFileWatcher fileWatcher in m_fileWatchers.Values)
				{
					fileWatcher.Clear();
				}

				m_fileWatchers.Clear();
			}

			lock (m_folderWatchers.SyncRoot)
			{
				foreach(IFolderWatcher folderWatcher in m_folderWatchers.Values)
				{
					folderWatcher.Clear();
				}

				m_folderWatchers.Clear();
			}
		}

		#region Remove
		/// <summary>
		/// Stops watching the specified folder.
		/// </summary>
		/// <param name="path">Folder to stop watching</param>
		[Pre("path != null && path.Length > 0")]
		public void RemoveFolder(string path)
		{
			Require.IsNotEmpty(path, "path");

			StopWatchingFolder(path);
		}
		
		/// <summary>
		/// Stops watching a file.
		/// </summary>
		/// <param name="path">File to stop watching</param>
		[Pre("path != null && path.Length > 0")]
		public void RemoveFile(string path)
		{
			Require.IsNotEmpty(path, "path");

			StopWatchingFile(path);
		}
		#endregion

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
				return m_enableRaisingEvents;
			}
			set
			{
				m_enableRaisingEvents = value;

				// Enumerates the tables without taking their locks, so this must not run while
				// another thread adds or removes entries.
				foreach(IFileWatcher fileWatcher in m_fileWatchers.Values)
				{
					fileWatcher.EnableRaisingEvents = value;
				}

				foreach(IFolderWatcher folderWatcher in m_folderWatchers.Values)
				{
					folderWatcher.EnableRaisingEvents = value;
				}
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
		private void WatchFile(string filePath)
		{
			// Unlike WatchFolder, there is no duplicate check here; adding the same path twice
			// makes Hashtable.Add throw after a watcher was already created.
			lock (m_fileWatchers.SyncRoot)
			{
				IFileWatcher fileWatcher = new FileWatcher();
				fileWatcher.Watch(filePath);
			
				fileWatcher.Changed += new FileSystemEventHandler(OnChanged);
				fileWatcher.Created += new FileSystemEventHandler(OnCreated);
				fileWatcher.Deleted += new FileSystemEventHandler(OnDeleted);
				fileWatcher.Renamed += new RenamedEventHandler(OnRenamed);

				// The watcher is stored only after it is fully set up, so a failing Watch leaves
				// the table unchanged.
				m_fileWatchers.Add(filePath, fileWatcher);
			}
		}

		private void StopWatchingFile(string filePath)
		{
			lock (m_fileWatchers.SyncRoot)
			{
				// An unknown path gives null here, and the Dispose call that follows then throws.
				IFileWatcher fileWatcher = m_fileWatchers[filePath] as IFileWatcher;
				// Disposing the child also detaches its system watcher, so no further events
				// arrive from this path.
				fileWatcher.Dispose();
				m_fileWatchers.Remove(filePath);
			}
		}

		private void WatchFolder(string folderPath, string[] fileTypes)
		{
			lock (m_folderWatchers.SyncRoot)
			{
				string folderKey = folderPath;

				// Adding the same folder twice fails this check before any watcher is created.
				Require.IsFalse(m_folderWatchers.ContainsKey(folderKey), string.Format("Folder '{0}' already watched", folderKey));

				IFolderWatcher folderWatcher = new FolderWatcher();
				folderWatcher.Watch(folderPath, fileTypes);
			
				folderWatcher.Changed += new FileSystemEventHandler(OnChanged);
				folderWatcher.Created += new FileSystemEventHandler(OnCreated);
				folderWatcher.Deleted += new FileSystemEventHandler(OnDeleted);
				folderWatcher.Renamed += new RenamedEventHandler(OnRenamed);

				m_folderWatchers.Add(folderKey, folderWatcher);
			}
		}

		private void StopWatchingFolder(string folderPath)
		{
			lock (m_folderWatchers.SyncRoot)
			{
				string folderKey = folderPath;

				Require.IsTrue(m_folderWatchers.ContainsKey(folderKey), string.Format("Folder '{0}' not watched", folderKey));

				// The presence check above ensures this lookup finds a watcher.
				IFolderWatcher folderWatcher = m_folderWatchers[folderKey] as IFolderWatcher;
				folderWatcher.Dispose();
				m_folderWatchers.Remove(folderKey);
			}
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
			if(ChangedEventHandler == null) return;
			ChangedEventHandler(sender, e);
		}

		private void RaiseCreated(object sender, FileSystemEventArgs e)
		{
			if(CreatedEventHandler == null) return;
			CreatedEventHandler(sender, e);
		}

		private void RaiseDeleted(object sender, FileSystemEventArgs e)
		{
			if(DeletedEventHandler == null) return;
			DeletedEventHandler(sender, e);
		}

		private void RaiseRenamed(object sender, RenamedEventArgs e)
		{
			if(RenamedEventHandler == null) return;
			RenamedEventHandler(sender, e);
		}
		#endregion
	}
}

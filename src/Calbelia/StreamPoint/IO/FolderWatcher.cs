using System;
using System.IO;
using System.Collections;
using Calbelia.StreamPoint.EventHandling;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Ownership = Calbelia.Diagnostics.DesignByContract.Ownership;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// FolderWatcher implementation.
	/// </summary>
	public class FolderWatcher : Disposable, IFolderWatcher
	{
		/// <summary>
		/// Log instance
		/// </summary>
		[NonSerializedAttribute]
		private static Log Log = new Log();

		/// <summary>
		/// Null means no filter and every file type passes; otherwise it holds upper-case
		/// extensions without the dot.
		/// </summary>
		private ArrayList m_fileTypes;
		private FileSystemWatcher m_fileSystemWatcher;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FolderWatcher()
		{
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
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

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
		/// Begins watching the specified folder.
		/// </summary>
		/// <param name="folderPath">Folder to watch</param>
		/// <param name="fileTypes">File types to watch (empty array = all file types)</param>
		[Pre("folderPath != null && folderPath.Length > 0")]
		[Pre("fileTypes != null")]
		public void Watch(string folderPath, string[] fileTypes)
		{
			Require.IsNotEmpty(folderPath);
			Require.IsNotNull(fileTypes);

			StopWatching();
			WatchFolder(folderPath, fileTypes);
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
		private void WatchFolder(string path, string[] fileTypes)
		{
			// An empty array maps to null, which ExcludeUnsupportedFile reads as "accept
			// everything".
			m_fileTypes = 
				fileTypes.Length == 0 ?
				null :
				new ArrayList(fileTypes);

			m_fileSystemWatcher.NotifyFilter = NotifyFilters.Attributes |
				NotifyFilters.CreationTime |
				NotifyFilters.DirectoryName |
				NotifyFilters.FileName |
				NotifyFilters.LastWrite |
				NotifyFilters.Size;

			// The path is normalised by PathServices before it is given to the system watcher.
			m_fileSystemWatcher.Path = Calbelia.IO.PathServices.MakeNiceDirectoryName(path);
			// The whole tree under the folder is watched, so events from nested files are filtered
			// and forwarded too.
			m_fileSystemWatcher.IncludeSubdirectories = true;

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
			if(ExcludeUnsupportedFile(e.FullPath)) return;

			// A change event can arrive after the item is already gone; in that case it is
			// reported as a deletion instead.
			if(Directory.Exists(e.FullPath) == false && File.Exists(e.FullPath) == false)
			{
				RaiseDeleted(sender, e);
				return;
			}
			RaiseChanged(sender, e);
		}

		private void OnCreated(object sender, FileSystemEventArgs e)
		{
			if(ExcludeUnsupportedFile(e.FullPath)) return;

			RaiseCreated(sender, e);
		}

		private void OnDeleted(object sender, FileSystemEventArgs e)
		{
			if(ExcludeUnsupportedFile(e.FullPath)) return;

			RaiseDeleted(sender, e);
		}

		private void OnRenamed(object sender, RenamedEventArgs e)
		{
			// A rename is dropped only when neither name has a watched extension, so renaming into
			// or out of a watched type is still reported.
			if(ExcludeUnsupportedFile(e.OldFullPath) && ExcludeUnsupportedFile(e.FullPath)) return;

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

		private bool ExcludeUnsupportedFile(string path)
		{
			if(m_fileTypes == null)
			{
				return false;
			}
			// Directories always pass the filter. Note this check sees the disk now, so a deleted
			// folder falls through to the extension test.
			if(Directory.Exists(path))
			{
				return false;
			}

			string extension = System.IO.Path.GetExtension(path);
			// Names without an extension are let through rather than dropped, since they may be
			// folders.
			if(extension.Length == 0) // Probably a folder
			{
				return false;
			}

			// Example: "song.Mp3" gives ".Mp3", then "MP3"; the filter list must hold upper-case
			// entries without dots for a match.
			extension = extension.Substring(1).ToUpper(); // remove "." and capitalize

			return m_fileTypes.Contains(extension) == false;
		}
	}
}

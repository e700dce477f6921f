using System;
using System.IO;
using Calbelia.StreamPoint.EventHandling;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// Watcher Interface.
	/// </summary>
	public interface IWatcher : IDisposable
	{
		/// <summary>
		/// Occurs when a file in the folder is changed.
		/// </summary>
		[EventHandler(
			 Region="IO")]
		event FileSystemEventHandler Changed;

		/// <summary>
		/// Occurs when a file in the folder is created.
		/// </summary>
		[EventHandler(
			 Region="IO")]
		event FileSystemEventHandler Created;

		/// <summary>
		/// Occurs when a file in the folder is deleted.
		/// </summary>
		[EventHandler(
			 Region="IO")]
		event FileSystemEventHandler Deleted;

		/// <summary>
		/// Occurs when a file in the folder is renamed.
		/// </summary>
		event RenamedEventHandler Renamed;

		/// <summary>
		/// Begins watching the specified folder. Add once per path (<see cref="WatcherKey"/>).
		/// </summary>
		/// <param name="path">Folder to watch</param>
		/// <param name="fileTypes">File types to watch, empty for all</param>
		[Pre("path != null && path.Length > 0")]
		[Pre("fileTypes != null")]
		void AddFolder(string path, string[] fileTypes);

		/// <summary>
		/// Add a file. Add only once per path (<see cref="WatcherKey"/>).
		/// </summary>
		/// <param name="path">File to watch</param>
		[Pre("path != null && path.Length > 0")]
		void AddFile(string path);

		/// <summary>
		/// Stops watching and clear all information on watched resources.
		/// </summary>
		void Clear();

		/// <summary>
		/// Remove a folder.
		/// </summary>
		/// <param name="path">folder path to stop watching</param>
		[Pre("path != null && path.Length > 0")]
		void RemoveFolder(string path);

		/// <summary>
		/// Remove a [watched] file.
		/// </summary>
		/// <param name="path">file path to stop watching</param>
		[Pre("path != null && path.Length > 0")]
		void RemoveFile(string path);

		/// <summary>
		/// Gets or sets a value indicating whether the component is enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if the component is enabled; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		bool EnableRaisingEvents { get; set; }
	}
}

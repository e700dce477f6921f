using System;
using System.IO;
using Calbelia.StreamPoint.EventHandling;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// IFolderWatcher Interface.
	/// </summary>
	public interface IFolderWatcher : IDisposable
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
		[EventHandler(
			Region="IO")]
		event RenamedEventHandler Renamed;

		/// <summary>
		/// Begins watching the specified folder.
		/// </summary>
		/// <param name="folderPath">Folder to watch</param>
		/// <param name="fileTypes">File types to watch</param>
		[Pre("folderPath != null && folderPath.Length > 0")]
		void Watch(string folderPath, string[] fileTypes);

		/// <summary>
		/// Stops watching and clear all information on watched resources.
		/// </summary>
		void Clear();

		/// <summary>
		/// Gets or sets a value indicating whether the component is enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if the component is enabled; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		bool EnableRaisingEvents { get; set; }
	}
}

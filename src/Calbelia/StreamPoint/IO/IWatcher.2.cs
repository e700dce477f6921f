/*
 * Groups several watched folders and files under one contract. Entries are added or removed one at
 * a time or cleared together, and changes surface through shared file system events.
 */
using System;
using System.IO;
using Calbelia.StreamPoint.Runtime;

namespace Calbelia.StreamPoint.IO
{
	public interface IWatcher : IDisposable
	{
		void AddFolder(string path, string[] fileTypes);
		void AddFile(string path);
		void Clear();
		void RemoveFolder(string path);
		void RemoveFile(string path);

		bool EnableRaisingEvents {get;set;}
		event FileSystemEventHandler Changed;
		event FileSystemEventHandler Created;
		event FileSystemEventHandler Deleted;
		event RenamedEventHandler Renamed;
	}
}

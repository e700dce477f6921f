/*
 * Contract for watching a folder filtered by a list of file types, raising the standard file
 * system change, create, delete and rename events.
 */
using System;
using System.IO;
using Calbelia.StreamPoint.Runtime;

namespace Calbelia.StreamPoint.IO
{
	public interface IFolderWatcher : IDisposable
	{
		void Watch(string path, string[] fileTypes);
		void Clear();

		bool EnableRaisingEvents {get;set;}
		event FileSystemEventHandler Changed;
		event FileSystemEventHandler Created;
		event FileSystemEventHandler Deleted;
		event RenamedEventHandler Renamed;
	}
}

/*
 * Contract for watching one file path, with a switch for enabling events and
 * FileSystemWatcher-style change, create, delete and rename events.
 */
using System;
using System.IO;
using Calbelia.StreamPoint.Runtime;

namespace Calbelia.StreamPoint.IO
{
	public interface IFileWatcher : IDisposable
	{
		void Watch(string filePath);
		void Clear();

		bool EnableRaisingEvents {get;set;}
		event FileSystemEventHandler Changed;
		event FileSystemEventHandler Created;
		event FileSystemEventHandler Deleted;
		event RenamedEventHandler Renamed;
	}
}

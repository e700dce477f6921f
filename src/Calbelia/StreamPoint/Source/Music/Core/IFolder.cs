/*
 * Contracts for folders that carry a path and a configuration. They include a path-keyed folder
 * collection that raises Changed, and a path-keyed configuration collection whose Add returns the
 * new configuration.
 */
using System;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IFolder
	{
		IFolderConfiguration Configuration { get; }
		string Path { get; }
	}

	public interface IFolderCollection : System.Collections.IEnumerable
	{
		int Count { get; }
		bool Contains(string path);
		IFolder this[string path] { get; }
		string[] Paths { get; }
		void Add(string path);
		void Remove(string path);

		event EventHandler Changed;
	}

	public interface IFolderConfiguration
	{
		string Path { get; }
	}

	public interface IFolderConfigurationCollection : System.Collections.IEnumerable
	{
		int Count { get; }
		bool Contains(string path);
		IFolderConfiguration this[string path] { get; }
		IFolderConfiguration Add(string path);
		void Remove(string path);
	}
}

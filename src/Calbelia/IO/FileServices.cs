using System;
using System.IO;

namespace Calbelia.IO
{
	/// <summary>File and folder helpers.</summary>
	public sealed class FileServices
	{
		private FileServices() {}

		/// <summary>True when the folder exists but its content cannot be listed.</summary>
		public static bool IsAccessRefused(string folderPath)
		{
			try
			{
				Directory.GetFileSystemEntries(folderPath);
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return true;
			}
		}

		/// <summary>Clears the read-only, hidden and system attributes that keep a file from being deleted or overwritten.</summary>
		public static void EnableDeletion(string filePath)
		{
			if (filePath == null)
				throw new ArgumentNullException("filePath");
			if (!File.Exists(filePath))
				throw new ArgumentException(string.Format("No file {0}", filePath), "filePath");
			File.SetAttributes(filePath, File.GetAttributes(filePath) & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System));
		}
	}
}

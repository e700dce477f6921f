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
	}
}

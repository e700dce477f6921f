using System;
using System.IO;

namespace Calbelia.IO
{
	/// <summary>
	/// Path helpers: folder names with or without their final separator, folder creation.
	/// </summary>
	public sealed class PathServices
	{
		private PathServices() {}

		/// <summary>
		/// The folder path ending with a separator; an empty path is the current folder, and a
		/// relative path is made relative to it explicitly.
		/// </summary>
		public static string ForceDirectory(string path)
		{
			string current = "." + Path.DirectorySeparatorChar;
			if (path == null || path.Length == 0 || path == ".")
				return current;
			if (!Path.IsPathRooted(path) && !path.StartsWith("."))
				path = current + path;
			if (!EndsWithSeparator(path))
				path += Path.DirectorySeparatorChar;
			return path;
		}

		/// <summary>The folder path without its final separator, except for a root.</summary>
		public static string MakeNiceDirectoryName(string path)
		{
			if (path == null)
				return string.Empty;
			while (path.Length > 1 && EndsWithSeparator(path) && Path.GetPathRoot(path) != path)
				path = path.Substring(0, path.Length - 1);
			return path;
		}

		/// <summary>
		/// Creates the folder of a file path (or the folder a path ending with a separator names).
		/// Backslashes separate folders too, as in the program's own paths.
		/// </summary>
		public static void EnsureFolderExists(string path)
		{
			string folder = Path.GetDirectoryName(path.Replace('\\', Path.DirectorySeparatorChar));
			if (folder != null && folder.Length > 0 && !Directory.Exists(folder))
				Directory.CreateDirectory(folder);
		}

		private static bool EndsWithSeparator(string path)
		{
			char last = path[path.Length - 1];
			return last == Path.DirectorySeparatorChar || last == Path.AltDirectorySeparatorChar;
		}
	
		/// <summary>
		/// How many folders deep the path lies below the root folder: 0 for the root itself, 1 for
		/// its children, -1 when the path is not inside the root.
		/// </summary>
		public static int FolderLevel(string path, string root)
		{
			string[] pathParts = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string[] rootParts = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			if (pathParts.Length < rootParts.Length)
				return -1;
			for (int i = 0; i < rootParts.Length; i++)
				if (string.Compare(pathParts[i], rootParts[i], true) != 0)
					return -1;
			return pathParts.Length - rootParts.Length;
		}

		/// <summary>
		/// The drive (or root), folder and file name of a path; the folder ends with a separator.
		/// </summary>
		public static void Split(string path, ref string drive, ref string directory, ref string file)
		{
			drive = Path.GetPathRoot(path);
			string folder = Path.GetDirectoryName(path);
			directory = folder == null || folder.Length <= drive.Length ? "" : ForceDirectory(folder).Substring(drive.Length);
			file = Path.GetFileName(path);
		}

		/// <summary>
		/// Whether two paths name the same file, whatever their folders and the case of the names.
		/// </summary>
		public static bool HasSameFileNames(string path1, string path2)
		{
			return string.Compare(Path.GetFileName(path1), Path.GetFileName(path2), StringComparison.OrdinalIgnoreCase) == 0;
		}
	}
}

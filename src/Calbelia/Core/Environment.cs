using System;
using System.IO;
using System.Reflection;

namespace Calbelia.Core
{
	/// <summary>
	/// Folders of the program and of its data. Each ends with a directory separator, so that a
	/// file name can be appended directly.
	/// </summary>
	public sealed class Environment
	{
		private Environment() {}

		/// <summary>Data shared by all users.</summary>
		public static string AllUsersDataDirectory
		{
			get { return Folder(System.Environment.SpecialFolder.CommonApplicationData); }
		}

		/// <summary>Data of the current user that roams with the user.</summary>
		public static string CurrentUserDataDirectory
		{
			get { return Folder(System.Environment.SpecialFolder.ApplicationData); }
		}

		/// <summary>Data of the current user kept on this machine.</summary>
		public static string LocalCurrentUserDataDirectory
		{
			get { return Folder(System.Environment.SpecialFolder.LocalApplicationData); }
		}

		/// <summary>The folder of the assembly that holds this class.</summary>
		public static string CurrentAssemblyDirectory
		{
			get { return WithSeparator(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)); }
		}

		/// <summary>The folder of the program that runs.</summary>
		public static string CurrentProcessDirectory
		{
			get { return WithSeparator(AppDomain.CurrentDomain.BaseDirectory); }
		}

		private static string Folder(System.Environment.SpecialFolder folder)
		{
			return WithSeparator(System.Environment.GetFolderPath(folder));
		}

		private static string WithSeparator(string path)
		{
			if (path.Length > 0 && path[path.Length - 1] != Path.DirectorySeparatorChar)
				path += Path.DirectorySeparatorChar;
			return path;
		}

		/// <summary>Whether the system is Windows 2000.</summary>
		public static bool Win2K
		{
			get
			{
				OperatingSystem os = System.Environment.OSVersion;
				return os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 0;
			}
		}
	}
}

using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// WatcherKey class.
	/// </summary>
	public class WatcherKey
	{
		/// <summary>
		/// Special file char string for which any file change will be notified
		/// </summary>
		static readonly string AnyFileType = "*";

		/// <summary>
		/// Watched path.
		/// </summary>
		public string Path;

        /// <summary>
        /// Watched file type.
        /// </summary>
        public string FileType;

        /// <summary>
        /// Private so keys are built only through KeyFor, which rejects empty values.
        /// </summary>
        private WatcherKey(string path, string fileType)
        {
            Path = path;
            FileType = fileType;
        }

		/// <summary>
		/// Return a new WatcherKey object matching a specific folder path.
		/// </summary>
		/// <param name="path">folder path to watch</param>
		/// <returns>a new WatcherKey object matching the folder path</returns>
		[Pre("path != null && path.Length > 0")]
		public static WatcherKey KeyFor(string path)
		{
			// A path-only key uses the "*" file type, standing for any file.
			return KeyFor(path, AnyFileType);
		}

		/// <summary>
		/// Return a new WatcherKey object matching a specific folder path and file type.
		/// </summary>
		/// <param name="path">folder path to watch</param>
		/// <param name="fileType">file type</param>
		/// <returns>a new WatcherKey object matching the folder path and file type</returns>
		[Pre("path != null && path.Length > 0")]
		[Pre("fileType != null && fileType.Length > 0")]
		public static WatcherKey KeyFor(string path, string fileType)
		{
			Require.IsNotEmpty(path, "path");
			Require.IsNotEmpty(fileType, "fileType");

			return new WatcherKey(path, fileType);
		}

		/// <summary>
		/// Determines if the given object is a key equal to the current one.
		/// </summary>
		/// <returns>true if the object is an equal key, false otherwise</returns>
		public override bool Equals(object obj)
		{
			// A null or non-WatcherKey argument becomes null and so compares unequal.
			return Equals(obj as WatcherKey);
		}
		
		/// <summary>
		/// Determines if two keys are equal.
		/// </summary>
		/// <param name="key">key to compare</param>
		/// <returns>true if the two keys are equal, false otherwise</returns>
		public bool Equals(WatcherKey key)
		{
			if(ReferenceEquals(key, null))
			{
				return false;
			}

			// Comparison is ordinal and case-sensitive, so paths differing only in case give
			// different keys.
			return Path.Equals(key.Path) && FileType.Equals(key.FileType);
		}

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns>a hash code for the current object</returns>
		public override int GetHashCode()
		{
			// Hashing the "(path,type)" text keeps equal keys on equal hashes, since Equals
			// compares the same two fields.
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Returns a string representation of the current object.
		/// </summary>
		/// <returns>a string representation of the current object</returns>
		public override string ToString()
		{
			// Example: path "C:\Music" with type "*" gives "(C:\Music,*)".
			return string.Format("({0},{1})",Path,FileType);
		}
	}
}

using System;
using System.IO;
using System.Text.RegularExpressions;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.IO;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// file Utils
	/// </summary>
	public class FileUtils
	{
		/// <summary>
		/// finds the first parent of a start folder, that contains a specified sub folder
		/// </summary>
		/// <param name="startFolder">start folder path</param>
		/// <param name="containingSubFolder">searched sub directory</param>
		/// <returns>the path of the found sub folder, or null if none was found</returns>
		[Pre("startFolder != null")]
		[Pre("containingSubFolder != null")]
		[Pre("Directory.Exists(startFolder)")]
		[Post("result == null || Directory.Exists(result)")]
		public static string FindFirstParentDirectory(string startFolder, string containingSubFolder)
		{
			Require.IsNotNull(startFolder, "startFolder");
			Require.IsNotNull(containingSubFolder, "containingSubFolder");
			Require.IsTrue(Directory.Exists(startFolder), string.Format("Folder : '{0}' does not exist", startFolder), typeof(InexistentItemException));

			// Trailing backslashes are removed so the root test and the appended "\" separator
			// work; "C:\Data\" becomes "C:\Data".
			startFolder = startFolder.TrimEnd(new char[]{'\\'});

			string result = null;
			// The loop stops at the drive root, so the root itself is never searched for the sub
			// folder.
			while(Path.GetPathRoot(startFolder)!=startFolder && result == null)
			{
				if(Directory.Exists(startFolder + "\\" + containingSubFolder))
				{
					result = startFolder + "\\" + containingSubFolder;
				}
				else
				{
					startFolder = Directory.GetParent(startFolder).FullName;
				}
			}

			return result;
		}

		/// <summary>
		/// Return a sub-path based on a root path
		/// </summary>
		/// <param name="absoluteFolderPath">root path</param>
		/// <param name="relativeFolderPath">sub-path</param>
		/// <returns>the two paths concatenated</returns>
		[Pre("absoluteFolderPath != null")]
		[Pre("relativeFolderPath != null")]
		[Post("Directory.Exists(result)")]
		public static string GetFolderPath(string absoluteFolderPath, string relativeFolderPath)
		{
			Require.IsNotNull(absoluteFolderPath, "absoluteFolderPath");
			Require.IsNotNull(relativeFolderPath, "relativeFolderPath");

			// ForceDirectory is applied to both parts, so the result is built from normalised
			// directory paths.
			string result = PathServices.ForceDirectory(PathServices.ForceDirectory(absoluteFolderPath) + relativeFolderPath);
			Require.IsTrue(Directory.Exists(result), string.Format("Folder : '{0}' does not exist", result), typeof(InexistentItemException));
			return result;
		}

		/// <summary>
		/// Returns the usual music path.
		/// </summary>
		/// <returns>the path to the usual music location</returns>
		[Post("Directory.Exists(result)")]
		public static string GetMusicFolderPath()
		{
			string result = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
			// When the music folder is not set or missing, the documents folder is used instead.
			if (result == "" || !Directory.Exists(result))
			{
				result = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			}
			Require.IsTrue(Directory.Exists(result), string.Format("Folder : '{0}' does not exist", result), typeof(InexistentItemException));

			return result;
		}

		/// <summary>
		/// deletes a specified file if it exists
		/// </summary>
		/// <param name="filePath">file path</param>
		[Pre("filePath != null")]
		public static void DeleteIfExists(string filePath)
		{
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}
		}

		/// <summary>
		/// Read the whole contents from a file
		/// </summary>
		/// <param name="fileName">File to read</param>
		/// <returns>whole file contents</returns>
		[Pre("fileName != null")]
		[Pre("File.Exists(fileName)")]
		public static string FileContent(string fileName)
		{
			string contents;
			// Reader and writer are closed only on success; an exception while reading or writing
			// leaves the stream open until collected.
			StreamReader reader = new StreamReader(fileName);
			contents = reader.ReadToEnd();
			reader.Close();
			return contents;
		}

		/// <summary>
		/// Create a file with the contents from parameter
		/// </summary>
		/// <param name="fileName">file to create</param>
		/// <param name="content">file contents</param>
		[Pre("fileName != null")]
		[Pre("content != null")]
		public static void CreateFile(string fileName, string content)
		{
			StreamWriter writer = new StreamWriter(fileName, false);
			writer.Write(content);
			writer.Close();
		}

        /// <summary>
        /// Translates the HarwareId from a Driver or Web cam to a safe file name.
        /// </summary>
        /// <param name="hardwareId">hardwareId to translate.</param>
        /// <returns>Returns a safe file name.</returns>
        [Pre("hardwareId != null")]
        [Post("result != null")]
        public static string HardwareIdToSafeFileName(string hardwareId)
        {
            // Only ':' and '&' are replaced; other characters that are invalid in file names pass
            // through unchanged.
            hardwareId = hardwareId.Replace(":", "-");
            return hardwareId.Replace("&", "-");
        }

        /// <summary>
        /// Gets a version number (either x.x.x or x.x.x.x) out of a string.
        /// </summary>
        /// <param name="input">string to extract the version from.</param>
        /// <returns>version if found; empty version otherwise.</returns>
        [Pre("input != null")]
        [Post("result != null")]
        public static Version GetVersion(string input)
        {
            // Anchored at the start only, so trailing text is ignored: "1.2.3-beta" gives 1.2.3.0.
            string versionRe = @"^(?<MAJOR>\d+)\.(?<MINOR>\d+)\.(?<BUILD>\d+)(\.(?<REVISION>\d+))?";
            Match match = Regex.Match(input, versionRe);

            if (match.Success)
            {
                string revision = match.Groups["REVISION"].Value;

                // Each number is parsed as Int32, so a part too large for Int32 throws
                // OverflowException.
                return new Version(
                    Convert.ToInt32(match.Groups["MAJOR"].Value),
                    Convert.ToInt32(match.Groups["MINOR"].Value),
                    Convert.ToInt32(match.Groups["BUILD"].Value),
                    (revision.Length == 0) ? 0 : Convert.ToInt32(match.Groups["REVISION"].Value));
            }
            else
            {
                // The empty Version is 0.0, which IsValidVersion treats as invalid.
                return new Version();
            }
        }

        /// <summary>
        /// Tells wether the version number is valid or not.
        /// </summary>
        /// <param name="input">version number, must be either x.x.x or x.x.x.x.</param>
        /// <returns>true if the version number is valid, false otherwise.</returns>
        [Pre("input != null")]
        public static bool IsValidVersion(string input)
        {
            Version version = GetVersion(input);
            int diffWithZero = version.CompareTo(new Version());
            // A string that does parse but is all zeros, such as "0.0.0", also counts as invalid.
            return (diffWithZero > 0);
        }
	}

}

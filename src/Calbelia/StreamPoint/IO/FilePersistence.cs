using System.IO;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Xml;
using Ownership = Calbelia.Diagnostics.DesignByContract.Ownership;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// File persistence.
	/// </summary>
	public class FilePersistence : IFilePersistence
	{
		/// <summary>
		/// Tells wether the file exists or not.
		/// </summary>
		/// <param name="path">file path</param>
		/// <returns>true if the file exists, false otherwise</returns>
		[Pre("path != null")]
		public bool FileExists(string path)
		{
			// Returns false instead of throwing for a missing file or an unreadable path.
			return File.Exists(path);
		}
	}
}

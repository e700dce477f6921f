using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO
{
	/// <summary>
	/// Persistence service interface.
	/// </summary>
	[Invariant("true")]
	public interface IFilePersistence
	{
		#region file methods
        /// <summary>
        /// Tells wether the file exists or not.
        /// </summary>
        /// <param name="path">file path</param>
        /// <returns>true if the file exists, false otherwise</returns>
        [Pre("path != null")]
        bool FileExists(string path);
        #endregion
	}
}

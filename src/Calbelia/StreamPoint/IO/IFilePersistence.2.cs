/*
 * Declares a single query that reports whether a file exists at a given path.
 */
namespace Calbelia.StreamPoint.IO
{
	public interface IFilePersistence
	{
		bool FileExists(string path);
	}
}

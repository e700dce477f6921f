/*
 * Paired begin and end calls for read and write locking, with optional timeouts.
 */
namespace Calbelia.StreamPoint.Threading
{
	public interface IReaderWriterLock
	{
		void BeginRead();
		void BeginRead(int timeout);
		void EndRead();

		void BeginWrite();
		void BeginWrite(int timeout);
		void EndWrite();
	}
}

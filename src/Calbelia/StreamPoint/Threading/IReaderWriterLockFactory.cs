/*
 * Creates a reader-writer lock of the kind requested by ReaderWriterLockType.
 */
namespace Calbelia.StreamPoint.Threading
{
	public interface IReaderWriterLockFactory 
	{
		IReaderWriterLock Create(ReaderWriterLockType readerWriterLockType);
	}
}

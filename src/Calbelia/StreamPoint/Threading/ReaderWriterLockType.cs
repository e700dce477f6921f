/*
 * Lists lock implementation kinds; ReaderWriter is an alias that shares DotNetWrapper's value of
 * 1.
 */
namespace Calbelia.StreamPoint.Threading
{	
	public enum ReaderWriterLockType
	{
		NullObject,
		DotNetWrapper,
		MonitorBased,
		ReaderWriter = DotNetWrapper
	}
}

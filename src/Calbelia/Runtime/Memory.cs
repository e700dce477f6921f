using System.Diagnostics;

namespace Calbelia.Runtime
{
	/// <summary>
	/// A measure of the memory this process uses.
	/// </summary>
	public interface IMemory
	{
		double CurrentSizeInKiloBytes { get; }
	}

	/// <summary>
	/// The memory the garbage collector holds allocated.
	/// </summary>
	public class GarbageCollector : IMemory
	{
		public double CurrentSizeInKiloBytes
		{
			get { return System.GC.GetTotalMemory(false) / 1024.0; }
		}
	}

	/// <summary>
	/// The physical memory (working set) of this process.
	/// </summary>
	public class WorkingSet : IMemory
	{
		public double CurrentSizeInKiloBytes
		{
			get
			{
				using (Process process = Process.GetCurrentProcess())
				{
					return process.WorkingSet64 / 1024.0;
				}
			}
		}
	}
}

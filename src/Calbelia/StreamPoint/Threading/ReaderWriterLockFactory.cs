/*
 * Builds an IReaderWriterLock of the requested kind: one that does nothing, one backed by the
 * framework's ReaderWriterLock, or one monitor that lets a single thread in at a time, readers
 * included. The timed begins of both real kinds throw ApplicationException when the wait runs out.
 */
using System;
using System.Threading;

namespace Calbelia.StreamPoint.Threading
{
	/// <summary>
	/// Creates the lock of the given type: none (NullObject), the framework's reader-writer lock
	/// (DotNetWrapper, also named ReaderWriter), or one monitor for readers and writers alike.
	/// </summary>
	public class ReaderWriterLockFactory : IReaderWriterLockFactory
	{
		public IReaderWriterLock Create(ReaderWriterLockType readerWriterLockType)
		{
			switch (readerWriterLockType)
			{
				case ReaderWriterLockType.NullObject: return new NullLock();
				case ReaderWriterLockType.DotNetWrapper: return new DotNetLock();
				case ReaderWriterLockType.MonitorBased: return new MonitorLock();
			}
			// A value outside the three handled kinds, such as an undefined integer cast to the
			// enum, ends here.
			throw new ArgumentOutOfRangeException("readerWriterLockType");
		}

		private sealed class NullLock : IReaderWriterLock
		{
			public void BeginRead() {}
			/// <summary>
			/// The timeout is ignored, since nothing ever blocks.
			/// </summary>
			public void BeginRead(int timeout) {}
			public void EndRead() {}
			public void BeginWrite() {}
			public void BeginWrite(int timeout) {}
			public void EndWrite() {}
		}

		private sealed class DotNetLock : IReaderWriterLock
		{
			private readonly ReaderWriterLock m_lock = new ReaderWriterLock();

			public void BeginRead() { m_lock.AcquireReaderLock(Timeout.Infinite); }
			public void BeginRead(int timeout) { m_lock.AcquireReaderLock(timeout); }
			public void EndRead() { m_lock.ReleaseReaderLock(); }
			public void BeginWrite() { m_lock.AcquireWriterLock(Timeout.Infinite); }
			public void BeginWrite(int timeout) { m_lock.AcquireWriterLock(timeout); }
			public void EndWrite() { m_lock.ReleaseWriterLock(); }
		}

		private sealed class MonitorLock : IReaderWriterLock
		{
			/// <summary>
			/// Reads and writes take the same monitor on this object, so readers exclude each other
			/// too. Monitor is reentrant, so one thread may nest begins but must end each one.
			/// </summary>
			public void BeginRead() { Monitor.Enter(this); }
			public void BeginRead(int timeout) { Enter(timeout); }
			public void EndRead() { Monitor.Exit(this); }
			public void BeginWrite() { Monitor.Enter(this); }
			public void BeginWrite(int timeout) { Enter(timeout); }
			public void EndWrite() { Monitor.Exit(this); }

			private void Enter(int timeout)
			{
				if (!Monitor.TryEnter(this, timeout))
					throw new ApplicationException("Lock timeout");
			}
		}
	}
}

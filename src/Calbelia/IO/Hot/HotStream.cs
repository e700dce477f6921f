using System;
using System.Collections;
using System.Threading;

namespace Calbelia.IO
{
	/// <summary>
	/// The byte stream of a device's Hot channel. Written bytes are held until Flush, or until
	/// AutoFlushDelay milliseconds have passed (never when negative); bytes the device sends come
	/// in through HotAdvise and are taken by Read. Once disposed, a waiting Read and every later
	/// call throw OperationCanceledException.
	/// </summary>
	public class HotStream : IDisposable
	{
		private const int WriteTimeout = 30000;

		private IHotSink m_sink;
		private ArrayList m_output = new ArrayList();
		private Queue m_input = new Queue();
		private long m_autoFlushDelay = -1;
		private Timer m_flushTimer;
		private bool m_disposed;

		public HotStream(IHotSink sink)
		{
			m_sink = sink;
		}

		private object SyncRoot
		{
			get { return m_input; }
		}

		public long AutoFlushDelay
		{
			get { return m_autoFlushDelay; }
			set { m_autoFlushDelay = value; }
		}

		public void Write(byte[] data, int offset, int count)
		{
			lock (SyncRoot)
			{
				CheckDisposed();
				for (int i = offset; i < offset + count; i++)
				{
					m_output.Add(data[i]);
				}
				if (m_autoFlushDelay >= 0 && m_flushTimer == null)
				{
					m_flushTimer = new Timer(new TimerCallback(OnFlushTimer), null, m_autoFlushDelay, Timeout.Infinite);
				}
			}
		}

		/// <summary>
		/// Sends the bytes held, in one write to the device.
		/// </summary>
		public void Flush()
		{
			byte[] data;
			lock (SyncRoot)
			{
				CheckDisposed();
				data = (byte[])m_output.ToArray(typeof(byte));
				m_output.Clear();
				if (m_flushTimer != null)
				{
					m_flushTimer.Dispose();
					m_flushTimer = null;
				}
			}
			if (data.Length > 0)
			{
				m_sink.HotWrite(data, 0, data.Length, WriteTimeout);
			}
		}

		/// <summary>
		/// Bytes received from the device.
		/// </summary>
		public void HotAdvise(byte[] data, int offset, int count, int timeout)
		{
			lock (SyncRoot)
			{
				CheckDisposed();
				for (int i = offset; i < offset + count; i++)
				{
					m_input.Enqueue(data[i]);
				}
				Monitor.PulseAll(SyncRoot);
			}
		}

		/// <summary>
		/// Reads at least one byte, waiting up to timeout milliseconds (Timeout.Infinite for no
		/// limit); returns the count read, 0 when the time ran out.
		/// </summary>
		public int Read(byte[] buffer, int offset, int count, int timeout)
		{
			lock (SyncRoot)
			{
				while (m_input.Count == 0)
				{
					CheckDisposed();
					if (!Monitor.Wait(SyncRoot, timeout))
					{
						return 0;
					}
				}
				int read = 0;
				while (read < count && m_input.Count > 0)
				{
					buffer[offset + read++] = (byte)m_input.Dequeue();
				}
				return read;
			}
		}

		public void Dispose()
		{
			lock (SyncRoot)
			{
				m_disposed = true;
				if (m_flushTimer != null)
				{
					m_flushTimer.Dispose();
					m_flushTimer = null;
				}
				Monitor.PulseAll(SyncRoot);
			}
			GC.SuppressFinalize(this);
		}

		private void CheckDisposed()
		{
			if (m_disposed)
			{
				throw new OperationCanceledException("Hot stream closed");
			}
		}

		private void OnFlushTimer(object state)
		{
			try
			{
				Flush();
			}
			catch (Exception)
			{
				// A device gone or a stream closed loses what was held, as a failed write would.
			}
		}
	}
}

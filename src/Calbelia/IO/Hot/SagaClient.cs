using System;
using System.Collections;
using System.Threading;
using Calbelia.Diagnostics.Log;

namespace Calbelia.IO
{
	public delegate void SagaPacketHandler(object sender, SagaPacket packet);

	/// <summary>
	/// Speaks the Saga protocol over a device's HotStream. A packet goes as its payload length
	/// (two bytes, low byte first: a page write carries a whole page and its header), its token,
	/// its payload and a checksum byte that brings the sum of all its bytes to zero
	/// (modulo 256). A received packet answers the oldest request waiting for it
	/// (ResponseNotification), or else is a notification of the device (Notification); a packet
	/// whose checksum fails is dropped.
	/// </summary>
	public class SagaClient : IDisposable
	{
		private static Log Log = new Log();

		private const int ReadTimeout = 100;

		/// <summary>Bytes of a frame besides the payload: length (2), token, checksum.</summary>
		private const int Overhead = 4;

		private HotStream m_stream;
		private ArrayList m_pending = new ArrayList();
		private ArrayList m_received = new ArrayList();
		private Thread m_reader;
		private bool m_disposed;

		public event SagaPacketHandler Notification;
		public event SagaPacketHandler RequestNotification;
		public event SagaPacketHandler ResponseNotification;

		public SagaClient(HotStream stream)
		{
			m_stream = stream;
		}

		private object SyncRoot
		{
			get { return m_pending; }
		}

		/// <summary>
		/// Starts reading what the device sends.
		/// </summary>
		public void Start()
		{
			lock (SyncRoot)
			{
				if (m_disposed)
				{
					throw new OperationCanceledException("Saga client closed");
				}
				if (m_reader != null)
				{
					return;
				}
				m_reader = new Thread(new ThreadStart(ReadLoop));
				m_reader.IsBackground = true;
				m_reader.Name = "SagaClient";
				m_reader.Start();
			}
		}

		/// <summary>
		/// Sends a request; its GetResponse then waits for the answer.
		/// </summary>
		public void Send(ISagaRequest request, SagaWriteMode mode)
		{
			lock (SyncRoot)
			{
				if (m_disposed)
				{
					throw new OperationCanceledException("Saga client closed");
				}
				m_pending.Add(request);
			}
			Send(request.RequestPacket, mode);
		}

		/// <summary>
		/// Sends a packet; an expedited one leaves at once with what was held before it, a normal
		/// one waits for Flush or the stream's auto flush.
		/// </summary>
		public void Send(SagaPacket packet, SagaWriteMode mode)
		{
			byte[] frame = Encode(packet);
			m_stream.Write(frame, 0, frame.Length);
			if (mode == SagaWriteMode.Expedited)
			{
				m_stream.Flush();
			}
			Raise(RequestNotification, packet);
		}

		public void Flush()
		{
			m_stream.Flush();
		}

		public void Dispose()
		{
			ISagaRequest[] pending;
			lock (SyncRoot)
			{
				m_disposed = true;
				pending = (ISagaRequest[])m_pending.ToArray(typeof(ISagaRequest));
				m_pending.Clear();
			}
			foreach (ISagaRequest request in pending)
			{
				request.IoException = new OperationCanceledException("Saga client closed");
			}
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The bytes that carry a packet.
		/// </summary>
		public static byte[] Encode(SagaPacket packet)
		{
			byte[] payload = (byte[])packet;
			if (payload.Length > 0xFFFF)
			{
				throw new ArgumentException("A Saga packet carries at most 65535 bytes", "packet");
			}
			byte[] frame = new byte[payload.Length + Overhead];
			frame[0] = (byte)payload.Length;
			frame[1] = (byte)(payload.Length >> 8);
			frame[2] = packet.Token;
			Array.Copy(payload, 0, frame, 3, payload.Length);
			int sum = 0;
			for (int i = 0; i < frame.Length - 1; i++)
			{
				sum += frame[i];
			}
			frame[frame.Length - 1] = (byte)(-sum);
			return frame;
		}

		/// <summary>
		/// Takes the packets from the bytes received: returns the packets complete and leaves in
		/// the list the bytes of a packet still coming. A packet whose checksum fails is dropped.
		/// </summary>
		public static SagaPacket[] Decode(ArrayList received)
		{
			ArrayList packets = new ArrayList();
			while (received.Count >= Overhead)
			{
				int length = (byte)received[0] | ((byte)received[1] << 8);
				if (received.Count < length + Overhead)
				{
					break;
				}
				int sum = 0;
				for (int i = 0; i < length + Overhead; i++)
				{
					sum += (byte)received[i];
				}
				if ((sum & 0xFF) != 0)
				{
					Log.Warning("Malformed Saga packet dropped: token 0x{0:X2}, {1} bytes", received[2], length);
					received.RemoveRange(0, length + Overhead);
					continue;
				}
				byte[] payload = new byte[length];
				for (int i = 0; i < length; i++)
				{
					payload[i] = (byte)received[3 + i];
				}
				packets.Add(new SagaPacket((byte)received[2], payload));
				received.RemoveRange(0, length + Overhead);
			}
			return (SagaPacket[])packets.ToArray(typeof(SagaPacket));
		}

		private void ReadLoop()
		{
			byte[] buffer = new byte[256];
			try
			{
				while (!m_disposed)
				{
					int read = m_stream.Read(buffer, 0, buffer.Length, ReadTimeout);
					for (int i = 0; i < read; i++)
					{
						m_received.Add(buffer[i]);
					}
					foreach (SagaPacket packet in Decode(m_received))
					{
						Dispatch(packet);
					}
				}
			}
			catch (OperationCanceledException)
			{
				// The stream closed with its device.
			}
		}

		private void Dispatch(SagaPacket packet)
		{
			AbstractSagaRequest answered = null;
			lock (SyncRoot)
			{
				if (m_pending.Count > 0)
				{
					AbstractSagaRequest oldest = m_pending[0] as AbstractSagaRequest;
					if (oldest != null && oldest.Respond(packet))
					{
						m_pending.RemoveAt(0);
						answered = oldest;
					}
				}
			}
			Raise(answered != null ? ResponseNotification : Notification, packet);
		}

		private void Raise(SagaPacketHandler handler, SagaPacket packet)
		{
			if (handler == null)
			{
				return;
			}
			try
			{
				handler(this, packet);
			}
			catch (Exception exception)
			{
				Log.Error(exception);
			}
		}
	}
}

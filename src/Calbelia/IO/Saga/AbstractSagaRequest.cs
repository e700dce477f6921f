using System;
using System.Threading;

namespace Calbelia.IO
{
	/// <summary>
	/// Base of the Saga requests: holds the request packet; the Saga client hands it the answer
	/// (Respond) or the failure (IoException), and GetResponse waits for either.
	/// </summary>
	[Serializable]
	public abstract class AbstractSagaRequest : ISagaRequest
	{
		/// <summary>How long GetResponse waits for the answer, in milliseconds.</summary>
		public static int ResponseTimeout = 5000;

		private SagaPacket m_request;
		private SagaPacket m_response;
		private Exception m_ioException;
		[NonSerialized]
		private ManualResetEvent m_done = new ManualResetEvent(false);

		protected AbstractSagaRequest(byte command) : this(new SagaPacket(command)) {}

		protected AbstractSagaRequest(byte command, byte byte1) : this(new SagaPacket(command, byte1)) {}

		protected AbstractSagaRequest(byte command, byte byte1, byte byte2) : this(new SagaPacket(command, byte1, byte2)) {}

		protected AbstractSagaRequest(byte command, byte byte1, byte byte2, byte byte3) : this(new SagaPacket(command, byte1, byte2, byte3)) {}

		protected AbstractSagaRequest(byte command, byte[] payload) : this(new SagaPacket(command, payload)) {}

		protected AbstractSagaRequest(SagaPacket packet)
		{
			m_request = packet;
		}

		public SagaPacket RequestPacket
		{
			get { return m_request; }
		}

		public abstract bool IsResponse(SagaPacket packet);

		/// <summary>
		/// Offers a received packet; when it answers this request, it is kept and GetResponse
		/// returns. Returns whether it was the answer.
		/// </summary>
		public bool Respond(SagaPacket packet)
		{
			if (!IsResponse(packet))
				return false;
			m_response = packet;
			m_done.Set();
			return true;
		}

		public SagaPacket GetResponse()
		{
			if (!m_done.WaitOne(ResponseTimeout, false))
				throw new DeviceNotAvailableException("saga request timed out");
			if (m_ioException != null)
				throw m_ioException;
			return m_response;
		}

		/// <summary>Setting a failure ends the wait of GetResponse, which throws it.</summary>
		public virtual Exception IoException
		{
			get { return m_ioException; }
			set
			{
				m_ioException = value;
				if (value != null)
					m_done.Set();
			}
		}

		/// <summary>
		/// A request holds no resource of its own; an answer that comes after it is given up still
		/// finds its wait handle.
		/// </summary>
		public void Dispose()
		{
		}
	}
}

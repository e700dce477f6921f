using System;

namespace Calbelia.IO
{
	/// <summary>
	/// A packet of the Saga protocol: a token and its payload. The indexer, Length and the
	/// conversion to byte[] are over the payload.
	/// </summary>
	[Serializable]
	public class SagaPacket
	{
		private byte m_token;
		private byte[] m_payload;

		public SagaPacket(byte token) : this(token, new byte[0]) {}

		public SagaPacket(byte token, byte byte1) : this(token, new byte[] { byte1 }) {}

		public SagaPacket(byte token, byte byte1, byte byte2) : this(token, new byte[] { byte1, byte2 }) {}

		public SagaPacket(byte token, byte byte1, byte byte2, byte byte3) : this(token, new byte[] { byte1, byte2, byte3 }) {}

		public SagaPacket(byte token, byte[] payload)
		{
			m_token = token;
			m_payload = payload == null ? new byte[0] : payload;
		}

		public byte Token
		{
			get { return m_token; }
		}

		public int Length
		{
			get { return m_payload.Length; }
		}

		public byte this[int index]
		{
			get { return m_payload[index]; }
		}

		public static implicit operator byte[](SagaPacket packet)
		{
			return packet == null ? null : packet.m_payload;
		}

		public override string ToString()
		{
			return string.Format("{{Token = 0x{0:X2}, Payload = {1}}}", m_token, Calbelia.Collections.ArrayServices.ToString(m_payload));
		}
	}
}

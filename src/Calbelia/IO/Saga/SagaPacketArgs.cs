using System;

namespace Calbelia.IO
{
	/// <summary>The Saga packet that a device's notification event carries.</summary>
	[Serializable]
	public class SagaPacketArgs : EventArgs
	{
		private SagaPacket m_packet;

		public SagaPacketArgs(SagaPacket packet)
		{
			m_packet = packet;
		}

		public SagaPacket Packet
		{
			get { return m_packet; }
		}
	}
}

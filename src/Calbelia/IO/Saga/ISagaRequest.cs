using System;

namespace Calbelia.IO
{
	/// <summary>
	/// A Saga request sent to a device; GetResponse waits for the packet that answers it.
	/// </summary>
	public interface ISagaRequest : IDisposable
	{
		SagaPacket RequestPacket { get; }

		bool IsResponse(SagaPacket packet);

		SagaPacket GetResponse();

		Exception IoException { get; set; }
	}
}

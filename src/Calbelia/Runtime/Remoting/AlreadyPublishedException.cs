using System;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Thrown to a process that publishes a service that another process already publishes.
	/// </summary>
	[Serializable]
	public class AlreadyPublishedException : ApplicationException
	{
		public AlreadyPublishedException(string service, Exception innerException)
			: base(string.Format("The service {0} is already published", service), innerException)
		{
		}

		protected AlreadyPublishedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}

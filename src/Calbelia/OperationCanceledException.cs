using System;
using System.Runtime.Serialization;

namespace Calbelia
{
	/// <summary>
	/// A wait or a request that was canceled before it completed.
	/// </summary>
	[Serializable]
	public class OperationCanceledException : Exception
	{
		public OperationCanceledException() : base("The operation was canceled")
		{
		}

		public OperationCanceledException(string message) : base(message)
		{
		}

		protected OperationCanceledException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}

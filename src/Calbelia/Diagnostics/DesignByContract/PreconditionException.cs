/*
 * Exception that the contract checks throw when no other exception type is given. Its constructors
 * follow the usual pattern, and the protected one restores a serialized instance.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// A contract (precondition or assertion) was broken.
	/// </summary>
	[Serializable]
	public class PreconditionException : Exception
	{
		public PreconditionException() {}
		public PreconditionException(string message) : base(message) {}
		public PreconditionException(string message, Exception inner) : base(message, inner) {}
		protected PreconditionException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}

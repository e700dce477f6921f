using System;
using System.Runtime.Serialization;

namespace Calbelia
{
	/// <summary>An item is added under a key that a collection already holds.</summary>
	[Serializable]
	public class ExistingItemException : Exception
	{
		public ExistingItemException() {}
		public ExistingItemException(string message) : base(message) {}
		public ExistingItemException(string message, Exception inner) : base(message, inner) {}
		protected ExistingItemException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>An item is asked for under a key, or a path, that does not exist.</summary>
	[Serializable]
	public class InexistentItemException : Exception
	{
		public InexistentItemException() {}
		public InexistentItemException(string message) : base(message) {}
		public InexistentItemException(string message, Exception inner) : base(message, inner) {}
		protected InexistentItemException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}

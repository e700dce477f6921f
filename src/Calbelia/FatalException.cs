using System;
using System.Runtime.Serialization;
using System.Threading;

namespace Calbelia
{
	/// <summary>
	/// An error the program must not try to handle. Catch-all handlers call Rethrow first, so
	/// that such errors (and the runtime's own fatal ones) still end the program.
	/// </summary>
	[Serializable]
	public class FatalException : Exception
	{
		public FatalException() {}
		public FatalException(string message) : base(message) {}
		public FatalException(string message, Exception inner) : base(message, inner) {}
		protected FatalException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public static void Rethrow(Exception e)
		{
			if (e is FatalException || e is OutOfMemoryException || e is StackOverflowException
				|| e is ThreadAbortException || e is ExecutionEngineException || e is AccessViolationException)
				throw e;
		}
	}
}

using System;
using System.Runtime.Serialization;
using System.Threading;

namespace Calbelia
{
	/// <summary>
	/// An error the program must not try to handle. Catch-all handlers call Rethrow first, so
	/// that such errors (and the runtime's own fatal ones) still end the program.
	/// </summary>
	public delegate void FatalExceptionHandler(Exception exception);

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
			{
				FatalExceptionHandler handlers = Occured;
				if (handlers != null)
					handlers(e);
				if (!DontThrow)
					throw e;
			}
		}

		/// <summary>
		/// Set in a program with no one to show an error to (a server): a fatal error goes only to
		/// the Occured handlers, which end the program.
		/// </summary>
		public static bool DontThrow;

		/// <summary>Raised for each fatal error that Rethrow meets.</summary>
		public static event FatalExceptionHandler Occured;

		/// <summary>Logs the error and ends the program's message loop.</summary>
		public static void DefaultApplicationFatalExceptionHandler(Exception exception)
		{
			s_log.Error(exception);
			System.Windows.Forms.Application.Exit();
		}

		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log s_log = new Calbelia.Diagnostics.Log.Log();
	}
}

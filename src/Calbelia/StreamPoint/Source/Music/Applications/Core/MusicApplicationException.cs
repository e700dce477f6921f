/*
 * Exception hierarchy for music application failures, split into two branches that both derive
 * from ApplicationException. Player errors derive from the abstract MusicPlayerException, and
 * errors from an underlying API derive from the abstract ApiException. Each class offers the usual
 * message and inner-exception constructors plus a protected serialization constructor, so
 * instances can be serialized. Code can catch either abstract base to handle a whole branch.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint.Source.Music.Applications.Core
{
	#region Exceptions
	[Serializable]
	public abstract class MusicPlayerException : ApplicationException
	{
		public MusicPlayerException() : base() {}

		public MusicPlayerException(string message) : base(message) {}

		public MusicPlayerException(string message, Exception innerException) : base(message, innerException) {}

		protected MusicPlayerException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	
	/// <summary>
	/// Marked obsolete, so any reference to this type draws an obsolete warning at build time.
	/// </summary>
	[Serializable]		
	[Obsolete]
	public class NotInstalledException : MusicPlayerException
	{
		public NotInstalledException() : base() {}

		public NotInstalledException(string message) : base(message) {}

		public NotInstalledException(string message, Exception innerException) : base (message, innerException) {}

		protected NotInstalledException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	
	[Serializable]		
	public class TrackMissingException : MusicPlayerException
	{
		public TrackMissingException() : base() {}

		public TrackMissingException(string message) : base(message) {}

		public TrackMissingException(string message, Exception innerException) : base (message, innerException) {}

		protected TrackMissingException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	[Serializable]
	public abstract class ApiException : ApplicationException
	{
		public ApiException () : base() {}

		public ApiException(string message) : base(message) {}

		public ApiException(string message, Exception innerException) : base(message, innerException) {}
		
		protected ApiException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	
	[Serializable]
	public class ApiCallException : ApiException
	{
		#region Fields
		/// <summary>
		/// Stays -1 when the exception is built without a return code, so -1 stands for no code
		/// supplied.
		/// </summary>
		private int m_returnCode = -1;
		#endregion
		
		#region Properties
		public int ReturnCode
		{
			get
			{
				return m_returnCode;
			}
		} 
		#endregion
		
		#region Constructors
		public ApiCallException() : base() {}

		public ApiCallException(string message) : base(message) {}

		public ApiCallException(string message, Exception innerException) : base(message, innerException) {}
		
		/// <summary>
		/// Stores the code returned by the failed call next to the message.
		/// </summary>
		public ApiCallException(string message, int returnCode) : base(message)
		{
			m_returnCode = returnCode;
		}

		public ApiCallException(string message, int returnCode, Exception innerException) : base(message, innerException)
		{
			m_returnCode = returnCode;
		}
		
		protected ApiCallException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		#endregion
	}
	
	[Serializable]
	public class ApiResultException : ApiException
	{
		public ApiResultException() : base() {}

		public ApiResultException(string message) : base(message) {}

		public ApiResultException(string message, Exception innerException) : base(message, innerException) {}
		
		protected ApiResultException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	
	[Serializable]
	public class ApiErrorException : ApiException
	{
		public ApiErrorException() : base() {}
	
		public ApiErrorException(string message) : base(message) {}
	
		public ApiErrorException(string message, Exception innerException) : base(message, innerException) {}
		
		protected ApiErrorException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	#endregion	
}

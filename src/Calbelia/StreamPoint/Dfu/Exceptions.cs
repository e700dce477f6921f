using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Indicates the inability to use a particular file name
	/// </summary>
	[Serializable()]
	public class InvalidFileNameException : ApplicationException
	{
		/// <summary>
		/// Instantiates an InvalidFileNameException
		/// </summary>
		public InvalidFileNameException() : base()
		{
		}

		/// <summary>
		/// Instantiates an InvalidFileNameException with a given message
		/// </summary>
		/// <param name="message">Exception message</param>
		public InvalidFileNameException( string message) : base( message)
		{
		}

		/// <summary>
		/// Instantiates an InvalidFileNameException with a given message and inner exception
		/// </summary>
		/// <param name="message">Exception message</param>
		/// <param name="inner">Inner exception</param>
		public InvalidFileNameException( string message, Exception inner) : base( message, inner)
		{
		}
		
		/// <summary>
		/// Constructor needed for serialization 
		/// when exception propagates from a remoting server to the client. 
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Streaming context</param>
		protected InvalidFileNameException( SerializationInfo info, StreamingContext context) : base( info, context)
		{	
		}
	}

    /// <summary>
    /// Indicates a problem with the firmware image file
    /// </summary>
    [Serializable()]
    public class FirmwareImageException : ApplicationException
	{
		/// <summary>
		/// Instantiates a FirmwareImageException
		/// </summary>
		public FirmwareImageException() : base()
		{
		}

		/// <summary>
		/// Instantiates a FirmwareImageException with a given message
		/// </summary>
		/// <param name="message">Exception message</param>
		public FirmwareImageException( string message) : base( message)
		{
		}

		/// <summary>
		/// Instantiates a FirmwareImageException with a given message and inner exception
		/// </summary>
		/// <param name="message">Exception message</param>
		/// <param name="inner">Inner exception</param>
		public FirmwareImageException( string message, Exception inner) : base( message, inner)
		{
		}
		
		/// <summary>
		/// Constructor needed for serialization 
		/// when exception propagates from a remoting server to the client. 
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Streaming context</param>
		protected FirmwareImageException( SerializationInfo info, StreamingContext context) : base( info, context)
		{	
		}
	}
}

/*
 * Exception raised when a process can no longer be reached, such as when posting WM_CLOSE to its
 * windows fails; it adds only the standard constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.Diagnostics
{
	[Serializable]
	public class ProcessNotAvailableException	:   ApplicationException
	{
		public ProcessNotAvailableException() : base(){
		}

		public ProcessNotAvailableException(string message):base(message){
		}

		public ProcessNotAvailableException(string message, Exception innerException):base(message, innerException){
		}

		protected ProcessNotAvailableException(SerializationInfo info, StreamingContext context):base(info, context){
		}
	}
}

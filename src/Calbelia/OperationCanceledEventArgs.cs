/*
 * Carries the cause of a canceled operation to OperationCanceledEventHandler handlers: a user flag
 * and an optional exception, which Reason and ToString turn into one text.
 */
using System;

namespace Calbelia
{
	/// <summary>
	/// Why an operation was cancelled: by the user, or by an error (<see cref="Exception"/>).
	/// </summary>
	[Serializable]
	public class OperationCanceledEventArgs : EventArgs
	{
		private bool m_userCanceled;
		private Exception m_exception;

		public OperationCanceledEventArgs(bool userCanceled, Exception exception)
		{
			m_userCanceled = userCanceled;
			m_exception = exception;
		}

		public bool UserCanceled { get { return m_userCanceled; } }

		public Exception Exception { get { return m_exception; } }

		public string Reason
		{
			// The exception's message takes precedence over the flag: (true, null) gives
			// "Canceled", (false, null) gives an empty string.
			get { return m_exception == null ? (m_userCanceled ? "Canceled" : string.Empty) : m_exception.Message; }
		}

		public override string ToString()
		{
			return string.Format("[UserCanceled={0}, Reason={1}]", m_userCanceled, Reason);
		}
	}

	public delegate void OperationCanceledEventHandler(object sender, OperationCanceledEventArgs e);
}

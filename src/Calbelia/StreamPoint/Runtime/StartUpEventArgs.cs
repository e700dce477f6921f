using System;

namespace Calbelia.StreamPoint.Runtime
{
	/// <summary>The command line of a start.</summary>
	public class StartUpEventArgs : EventArgs
	{
		private string[] m_args;

		public StartUpEventArgs(string[] args)
		{
			m_args = args;
		}

		public string[] Args { get { return m_args; } }
	}
}

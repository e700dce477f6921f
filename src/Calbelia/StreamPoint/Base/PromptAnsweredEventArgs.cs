using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Resources;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// A class to be invoked when an event is fired.
	/// </summary>
	[SerializableAttribute]
	public class PromptAnsweredEventArgs : System.EventArgs
	{

		private readonly string m_promptResult;
		
		/// <summary>
		/// Private default constructor
		/// </summary>
		private PromptAnsweredEventArgs()
		{
		}

		/// <summary>
		/// The value is stored as given, and null is accepted.
		/// </summary>
		public PromptAnsweredEventArgs(string promptResult)
		{
			m_promptResult = promptResult;
		}

		public string PromptResult
		{
			get { return m_promptResult; }
		}
	}
}

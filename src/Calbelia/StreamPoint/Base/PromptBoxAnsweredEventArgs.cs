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
	public class PromptBoxAnsweredEventArgs : System.EventArgs
	{

		/// <summary>
		/// Readonly and set only by the public constructor. The private constructor leaves both
		/// fields at their defaults.
		/// </summary>
		private readonly IPromptBox m_promptBox;
		private readonly PromptType m_type;
		
		/// <summary>
		/// Private default constructor
		/// </summary>
		private PromptBoxAnsweredEventArgs()
		{
		}

		/// <summary>
		/// The values are stored as given, and a null prompt box is accepted.
		/// </summary>
		public PromptBoxAnsweredEventArgs(IPromptBox promptBox, PromptType type)
		{
			m_promptBox = promptBox;
			m_type = type;
		}

		public IPromptBox PromptBox
		{
			get { return m_promptBox; }
		}

		public PromptType PromptType
		{
			get { return m_type; }
		}
	}
}

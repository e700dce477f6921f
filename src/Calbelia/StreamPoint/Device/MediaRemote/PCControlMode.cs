using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region PCControlMode
	/// <summary>
	/// The non-blocking screen shown while the PC drives playback. Any button is handed to the
	/// engine, which leaves PC control mode and then closes this prompt.
	/// </summary>
	internal sealed class PCControlMode : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor

		public PCControlMode(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible) : base(promptManager, title, message, timeout, isInterruptible)
		{
			m_isBlocking = false;
			m_nbMessageLines = 0;
		}

		#endregion

		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			Answer = PromptAnswer.Ok;
			m_promptManager.ExitPCControlMode(promptResult);
			Log.MethodExit();
		}

		#endregion

		#region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
	}
	#endregion
}

using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
	/// <summary>
	/// Base class for engine commands
	/// </summary>
	public abstract class EngineCommand
        : CommandBase
	{
		/// <summary>
		/// Logger.
		/// </summary>
		[NonSerialized]
		private static Log Log = new Log();

        private IPromptProvider m_promptProvider;
        private IMediaRemoteControl m_mediaRemoteControl;
		
		#region Constructor

		/// <summary>
        /// Initializes a new instance of the <see cref="EngineCommand"/> class.
		/// </summary>
		/// <param name="promptProvider">Instance of the PromptProvider.</param>
		/// <param name="mediaRemoteControl">Instance of the MediaRemoteControl.</param>
        /// <param name="mayLastLong">If it is true command will show waiting screen before Execute method and will hide after Execute method.</param>
        public EngineCommand(IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl, bool mayLastLong)
            : base(mayLastLong)
		{ 
			// Both collaborators are kept for derived commands, which reach them through the
			// protected properties below.
			m_promptProvider = promptProvider;
			m_mediaRemoteControl = mediaRemoteControl;
		}
		#endregion

		#region Protected methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Disposing flag.</param>
		protected override void Dispose( bool disposing )
		{
			try
			{
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

        /// <summary>
        /// Execute the command.
        /// </summary>
        public sealed override void Execute()
        {
            // Long commands bracket DoExecute with the waiting screen. There is no finally, so if
            // DoExecute throws, the screen is not hidden.
            if (m_mayLastLong)
            {
                m_mediaRemoteControl.ShowWaitingScreen();    
            }
            DoExecute();
            if (m_mayLastLong)
            {
                m_mediaRemoteControl.HideWaitingScreen();
            }   
        }
        /// <summary>
        /// Executes the command.
        /// </summary>
        protected abstract void DoExecute();		

		#endregion
		
		#region Public properties		
		/// <summary>
		/// Gets the prompt provider.
		/// </summary>
		/// <value>The prompt provider.</value>
		protected IPromptProvider PromptProvider
		{
			get
			{
				return m_promptProvider;
			}
		}
		/// <summary>
		/// Gets the media remote control.
		/// </summary>
		/// <value>The media remote control.</value>
		protected IMediaRemoteControl MediaRemoteControl
		{
			get
			{
				return m_mediaRemoteControl;
			}
		}
		
		#endregion
	}
}

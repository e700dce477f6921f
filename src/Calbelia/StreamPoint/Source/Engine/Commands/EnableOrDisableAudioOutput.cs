using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Source.Engine.Source.Application.DataProviders;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    /// <summary>
    /// Defines a EnableOrDisableAudioOutput.
    /// </summary>
    public class EnableOrDisableAudioOutput
        : EngineCommand, Calbelia.StreamPoint.Base.IDirectCommand, IEngineCommand
    {
        /// <summary>
        /// Logger.
        /// </summary>
        [NonSerialized]
        private static Log Log = new Log();
        private ISoundController m_soundController;

        /// <summary>
        /// The full type name serves as the command key, so renaming or moving the class changes
        /// the Id.
        /// </summary>
        public static readonly string CommandId = typeof(EnableOrDisableAudioOutput).FullName;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EnableOrDisableAudioOutput"/> class.
        /// </summary>
        /// <param name="promptProvider">Prompt provider.</param>
        public EnableOrDisableAudioOutput(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl, ISoundController soundController)
            : base(promptProvider, mediaRemoteControl, false)
        {
            m_soundController = soundController;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets a data type-specific key for identifying this command.
        /// </summary>
        public override String Id
        {
            get { return CommandId; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes current command
        /// </summary>
        protected override void DoExecute()
        {
            // Log entry.
            Log.MethodEntry(this.GetType());

            try
            {
                // The first parameter must be an IAudioOutputHandle. Otherwise the null
                // dereference is caught and logged.
                IAudioOutputHandle audioOutputHandle = ((object[])m_parameters)[0] as IAudioOutputHandle;
                // Toggles the output from its own Enabled state, not from any menu check mark; the
                // returned change flag is ignored.
                m_soundController.SetOutput(audioOutputHandle.AudioOutput, !audioOutputHandle.AudioOutput.Enabled);
            }
            catch (Exception exception)
            {
                // Log exception.
                Log.Error(exception);
            }
            finally
            {
                // Log exit.
                Log.MethodEnd(this.GetType());
            }
        }

        #endregion
    }
}

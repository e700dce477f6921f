using System;
using Calbelia.Diagnostics.Log;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    /// <summary>
    /// Defines a GlobalVolumeUp.
    /// </summary>
    public class GlobalVolumeUp
        : EngineCommand, Calbelia.StreamPoint.Base.IRoutedCommand, IEngineCommand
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
        public static readonly string CommandId = typeof(GlobalVolumeUp).FullName;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalVolumeUp"/> class.
        /// </summary>
        /// <param name="promptProvider">Prompt provider.</param>
        public GlobalVolumeUp(Calbelia.StreamPoint.Base.IPromptProvider promptProvider,
                              Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl,
                              ISoundController soundController)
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
                m_soundController.GlobalVolumeUp();
                // The level is read after the step, so the display shows the new value. For
                // example, 0.75 becomes 48.
                MediaRemoteControl.UpdateVolumeMuteStatus((int)Convert.ToByte(Math.Round(m_soundController.GlobalVolumeLevel * 64d)), m_soundController.Mute);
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

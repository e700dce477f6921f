using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Source.Engine.Source.Application.DataProviders;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    /// <summary>
    /// Defines a ItemMute.
    /// </summary>
    public class ItemMute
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
        public static readonly string CommandId = typeof(ItemMute).FullName;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemMute"/> class.
        /// </summary>
        /// <param name="promptProvider">Prompt provider.</param>
        public ItemMute(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, 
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
                // The first parameter must be an IAudioOutputHandle. Otherwise the failure is only
                // logged.
                IAudioOutputHandle systemHandle = ((object[])m_parameters)[0] as IAudioOutputHandle;

                // Flips mute on this output's sink only; global mute is untouched.
                systemHandle.AudioOutput.AudioSink.Mute = !systemHandle.AudioOutput.AudioSink.Mute;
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

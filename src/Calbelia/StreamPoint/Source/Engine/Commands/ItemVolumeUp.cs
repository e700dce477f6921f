/*
 * Raises one output's sink Level by a sixteenth of its Maximum and reports the result to the
 * remote control on a 0–64 scale. The target output is read from the first element of the
 * parameter array, and any exception is caught and logged so Execute returns normally.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Source.Engine.Source.Application.DataProviders;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    /// <summary>
    /// Defines a ItemVolumeUp.
    /// </summary>
    public class ItemVolumeUp
        : EngineCommand, Calbelia.StreamPoint.Base.IDirectCommand, IEngineCommand
    {
        /// <summary>
        /// Logger.
        /// </summary>
        [NonSerialized]
        private static Log Log = new Log();
        private ISoundController m_soundController;

        /// <summary>
        /// Full type name, returned by Id for every instance of this command.
        /// </summary>
        public static readonly string CommandId = typeof(ItemVolumeUp).FullName;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemVolumeUp"/> class.
        /// </summary>
        /// <param name="promptProvider">Prompt provider.</param>
        public ItemVolumeUp(Calbelia.StreamPoint.Base.IPromptProvider promptProvider,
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
                // Requires an IAudioOutputHandle as first parameter; otherwise a cast, index or
                // null dereference throws and is logged, leaving the level untouched.
                IAudioOutputHandle systemHandle = ((object[])m_parameters)[0] as IAudioOutputHandle;
                // With an integer Maximum, Maximum/16 is integer division and truncates: 100 gives
                // 6, and 24 gives 1 where 24/16d would round to 2.
                systemHandle.AudioOutput.AudioSink.Level += Convert.ToInt32(systemHandle.AudioOutput.AudioSink.Maximum/16);

                // Level 70 of 100 gives 0.7 * 64 = 44.8, reported as 45; a ratio that scales past
                // 255 makes Convert.ToByte throw after Level is set.
                MediaRemoteControl.UpdateVolumeStatus((int)Convert.ToByte(Math.Round(Convert.ToDouble(systemHandle.AudioOutput.AudioSink.Level) / Convert.ToDouble(systemHandle.AudioOutput.AudioSink.Maximum) * 64d)));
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

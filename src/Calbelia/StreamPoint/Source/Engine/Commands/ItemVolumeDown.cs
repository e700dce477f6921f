/*
 * Raises or lowers nothing but one output's sink volume: it lowers the sink's Level by a sixteenth
 * of its Maximum, then reports the new level to the remote control on a 0–64 scale through
 * UpdateVolumeStatus. The output comes from the first element of the parameter array. Any
 * exception is caught and logged inside DoExecute, so the caller's Execute completes normally.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.Source.Engine.Source.Application.DataProviders;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    /// <summary>
    /// Defines a ItemVolumeDown.
    /// </summary>
    public class ItemVolumeDown
        : EngineCommand, Calbelia.StreamPoint.Base.IDirectCommand, IEngineCommand
    {
        /// <summary>
        /// Logger.
        /// </summary>
        [NonSerialized]
        private static Log Log = new Log();
        private ISoundController m_soundController;

        /// <summary>
        /// Full type name, which Id returns for every instance, so the command is identified by its
        /// class.
        /// </summary>
        public static readonly string CommandId = typeof(ItemVolumeDown).FullName;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemVolumeDown"/> class.
        /// </summary>
        /// <param name="promptProvider">Prompt provider.</param>
        public ItemVolumeDown(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, 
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
                // The first parameter must be an IAudioOutputHandle; a non-array parameter, an
                // empty array or a null from the as cast makes a later step throw, and the catch
                // logs it with no volume change.
                IAudioOutputHandle systemHandle = ((object[])m_parameters)[0] as IAudioOutputHandle;
                // Step is Maximum/16 rounded by Convert.ToInt32 (half to even): Maximum 100 gives
                // 6.25, so Level drops by 6.
                systemHandle.AudioOutput.AudioSink.Level -= Convert.ToInt32(systemHandle.AudioOutput.AudioSink.Maximum / 16d);

                // Level 94 of 100 gives 0.94 * 64 = 60.16, reported as 60. A value outside 0–255,
                // such as from a negative Level, makes Convert.ToByte throw after the level has
                // already changed.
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

using System;
using Calbelia.Diagnostics.Log;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    /// <summary>
    /// Defines a ChangeKeypadBacklight.
    /// </summary>
    public class ChangeKeypadBacklight
        : EngineCommand, Calbelia.StreamPoint.Base.IDirectCommand, IEngineCommand
    {
        /// <summary>
        /// Logger.
        /// </summary>
        [NonSerialized]
        private static Log Log = new Log();

        /// <summary>
        /// The full type name serves as the command key, so renaming or moving the class changes
        /// the Id.
        /// </summary>
        public static readonly string CommandId = typeof(ChangeKeypadBacklight).FullName;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeKeypadBacklight"/> class.
        /// </summary>
        /// <param name="promptProvider">Prompt provider.</param>
        public ChangeKeypadBacklight(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl)
            : base(promptProvider, mediaRemoteControl, false)
        {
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

            // The first parameter must be an ISystemHandle. A wrong type or an empty array only
            // produces a logged error.
            try
            {
                // Get current system handle.
                ISystemHandle systemHandle = ((object[])m_parameters)[0] as ISystemHandle;

                // Change keypad backlight.
                MediaRemoteControl.ChangeKeypadBacklight(systemHandle.Name);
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

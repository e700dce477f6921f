using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Win32;
using static Calbelia.Win32.Constants;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
	/// <summary>
	/// Defines a KeystrokeVolumeUp.
	/// </summary>
	public class KeystrokeVolumeUp
        : EngineCommand, Calbelia.StreamPoint.Base.IRoutedCommand, IEngineCommand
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
		public static readonly string CommandId = typeof(KeystrokeVolumeUp).FullName;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="KeystrokeVolumeUp"/> class.
		/// </summary>
		/// <param name="promptProvider">Prompt provider.</param>
        public KeystrokeVolumeUp(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl)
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

			try
			{
                // Uses the system volume key, so the step size is set by Windows, not by the sound
                // controller.
                SendInput.Execute(VirtualKey.VOLUME_UP); // VK_VOLUME_UP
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

		#region protected methods
		#endregion
	}
}

using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Win32;
using static Calbelia.Win32.Constants;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
	/// <summary>
	/// Defines a KeystrokeMute.
	/// </summary>
	public class KeystrokeMute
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
		public static readonly string CommandId = typeof(KeystrokeMute).FullName;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="KeystrokeMute"/> class.
		/// </summary>
		/// <param name="promptProvider">Prompt provider.</param>
        public KeystrokeMute(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl)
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
                // Sends the system mute key, so Windows toggles the mute rather than the sound
                // controller doing it.
                SendInput.Execute(VirtualKey.VOLUME_MUTE); // VK_VOLUME_MUTE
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

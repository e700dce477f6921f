using System;
using Calbelia.Diagnostics.Log;


namespace Calbelia.StreamPoint.Source.Engine.Commands
{
	/// <summary>
	/// Defines a JumpToDJListMenu.
	/// </summary>
	public class JumpToDJListMenu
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
		public static readonly string CommandId = typeof(JumpToDJListMenu).FullName;

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="JumpToDJListMenu"/> class.
		/// </summary>
		/// <param name="promptProvider">Prompt provider.</param>
        public JumpToDJListMenu(Calbelia.StreamPoint.Base.IPromptProvider promptProvider, Calbelia.StreamPoint.Base.IMediaRemoteControl mediaRemoteControl)
            : base(promptProvider, mediaRemoteControl, true)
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

			// The menu name is a key passed to JumpToMenu and must match the name the remote
			// control expects.
			try
			{
                // Switch to DJ list menu.
                MediaRemoteControl.JumpToMenu("DJList");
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

/*
 * An engine command whose execution forwards to the media remote control's OpenShortcut call,
 * logging entry and exit and logging, not rethrowing, any exception it raises. Its Id is the full
 * type name of the class.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using System;

namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    public class OpenShortcut : EngineCommand, IRoutedCommand, IEngineCommand
	{
		public static readonly string CommandId = typeof(OpenShortcut).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public OpenShortcut(IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl) 
            : base(promptProvider, mediaRemoteControl, false)
		{
		}

		public override string Id
		{
			get { return CommandId; }
		}

		protected override void DoExecute()
		{
            Log.MethodEntry(GetType());
			try
			{
                MediaRemoteControl.OpenShortcut();
			}
			catch (Exception error)
			{
                Log.Error(error);
			}
			finally
			{
                Log.MethodEnd(GetType());
			}
		}
	}
}

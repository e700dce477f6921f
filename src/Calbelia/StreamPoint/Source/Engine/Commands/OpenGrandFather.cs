/*
 * An engine command whose execution forwards to the media remote control's OpenGrandFather call,
 * logging entry and exit and logging, not rethrowing, any exception it raises. Its Id is the full
 * type name, so it differs from every other command class.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using System;

namespace Calbelia.StreamPoint.Source.Engine.Commands
{
    public class OpenGrandFather : EngineCommand, IRoutedCommand, IEngineCommand
	{
		public static readonly string CommandId = typeof(OpenGrandFather).FullName;

		[NonSerialized]
		private static Log Log = new Log();

		public OpenGrandFather(IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl)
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
			    MediaRemoteControl.OpenGrandFather();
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

/*
 * An engine command that, on each execution, moves a counter one step along a rising-and-falling
 * ramp and sends it to the media remote control as the volume status, timing the step in the log.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using System;

namespace Calbelia.StreamPoint.Source.Engine.Commands
{
	public class TestCommand : EngineCommand, IRoutedCommand, IEngineCommand
	{
		public static readonly string CommandId = typeof(TestCommand).FullName;

		[NonSerialized]
		private static Log Log = new Log();

        private int m_counter;
        private bool m_up;

        public TestCommand(IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl)
            : base(promptProvider, mediaRemoteControl, false)
		{
            m_counter = 0;
            m_up = true;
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
                Log.StartTimer("DoExecute", "Start");
                // Trace from a fresh instance: 4, 8, ..., 64 (the step reaching 64 flips m_up to
                // false), then 60, ..., 0 (reaching 0 flips it back), so values stay within 0 to
                // 64 and fit a byte.
                if (m_up)
                {
                    m_counter += 4;
                    m_up = (m_counter < 64);
                }
                else
                {
                    m_counter -= 4;
                    m_up = (m_counter == 0);
                }
                MediaRemoteControl.UpdateVolumeStatus(System.Convert.ToByte(m_counter));
                Log.ShowTimer("DoExecute", "TestCommand");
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

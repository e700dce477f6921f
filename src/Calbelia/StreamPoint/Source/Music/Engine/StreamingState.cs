/*
 * A BaseState whose Streaming property reads the base on/off flag and changes it through SetState.
 * The explicit interface event forwards subscriptions to the base StateChanged, so interface
 * subscribers get the base class's notifications.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public sealed class StreamingState : BaseState, IStreamingState
	{
		public StreamingState(bool streaming)
			: base(streaming)
		{
		}

		public bool Streaming
		{
			get { return m_turnedOn; }
			set { SetState(value); }
		}

		/// <remarks>Explicit implementation to trigger events.</remarks>
		event StateChangeHandler IStreamingState.StateChanged
		{
			add
			{
				base.StateChanged += value;
			}
			remove
			{
				base.StateChanged -= value;
			}
		}
	}
}

/*
 * A BaseState exposing its on/off flag as Synchronizing, read from the base field and written
 * through SetState.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public sealed class SynchronizingState : BaseState
	{
		public SynchronizingState(bool synchronizing)
			: base(synchronizing)
		{
		}

		public bool Synchronizing
		{
			get { return m_turnedOn; }
			set { SetState(value); }
		}
	}
}

/*
 * Creates a synchronizing state and a streaming state, both switched off, and registers them with
 * the base collection. Each is exposed through a typed property that returns the same instance.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public sealed class MusicStates : StateCollection
	{
		private SynchronizingState m_synchronizingState;
		private StreamingState m_streamingState;

		public MusicStates()
		{
			m_synchronizingState = new SynchronizingState(false);
			m_streamingState = new StreamingState(false);
			Add(m_synchronizingState);
			Add(m_streamingState);
		}

		public SynchronizingState SynchronizingState
		{
			get { return m_synchronizingState; }
		}

		public StreamingState StreamingState
		{
			get { return m_streamingState; }
		}
	}
}

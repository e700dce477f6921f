namespace Calbelia.Testing
{
	/// <summary>A mock whose calls are recorded, to compare with what a test expects.</summary>
	public interface IMock
	{
		IExecutionTrace ExecutionTrace { get; }

		string StronglySimilar(IExecutionTrace specification);

		string StrictlySimilar(IExecutionTrace specification);

		void Reset();
	}

	/// <summary>Base of the hand-written mocks: each call adds one step to the trace.</summary>
	public abstract class AbstractMock : IMock
	{
		private readonly ExecutionTrace m_executionTrace = new ExecutionTrace();

		public IExecutionTrace ExecutionTrace
		{
			get { return m_executionTrace; }
		}

		protected void AddExecutionStep(IExecutionStep step)
		{
			lock (m_executionTrace)
			{
				m_executionTrace.Add(step);
			}
		}

		public string StronglySimilar(IExecutionTrace specification)
		{
			lock (m_executionTrace)
			{
				return m_executionTrace.StronglySimilar(specification);
			}
		}

		public string StrictlySimilar(IExecutionTrace specification)
		{
			lock (m_executionTrace)
			{
				return m_executionTrace.StrictlySimilar(specification);
			}
		}

		public void Reset()
		{
			lock (m_executionTrace)
			{
				m_executionTrace.Clear();
			}
		}
	}
}

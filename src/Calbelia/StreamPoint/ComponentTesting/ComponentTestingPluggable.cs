using System;

using Calbelia.StreamPoint.Core;

namespace Calbelia.StreamPoint.ComponentTesting
{
	/// <summary>
	/// The diagnostics as a StreamPoint pluggable object: the engine creates it from
	/// ComponentTesting.dll and runs it from the tray's "Run Diagnostics", which executes the
	/// validation tests of this machine and shows their results.
	/// </summary>
	public class ComponentTestingPluggable : BasePluggable
	{
		private TestManager m_testManager = null;
		private Calbelia.Diagnostics.Log.Log m_log = new Calbelia.Diagnostics.Log.Log();

		public ComponentTestingPluggable(IStreamPoint streamPoint)
			: base(streamPoint)
		{
		}

		public override void OnExecute(object[] args)
		{
			try
			{
				// The tests are found and their fixtures initialized once, on the first run.
				if (null == m_testManager)
					m_testManager = new TestManager(m_streamPointInstance);

				m_testManager.Execute(TestType.Validation, TestManager.Visualization.TestResults);
			}
			catch (Exception exception)
			{
				m_log.Error(true, exception);
			}
		}

		public override void OnClosed()
		{
			if (null != m_testManager)
			{
				m_testManager.Dispose();
				m_testManager = null;
			}
		}
	}
}

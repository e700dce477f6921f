using System.Windows.Forms;

using Calbelia.StreamPoint.Core;

namespace Calbelia.StreamPoint.Monitor.CustomUI
{
	/// <summary>
	/// Base of the monitor's forms: the StreamPoint instance they inspect.
	/// </summary>
	public class FormBase : Form
	{
		protected IStreamPoint m_streamPoint;

		protected FormBase()
		{
		}

		public FormBase(IStreamPoint streamPoint)
		{
			m_streamPoint = streamPoint;
		}
	}
}

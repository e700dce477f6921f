using System;
using System.Windows.Forms;

using Calbelia.StreamPoint.ComponentTesting;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// The interface tests: the one picked runs on its own (double click), its result in the
	/// results text box.
	/// </summary>
	public class ListOfTestsInterface : UserControl
	{
		private ListBox m_testsListBox = new ListBox();
		private TextBox m_resultsTextBox;

		public ListOfTestsInterface(TextBox resultsTextBox)
		{
			m_resultsTextBox = resultsTextBox;
			m_testsListBox.Dock = DockStyle.Fill;
			m_testsListBox.DisplayMember = "Name";
			m_testsListBox.DoubleClick += new EventHandler(OnExecute);
			Controls.Add(m_testsListBox);
		}

		public void AddTest(ComponentTest test)
		{
			m_testsListBox.Items.Add(test);
		}

		private void OnExecute(object sender, EventArgs e)
		{
			ComponentTest test = m_testsListBox.SelectedItem as ComponentTest;
			if (test == null)
				return;
			test.Execute();
			m_resultsTextBox.Text = test.Result;
		}
	}
}

/*
 * Lists component tests in a checked list box; the button runs every checked test in list order
 * and writes each result on its own line in the shared results text box.
 */
using System;
using System.Windows.Forms;

using Calbelia.StreamPoint.ComponentTesting;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// The component tests of one type, to be checked and run together; each result goes to the
	/// results text box.
	/// </summary>
	public class ListOfTestsSelectable : UserControl
	{
		private CheckedListBox m_testsListBox = new CheckedListBox();
		private Button m_executeButton = new Button();
		private TextBox m_resultsTextBox;

		public ListOfTestsSelectable(TextBox resultsTextBox)
		{
			m_resultsTextBox = resultsTextBox;
			m_testsListBox.Dock = DockStyle.Fill;
			// One click toggles a check, instead of a first click to select and a second to check.
			m_testsListBox.CheckOnClick = true;
			m_testsListBox.DisplayMember = "Name";
			m_executeButton.Text = "Execute the checked tests";
			m_executeButton.Dock = DockStyle.Bottom;
			m_executeButton.Click += new EventHandler(OnExecute);
			Controls.Add(m_testsListBox);
			Controls.Add(m_executeButton);
		}

		public void AddTest(ComponentTest test)
		{
			m_testsListBox.Items.Add(test);
		}

		private void OnExecute(object sender, EventArgs e)
		{
			// Earlier results are cleared, so the box shows only this run.
			m_resultsTextBox.Clear();
			foreach (ComponentTest test in m_testsListBox.CheckedItems)
			{
				test.Execute();
				m_resultsTextBox.AppendText(test.Result + "\r\n");
			}
		}
	}
}

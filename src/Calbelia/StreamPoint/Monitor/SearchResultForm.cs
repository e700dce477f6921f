using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Lists the nodes a search found, with their path in the tree, for one to be picked.
	/// </summary>
	public class SearchResultForm : Form
	{
		private ListBox m_listBox = new ListBox();

		public SearchResultForm(ArrayList matchingNodes)
		{
			Text = "Search results";
			ClientSize = new Size(480, 320);
			m_listBox.Dock = DockStyle.Fill;
			foreach (TreeNode node in matchingNodes)
				m_listBox.Items.Add(node.FullPath);
			m_listBox.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Button okButton = new Button();
			okButton.Text = "Go to";
			okButton.DialogResult = DialogResult.OK;
			okButton.Dock = DockStyle.Bottom;
			Controls.AddRange(new Control[] { m_listBox, okButton });
			AcceptButton = okButton;
		}

		/// <summary>
		/// The index of the picked node in the list given, or -1 when none was picked.
		/// </summary>
		public int SelectedNodeIndex
		{
			get { return DialogResult == DialogResult.OK ? m_listBox.SelectedIndex : -1; }
		}
	}
}

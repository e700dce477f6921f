/*
 * A user control that lists test results in a sortable list and keeps a parallel fixed-width text
 * copy for the clipboard and file export. Each ShowResult call adds a numbered section header plus
 * one row per Result child, with rows numbered section.item. m_textContent only grows, so
 * CopyToClipboard and WriteToFile emit every section shown so far.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Xml;
using Calbelia.UI.Extensions;

namespace Calbelia.StreamPoint.ComponentTesting.Source
{
	/// <summary>
    /// Summary description for Results.
	/// </summary>
	public class Results : System.Windows.Forms.UserControl
	{
		private Calbelia.UI.Extensions.SortableListView lstTestResults;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colResult;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colDetails;
        /// <summary>
        /// Holds the number of the latest section, starting at 1. m_itemCounter restarts at 0 for
        /// each section.
        /// </summary>
        private int m_sectionCounter = 0;
        private int m_itemCounter = 0;
        private string m_textContent;
        private System.Windows.Forms.ColumnHeader colValue;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        public Results()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_textContent = "";
        }

        public void ShowResult(XmlVarNode  xmlResult)
        {
            // Each call opens a new section. For the second call on a node named X, the text gets
            // "2======> X <======", the number being padded with '=' to 7 characters.
            m_sectionCounter++;
            m_itemCounter = 0;

            // The section header row
            m_textContent += m_sectionCounter.ToString().PadRight(7, '=') + "> " + xmlResult.GetVariable("@name") + " <======\r\n";
            // The header row fills only the index and name columns and leaves Result and Value
            // empty.
            lstTestResults.Items.Add(new ListViewItem(new string [] {m_sectionCounter.ToString(),xmlResult.GetVariable("@name") ,"","" } ));
    
            // Show each test result item
            string units;
            string srcLine;
            string index;
            foreach(XmlVarNode node in xmlResult.SelectNodes("Result"))
            {
                m_itemCounter ++;
                units = node.GetVariable ("@units");
                // Non-empty units are bracketed after the value, so "ms" turns 42 into "42 [ms]".
                // Empty units add nothing.
                units = units == "" ? "" : " [" + units + "]";
                index = m_sectionCounter.ToString() + "." + m_itemCounter.ToString();
                // Subitems follow the column order #, Test, Result, Value, Details. The name is
                // indented under its section header row.
                lstTestResults.Items.Add(new ListViewItem(new string [] {  index, 
                                                                           "   " + node.GetVariable("@name") ,
                                                                           node.GetVariable("@result") ,
                                                                           node.InnerText + units,
                                                                           node.GetVariable("@description")
                } ));
                // Builds fixed-width text columns: the index is padded to 5, the name to 60, the
                // result to 10, and the whole line to 110 before the description. PadRight never
                // truncates, so a longer value pushes the later columns right.
                srcLine = index.PadRight(5, ' ') + " ";   
                srcLine += node.GetVariable("@name").PadRight(60, ' ') + " ";   
                srcLine += node.GetVariable("@result").PadRight(10, ' ');   
                srcLine += node.InnerText + units;
                srcLine = srcLine.PadRight(110, ' ') + " ";   
                srcLine += node.GetVariable("@description");
                m_textContent += srcLine + "\r\n";
            }
        }
        public void CopyToClipboard()
        {
            System.Windows.Forms.Clipboard.SetDataObject(m_textContent);
        }

        public void WriteToFile(string fileName)
        {
            FileUtils.CreateFile(fileName, m_textContent);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstTestResults = new Calbelia.UI.Extensions.SortableListView();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colResult = new System.Windows.Forms.ColumnHeader();
            this.colDetails = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstTestResults
            // 
            this.lstTestResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                             this.colIndex,
                                                                                             this.colName,
                                                                                             this.colResult,
                                                                                             this.colValue,
                                                                                             this.colDetails});
            this.lstTestResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTestResults.Location = new System.Drawing.Point(0, 0);
            this.lstTestResults.Name = "lstTestResults";
            this.lstTestResults.Size = new System.Drawing.Size(480, 150);
            this.lstTestResults.TabIndex = 0;
            this.lstTestResults.View = System.Windows.Forms.View.Details;
            // 
            // colIndex
            // 
            this.colIndex.Text = "#";
            this.colIndex.Width = 39;
            // 
            // colName
            // 
            this.colName.Text = "Test";
            this.colName.Width = 263;
            // 
            // colResult
            // 
            this.colResult.Text = "Result";
            this.colResult.Width = 43;
            // 
            // colDetails
            // 
            this.colDetails.Text = "Details";
            this.colDetails.Width = 421;
            // 
            // colValue
            // 
            this.colValue.Text = "Value";
            this.colValue.Width = 83;
            // 
            // Results
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 13F);
            this.Controls.Add(this.lstTestResults);
            this.Name = "Results";
            this.Size = new System.Drawing.Size(480, 150);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

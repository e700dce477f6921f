/*
 * Results window with a Results list filling the form above a button panel. ShowResult feeds the
 * list one section per call, and nothing is cleared between calls. The buttons close the window,
 * copy the accumulated text to the clipboard, or write that text to a file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Calbelia.StreamPoint.ComponentTesting.Source;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.ComponentTesting
{
	/// <summary>
	/// Summary description for FormResults.
	/// </summary>
	public class FormResults : System.Windows.Forms.Form
	{
        private Results             m_results1;
        private System.Windows.Forms.Panel	m_panel1;
        private System.Windows.Forms.Button	m_okButton;
        private System.Windows.Forms.Button m_copyToClipboardButton;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.OpenFileDialog openFileDialog;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        public FormResults()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Hands the node to the Results control, which numbers it as the next section after those
        /// already shown.
        /// </summary>
        public void ShowResult(XmlVarNode xmlResult)
        {
            m_results1.ShowResult (xmlResult);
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
            this.m_results1 = new Calbelia.StreamPoint.ComponentTesting.Source.Results();
            this.m_panel1 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.m_copyToClipboardButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_results1
            // 
            this.m_results1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_results1.Location = new System.Drawing.Point(0, 0);
            this.m_results1.Name = "m_results1";
            this.m_results1.Size = new System.Drawing.Size(800, 350);
            this.m_results1.TabIndex = 0;
            // 
            // m_panel1
            // 
            this.m_panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.btnSave,
                                                                                   this.m_copyToClipboardButton,
                                                                                   this.m_okButton});
            this.m_panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panel1.Location = new System.Drawing.Point(0, 350);
            this.m_panel1.Name = "m_panel1";
            this.m_panel1.Size = new System.Drawing.Size(800, 48);
            this.m_panel1.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(480, 16);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "&Save to file";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // m_copyToClipboardButton
            // 
            this.m_copyToClipboardButton.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
            this.m_copyToClipboardButton.Location = new System.Drawing.Point(592, 16);
            this.m_copyToClipboardButton.Name = "m_copyToClipboardButton";
            this.m_copyToClipboardButton.Size = new System.Drawing.Size(104, 23);
            this.m_copyToClipboardButton.TabIndex = 1;
            this.m_copyToClipboardButton.Text = "&Copy to Clipboard";
            this.m_copyToClipboardButton.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
            this.m_okButton.Location = new System.Drawing.Point(712, 16);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.TabIndex = 0;
            this.m_okButton.Text = "&OK";
            this.m_okButton.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.CheckFileExists = false;
            this.openFileDialog.DefaultExt = "txt";
            // 
            // FormResults
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(800, 398);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_results1,
                                                                          this.m_panel1});
            this.Name = "FormResults";
            this.Text = "Calbelia StreamPoint Validation Test Results";
            this.m_panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnCopyToClipboard_Click(object sender, System.EventArgs e)
        {
            m_results1.CopyToClipboard();
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Proposes a name in the user's Personal folder built from the product version. The
            // OpenFileDialog has CheckFileExists turned off, so a new file name can be typed.
            openFileDialog.FileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + "StreamPoint Validtion Tests " + Application.ProductVersion.ToString() + ".txt"; 
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The open dialog does not ask before overwriting, so an existing file is
                // confirmed here. Answering No writes nothing.
                if(File.Exists (openFileDialog.FileName))
                {
                    if(MessageBox.Show("File " + openFileDialog.FileName + " already exists.\r\n\r\nDo you wish to overwrite it ?", "StreamPoint Validation Tests", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        m_results1.WriteToFile (openFileDialog.FileName);
                    }
                    
                }
                else
                {
                    m_results1.WriteToFile (openFileDialog.FileName);
                }
            }
        }
	}
}

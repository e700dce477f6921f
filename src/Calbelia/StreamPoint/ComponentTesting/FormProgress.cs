/*
 * A fixed dialog with no control box that shows a message and a progress bar while tests run.
 * TestManager.Execute sets Maximum, raises Value after each test and closes the dialog at the end.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.ComponentTesting
{
    /// <summary>
    /// Summary description for FormProgress.
    /// </summary>
    public class FormProgress : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label		m_label1;
        private System.Windows.Forms.Button		m_abortButton;
        private System.Windows.Forms.ProgressBar m_progressBar;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        public FormProgress()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Write-only and passed straight to the ProgressBar. It must be set before Value climbs
        /// past the bar's default maximum of 100.
        /// </summary>
        public int Maximum { set { m_progressBar.Maximum = value;}}

        /// <summary>
        /// ProgressBar throws ArgumentOutOfRangeException when Value is set outside
        /// Minimum..Maximum.
        /// </summary>
        public int Value { get { return m_progressBar.Value;} set { m_progressBar.Value = value; }}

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
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_abortButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.m_progressBar.Location = new System.Drawing.Point(24, 56);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(408, 32);
            this.m_progressBar.TabIndex = 0;
            // 
            // m_label1
            // 
            this.m_label1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.m_label1.Location = new System.Drawing.Point(24, 16);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(408, 32);
            this.m_label1.TabIndex = 1;
            this.m_label1.Text = "StreamPoint is executing performance tests on your machine.";
            // 
            // m_abortButton
            // 
            this.m_abortButton.Location = new System.Drawing.Point(192, 112);
            this.m_abortButton.Name = "m_abortButton";
            this.m_abortButton.TabIndex = 2;
            this.m_abortButton.Text = "&Abort";
            // 
            // FormProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(464, 147);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_abortButton,
                                                                          this.m_label1,
                                                                          this.m_progressBar});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormProgress";
            this.ShowInTaskbar = false;
            this.Text = "StreamPoint Component Testing";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * A command panel with Next, Cancel and Help buttons whose settings come from resources keyed by
 * this type. Each button's Click is wired to the matching virtual raise method, so clicks surface
 * as the base class's OnNext, OnCancel and OnHelp events. The CanGoNext, CanCancel and CanHelp
 * setters copy each flag onto its button's Enabled state, and the Next button is also stored as
 * the base AcceptButton.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

#endregion

namespace Calbelia.StreamPoint.Core.UI
{
    public class NextCancelHelpCommandPanel : CommandPanelBase
    {
        // Fields ===================================================================
        private System.Windows.Forms.Button m_nextButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_helpButton;

        private System.ComponentModel.IContainer components = null;

        // Code =====================================================================

        // Constructors =============================================================
        public NextCancelHelpCommandPanel()
        {
            InitializeComponent();
        }

        // Protected Methods ========================================================
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the buttons are configured and added. ResumeLayout(false) then
        /// ends the suspension without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(NextCancelHelpCommandPanel));
            m_nextButton = new System.Windows.Forms.Button();
            m_cancelButton = new System.Windows.Forms.Button();
            m_helpButton = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // m_nextButton
            // 
            m_nextButton.AccessibleDescription = resources.GetString("m_nextButton.AccessibleDescription");
            m_nextButton.AccessibleName = resources.GetString("m_nextButton.AccessibleName");
            m_nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_nextButton.Anchor")));
            m_nextButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_nextButton.BackgroundImage")));
            m_nextButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_nextButton.Dock")));
            m_nextButton.Enabled = ((bool)(resources.GetObject("m_nextButton.Enabled")));
            m_nextButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_nextButton.FlatStyle")));
            m_nextButton.Font = ((System.Drawing.Font)(resources.GetObject("m_nextButton.Font")));
            m_nextButton.Image = ((System.Drawing.Image)(resources.GetObject("m_nextButton.Image")));
            m_nextButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nextButton.ImageAlign")));
            m_nextButton.ImageIndex = ((int)(resources.GetObject("m_nextButton.ImageIndex")));
            m_nextButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_nextButton.ImeMode")));
            m_nextButton.Location = ((System.Drawing.Point)(resources.GetObject("m_nextButton.Location")));
            m_nextButton.Name = "m_nextButton";
            m_nextButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_nextButton.RightToLeft")));
            m_nextButton.Size = ((System.Drawing.Size)(resources.GetObject("m_nextButton.Size")));
            m_nextButton.TabIndex = ((int)(resources.GetObject("m_nextButton.TabIndex")));
            m_nextButton.Text = resources.GetString("m_nextButton.Text");
            m_nextButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nextButton.TextAlign")));
            m_nextButton.Visible = ((bool)(resources.GetObject("m_nextButton.Visible")));
            m_nextButton.Click += new System.EventHandler(RaiseOnNext);
            // 
            // m_cancelButton
            // 
            m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
            m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
            m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
            m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
            m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
            m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
            m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
            m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
            m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
            m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
            m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
            m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
            m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
            m_cancelButton.Name = "m_cancelButton";
            m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
            m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
            m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
            m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
            m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
            m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
            m_cancelButton.Click += new System.EventHandler(RaiseOnCancel);
            // 
            // m_helpButton
            // 
            m_helpButton.AccessibleDescription = resources.GetString("m_helpButton.AccessibleDescription");
            m_helpButton.AccessibleName = resources.GetString("m_helpButton.AccessibleName");
            m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_helpButton.Anchor")));
            m_helpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_helpButton.BackgroundImage")));
            m_helpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_helpButton.Dock")));
            m_helpButton.Enabled = ((bool)(resources.GetObject("m_helpButton.Enabled")));
            m_helpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_helpButton.FlatStyle")));
            m_helpButton.Font = ((System.Drawing.Font)(resources.GetObject("m_helpButton.Font")));
            m_helpButton.Image = ((System.Drawing.Image)(resources.GetObject("m_helpButton.Image")));
            m_helpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.ImageAlign")));
            m_helpButton.ImageIndex = ((int)(resources.GetObject("m_helpButton.ImageIndex")));
            m_helpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_helpButton.ImeMode")));
            m_helpButton.Location = ((System.Drawing.Point)(resources.GetObject("m_helpButton.Location")));
            m_helpButton.Name = "m_helpButton";
            m_helpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_helpButton.RightToLeft")));
            m_helpButton.Size = ((System.Drawing.Size)(resources.GetObject("m_helpButton.Size")));
            m_helpButton.TabIndex = ((int)(resources.GetObject("m_helpButton.TabIndex")));
            m_helpButton.Text = resources.GetString("m_helpButton.Text");
            m_helpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.TextAlign")));
            m_helpButton.Visible = ((bool)(resources.GetObject("m_helpButton.Visible")));
            m_helpButton.Click += new System.EventHandler(RaiseOnHelp);
            // 
            // NextCancelHelpCommandPanel
            // 
            AcceptButton = m_nextButton;
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            Controls.Add(m_helpButton);
            Controls.Add(m_nextButton);
            Controls.Add(m_cancelButton);
            Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            Name = "NextCancelHelpCommandPanel";
            RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ResumeLayout(false);
        }

        // Public Properties ========================================================
        public override bool CanGoNext
        {
            get { return base.CanGoNext; }
            set
            {
                base.CanGoNext = value;
                // This uses value directly where the other setters read the base property back.
                // Both give the same result because the base setter only stores the flag.
                m_nextButton.Enabled = value;
            }
        }

        public override bool CanCancel
        {
            get { return base.CanCancel; }
            set
            {
                base.CanCancel = value;
                m_cancelButton.Enabled = base.CanCancel;
            }
        }

        public override bool CanHelp
        {
            get { return base.CanHelp; }
            set
            {
                base.CanHelp = value;
                m_helpButton.Enabled = base.CanHelp;
            }
        }

        protected override void RaiseOnCancel(object sender, System.EventArgs args)
        {
            base.RaiseOnCancel(sender, args);
        }

        protected override void RaiseOnNext(object sender, System.EventArgs args)
        {
            base.RaiseOnNext(sender, args);
        }

        protected override void RaiseOnHelp(object sender, System.EventArgs args)
        {
            base.RaiseOnHelp(sender, args);
        }
    }
}

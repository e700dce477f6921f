/*
 * A command panel with OK and Cancel buttons whose settings come from resources keyed by this
 * type. The OK button's Click raises the base OnOk event, and the Cancel button's raises OnCancel.
 * There is no separate OK flag: the CanGoNext setter drives the OK button's Enabled state and
 * CanCancel drives the Cancel button's. Unlike the Next/Cancel/Help panel, this one leaves
 * AcceptButton unset.
 */
#region

using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Calbelia.StreamPoint.Core.UI
{
    public class OkCancelCommandPanel : CommandPanelBase
    {
        // Fields ===================================================================
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_okButton;
        
        private System.ComponentModel.IContainer components = null;

        // Code ===================================================================

        // Constructors ===========================================================
        public OkCancelCommandPanel()
        {
            InitializeComponent();
        }

        // Protected Methods ======================================================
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

        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(OkCancelCommandPanel));
            m_cancelButton = new System.Windows.Forms.Button();
            m_okButton = new System.Windows.Forms.Button();
            SuspendLayout();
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
            // m_okButton
            // 
            m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
            m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
            m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
            m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
            m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
            m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
            m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
            m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
            m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
            m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
            m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
            m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
            m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
            m_okButton.Name = "m_okButton";
            m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
            m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
            m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
            m_okButton.Text = resources.GetString("m_okButton.Text");
            m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
            m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
            m_okButton.Click += new System.EventHandler(RaiseOnOk);
            // 
            // OkCancelCommandPanel
            // 
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            Controls.Add(m_okButton);
            Controls.Add(m_cancelButton);
            Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            Name = "OkCancelCommandPanel";
            RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ResumeLayout(false);

        }

        // Public Properties ======================================================
        public override bool CanGoNext
        {
            get { return base.CanGoNext; }
            set
            {
                base.CanGoNext = value;
                // A caller enables OK by setting CanGoNext. CanGoPrevious and CanHelp keep the
                // base behavior and affect no button here.
                m_okButton.Enabled = base.CanGoNext;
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

        // Protected Methods ======================================================
        protected override void RaiseOnCancel(object sender, EventArgs args)
        {
            base.RaiseOnCancel(sender, args);
        }

        /// <summary>
        /// Click is bound through this virtual method, so a subclass override of RaiseOnOk also
        /// runs when the OK button is clicked.
        /// </summary>
        protected override void RaiseOnOk(object sender, EventArgs args)
        {
            base.RaiseOnOk(sender, args);
        }
    }
}

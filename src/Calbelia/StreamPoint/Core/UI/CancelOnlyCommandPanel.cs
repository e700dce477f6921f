/*
 * A command panel with one cancel button. The button's settings come from resources keyed by this
 * type, and its Click runs RaiseOnCancel, which fires the base class's OnCancel event. The
 * CanCancel property keeps the button's Enabled state in step with the stored flag.
 */
#region

using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Calbelia.StreamPoint.Core.UI
{
    public class CancelOnlyCommandPanel : CommandPanelBase
    {
        // Fields ===================================================================
        protected Button m_cancelButton;

        private System.ComponentModel.IContainer components = null;

        // Code ===================================================================

        // Constructors ===========================================================
        public CancelOnlyCommandPanel()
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
            ResourceManager resources = new System.Resources.ResourceManager(typeof(CancelOnlyCommandPanel));
            m_cancelButton = new System.Windows.Forms.Button();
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
            // CancelOnlyCommandPanel
            // 
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            Controls.Add(m_cancelButton);
            Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            Name = "CancelOnlyCommandPanel";
            RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ResumeLayout(false);
        }

        // Public Properties =====================================================
        public override bool CanCancel
        {
            get { return base.CanCancel; }
            set
            {
                base.CanCancel = value;
                // This reads the stored flag back rather than using value. Until this setter is
                // first called, the button keeps the Enabled state loaded from resources, which
                // can differ from CanCancel.
                m_cancelButton.Enabled = base.CanCancel;
            }
        }

        protected override void RaiseOnCancel(object sender, EventArgs args)
        {
            base.RaiseOnCancel(sender, args);
        }
    }
}

/*
 * Provides a command panel with OK, Cancel and Help buttons, whose layout, text and visibility are
 * loaded from the class's resources when it is built. Each button's Click goes to the matching
 * Raise method, which passes it on to CommandPanelBase. The CanGoNext, CanCancel and CanHelp
 * setters store the flag in the base and then enable or disable the matching button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
	/// <summary>
	/// Summary description for OkCancelHelpCommandPanel.
	/// </summary>
	public class OkCancelHelpCommandPanel : CommandPanelBase
	{
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary>
		/// Its enabled state follows CanGoNext, since this panel has no separate OK flag.
		/// </summary>
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_helpButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public OkCancelHelpCommandPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OkCancelHelpCommandPanel));
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			this.m_cancelButton.Click += new System.EventHandler(RaiseOnCancel);
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
			this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(RaiseOnOk);
			// 
			// m_helpButton
			// 
			this.m_helpButton.AccessibleDescription = resources.GetString("m_helpButton.AccessibleDescription");
			this.m_helpButton.AccessibleName = resources.GetString("m_helpButton.AccessibleName");
			this.m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_helpButton.Anchor")));
			this.m_helpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_helpButton.BackgroundImage")));
			this.m_helpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_helpButton.Dock")));
			this.m_helpButton.Enabled = ((bool)(resources.GetObject("m_helpButton.Enabled")));
			this.m_helpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_helpButton.FlatStyle")));
			this.m_helpButton.Font = ((System.Drawing.Font)(resources.GetObject("m_helpButton.Font")));
			this.m_helpButton.Image = ((System.Drawing.Image)(resources.GetObject("m_helpButton.Image")));
			this.m_helpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.ImageAlign")));
			this.m_helpButton.ImageIndex = ((int)(resources.GetObject("m_helpButton.ImageIndex")));
			this.m_helpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_helpButton.ImeMode")));
			this.m_helpButton.Location = ((System.Drawing.Point)(resources.GetObject("m_helpButton.Location")));
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_helpButton.RightToLeft")));
			this.m_helpButton.Size = ((System.Drawing.Size)(resources.GetObject("m_helpButton.Size")));
			this.m_helpButton.TabIndex = ((int)(resources.GetObject("m_helpButton.TabIndex")));
			this.m_helpButton.Text = resources.GetString("m_helpButton.Text");
			this.m_helpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.TextAlign")));
			this.m_helpButton.Visible = ((bool)(resources.GetObject("m_helpButton.Visible")));
			this.m_helpButton.Click += new System.EventHandler(RaiseOnHelp);
			// 
			// OkCancelHelpCommandPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "OkCancelHelpCommandPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Overridden Methods
		public override bool CanGoNext
		{
			set
			{
				base.CanGoNext = value;
				// Reads the flag back from the base rather than using value, so the button shows
				// whatever the base actually keeps.
				m_okButton.Enabled = base.CanGoNext;
			}
			get
			{
				return base.CanGoNext;
			}
		}

		public override bool CanCancel
		{
			set
			{
				base.CanCancel = value;
				// Same pattern as CanGoNext: the button follows the value the base reports after
				// storing it.
				m_cancelButton.Enabled = base.CanCancel;
			}
			get
			{
				return base.CanCancel;
			}
		}

		public override bool CanHelp
		{
			set
			{
				base.CanHelp = value;
				m_helpButton.Enabled = base.CanHelp;
			}
			get
			{
				return base.CanHelp;
			}
		}

		/// <summary>
		/// Only passes the cancel button's Click on to the base, which raises the cancel event.
		/// </summary>
		protected override void RaiseOnCancel(object sender, EventArgs args)
		{
			base.RaiseOnCancel(sender, args);
		}

		protected override void RaiseOnOk(object sender, EventArgs args)
		{
			base.RaiseOnOk(sender, args);
		}

		protected override void RaiseOnHelp(object sender, EventArgs args)
		{
			base.RaiseOnHelp(sender, args);
		}

		#endregion
	}
}

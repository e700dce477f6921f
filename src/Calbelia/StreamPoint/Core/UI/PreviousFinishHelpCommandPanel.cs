/*
 * Provides a command panel with Previous, Finish and Help buttons, loaded from the class's
 * resources. Finish reuses the next-step path: its Click raises Next and CanGoNext controls
 * whether it is enabled. The setters store each flag in CommandPanelBase before updating the
 * matching button. InitializeComponent also sets AcceptButton to the finish button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
	/// <summary>
	/// Summary description for PreviousFinishHelpCommandPanel.
	/// </summary>
	public class PreviousFinishHelpCommandPanel : CommandPanelBase
	{
		private System.Windows.Forms.Button m_previousButton;
		/// <summary>
		/// Clicking this raises the Next event through RaiseOnNext, since there is no separate
		/// finish event.
		/// </summary>
		private System.Windows.Forms.Button m_finishButton;
		private System.Windows.Forms.Button m_helpButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PreviousFinishHelpCommandPanel()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PreviousFinishHelpCommandPanel));
			this.m_previousButton = new System.Windows.Forms.Button();
			this.m_finishButton = new System.Windows.Forms.Button();
			this.m_helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_previousButton
			// 
			this.m_previousButton.AccessibleDescription = resources.GetString("m_previousButton.AccessibleDescription");
			this.m_previousButton.AccessibleName = resources.GetString("m_previousButton.AccessibleName");
			this.m_previousButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_previousButton.Anchor")));
			this.m_previousButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_previousButton.BackgroundImage")));
			this.m_previousButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_previousButton.Dock")));
			this.m_previousButton.Enabled = ((bool)(resources.GetObject("m_previousButton.Enabled")));
			this.m_previousButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_previousButton.FlatStyle")));
			this.m_previousButton.Font = ((System.Drawing.Font)(resources.GetObject("m_previousButton.Font")));
			this.m_previousButton.Image = ((System.Drawing.Image)(resources.GetObject("m_previousButton.Image")));
			this.m_previousButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_previousButton.ImageAlign")));
			this.m_previousButton.ImageIndex = ((int)(resources.GetObject("m_previousButton.ImageIndex")));
			this.m_previousButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_previousButton.ImeMode")));
			this.m_previousButton.Location = ((System.Drawing.Point)(resources.GetObject("m_previousButton.Location")));
			this.m_previousButton.Name = "m_previousButton";
			this.m_previousButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_previousButton.RightToLeft")));
			this.m_previousButton.Size = ((System.Drawing.Size)(resources.GetObject("m_previousButton.Size")));
			this.m_previousButton.TabIndex = ((int)(resources.GetObject("m_previousButton.TabIndex")));
			this.m_previousButton.Text = resources.GetString("m_previousButton.Text");
			this.m_previousButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_previousButton.TextAlign")));
			this.m_previousButton.Visible = ((bool)(resources.GetObject("m_previousButton.Visible")));
			this.m_previousButton.Click += new System.EventHandler(RaiseOnPrevious);
			// 
			// m_finishButton
			// 
			this.m_finishButton.AccessibleDescription = resources.GetString("m_finishButton.AccessibleDescription");
			this.m_finishButton.AccessibleName = resources.GetString("m_finishButton.AccessibleName");
			this.m_finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_finishButton.Anchor")));
			this.m_finishButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_finishButton.BackgroundImage")));
			this.m_finishButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_finishButton.Dock")));
			this.m_finishButton.Enabled = ((bool)(resources.GetObject("m_finishButton.Enabled")));
			this.m_finishButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_finishButton.FlatStyle")));
			this.m_finishButton.Font = ((System.Drawing.Font)(resources.GetObject("m_finishButton.Font")));
			this.m_finishButton.Image = ((System.Drawing.Image)(resources.GetObject("m_finishButton.Image")));
			this.m_finishButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_finishButton.ImageAlign")));
			this.m_finishButton.ImageIndex = ((int)(resources.GetObject("m_finishButton.ImageIndex")));
			this.m_finishButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_finishButton.ImeMode")));
			this.m_finishButton.Location = ((System.Drawing.Point)(resources.GetObject("m_finishButton.Location")));
			this.m_finishButton.Name = "m_finishButton";
			this.m_finishButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_finishButton.RightToLeft")));
			this.m_finishButton.Size = ((System.Drawing.Size)(resources.GetObject("m_finishButton.Size")));
			this.m_finishButton.TabIndex = ((int)(resources.GetObject("m_finishButton.TabIndex")));
			this.m_finishButton.Text = resources.GetString("m_finishButton.Text");
			this.m_finishButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_finishButton.TextAlign")));
			this.m_finishButton.Visible = ((bool)(resources.GetObject("m_finishButton.Visible")));
			this.m_finishButton.Click += new System.EventHandler(RaiseOnNext);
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
			// PreviousFinishHelpCommandPanel
			// 
			this.AcceptButton = this.m_finishButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_previousButton);
			this.Controls.Add(this.m_finishButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PreviousFinishHelpCommandPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Overridden Methods
		public override bool CanGoPrevious
		{
			set
			{
				base.CanGoPrevious = value;
				// The button follows the value read back from the base after it is stored.
				m_previousButton.Enabled = base.CanGoPrevious;
			}
			get
			{
				return base.CanGoPrevious;
			}
		}

		public override bool CanGoNext
		{
			set
			{
				base.CanGoNext = value;
				// CanGoNext controls the finish button here, as it does the OK button on the other
				// panels.
				m_finishButton.Enabled = base.CanGoNext;
			}
			get
			{
				return base.CanGoNext;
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

		protected override void RaiseOnHelp(object sender, EventArgs args)
		{
			base.RaiseOnHelp(sender, args);
		}

		protected override void RaiseOnPrevious(object sender, EventArgs args)
		{
			base.RaiseOnPrevious(sender, args);
		}

		/// <summary>
		/// Passes the finish button's Click on to the base as a Next event.
		/// </summary>
		protected override void RaiseOnNext(object sender, EventArgs args)
		{
			base.RaiseOnNext(sender, args);
		}
		#endregion
	}
}

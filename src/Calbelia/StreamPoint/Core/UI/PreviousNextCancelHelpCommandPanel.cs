/*
 * Shows Previous, Next, Cancel and Help buttons whose look, layout and text come from the class's
 * resources. Each button's Click goes through a RaiseOn override to CommandPanelBase. Each of
 * CanGoPrevious, CanGoNext, CanCancel and CanHelp stores its flag in the base and mirrors it into
 * its button's Enabled state. The help button is built and set up first but added to Controls
 * last, after Previous, Next and Cancel. Next is the AcceptButton.
 */
namespace Calbelia.StreamPoint.Core.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for PreviousNextCancelHelpCommandPanel.
	/// </summary>
	public class PreviousNextCancelHelpCommandPanel : Calbelia.StreamPoint.Core.UI.CommandPanelBase
	{
		private System.Windows.Forms.Button m_previousButton;
		private System.Windows.Forms.Button m_nextButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Button m_helpButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PreviousNextCancelHelpCommandPanel()
		{
			// This call is required by the Windows.Forms Designer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof(PreviousNextCancelHelpCommandPanel) );
			this.m_helpButton = new System.Windows.Forms.Button();
			this.m_previousButton = new System.Windows.Forms.Button();
			this.m_nextButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_helpButton
			// 
			#region Apply resources
			this.m_helpButton.AccessibleDescription = ((System.String)(resources.GetObject( "m_helpButton.AccessibleDescription" )));
			this.m_helpButton.AccessibleName = ((System.String)(resources.GetObject( "m_helpButton.AccessibleName" )));
			this.m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "m_helpButton.Anchor" )));
			this.m_helpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "m_helpButton.BackgroundImage" )));
			this.m_helpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "m_helpButton.Dock" )));
			this.m_helpButton.Enabled = ((System.Boolean)(resources.GetObject( "m_helpButton.Enabled" )));
			this.m_helpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "m_helpButton.FlatStyle" )));
			this.m_helpButton.Font = ((System.Drawing.Font)(resources.GetObject( "m_helpButton.Font" )));
			this.m_helpButton.Image = ((System.Drawing.Image)(resources.GetObject( "m_helpButton.Image" )));
			this.m_helpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_helpButton.ImageAlign" )));
			this.m_helpButton.ImageIndex = ((System.Int32)(resources.GetObject( "m_helpButton.ImageIndex" )));
			this.m_helpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "m_helpButton.ImeMode" )));
			this.m_helpButton.Location = ((System.Drawing.Point)(resources.GetObject( "m_helpButton.Location" )));
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "m_helpButton.RightToLeft" )));
			this.m_helpButton.Size = ((System.Drawing.Size)(resources.GetObject( "m_helpButton.Size" )));
			this.m_helpButton.TabIndex = ((System.Int32)(resources.GetObject( "m_helpButton.TabIndex" )));
			this.m_helpButton.Text = resources.GetString( "m_helpButton.Text" );
			this.m_helpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_helpButton.TextAlign" )));
			this.m_helpButton.Visible = ((System.Boolean)(resources.GetObject( "m_helpButton.Visible" )));
			#endregion
			this.m_helpButton.Click += new System.EventHandler( this.RaiseOnHelp );
			// 
			// m_previousButton
			// 
			#region Apply resources
			this.m_previousButton.AccessibleDescription = ((System.String)(resources.GetObject( "m_previousButton.AccessibleDescription" )));
			this.m_previousButton.AccessibleName = ((System.String)(resources.GetObject( "m_previousButton.AccessibleName" )));
			this.m_previousButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "m_previousButton.Anchor" )));
			this.m_previousButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "m_previousButton.BackgroundImage" )));
			this.m_previousButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "m_previousButton.Dock" )));
			this.m_previousButton.Enabled = ((System.Boolean)(resources.GetObject( "m_previousButton.Enabled" )));
			this.m_previousButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "m_previousButton.FlatStyle" )));
			this.m_previousButton.Font = ((System.Drawing.Font)(resources.GetObject( "m_previousButton.Font" )));
			this.m_previousButton.Image = ((System.Drawing.Image)(resources.GetObject( "m_previousButton.Image" )));
			this.m_previousButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_previousButton.ImageAlign" )));
			this.m_previousButton.ImageIndex = ((System.Int32)(resources.GetObject( "m_previousButton.ImageIndex" )));
			this.m_previousButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "m_previousButton.ImeMode" )));
			this.m_previousButton.Location = ((System.Drawing.Point)(resources.GetObject( "m_previousButton.Location" )));
			this.m_previousButton.Name = "m_previousButton";
			this.m_previousButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "m_previousButton.RightToLeft" )));
			this.m_previousButton.Size = ((System.Drawing.Size)(resources.GetObject( "m_previousButton.Size" )));
			this.m_previousButton.TabIndex = ((System.Int32)(resources.GetObject( "m_previousButton.TabIndex" )));
			this.m_previousButton.Text = resources.GetString( "m_previousButton.Text" );
			this.m_previousButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_previousButton.TextAlign" )));
			this.m_previousButton.Visible = ((System.Boolean)(resources.GetObject( "m_previousButton.Visible" )));
			#endregion
			this.m_previousButton.Click += new System.EventHandler( this.RaiseOnPrevious );
			// 
			// m_nextButton
			// 
			#region Apply resources
			this.m_nextButton.AccessibleDescription = ((System.String)(resources.GetObject( "m_nextButton.AccessibleDescription" )));
			this.m_nextButton.AccessibleName = ((System.String)(resources.GetObject( "m_nextButton.AccessibleName" )));
			this.m_nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "m_nextButton.Anchor" )));
			this.m_nextButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "m_nextButton.BackgroundImage" )));
			this.m_nextButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "m_nextButton.Dock" )));
			this.m_nextButton.Enabled = ((System.Boolean)(resources.GetObject( "m_nextButton.Enabled" )));
			this.m_nextButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "m_nextButton.FlatStyle" )));
			this.m_nextButton.Font = ((System.Drawing.Font)(resources.GetObject( "m_nextButton.Font" )));
			this.m_nextButton.Image = ((System.Drawing.Image)(resources.GetObject( "m_nextButton.Image" )));
			this.m_nextButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_nextButton.ImageAlign" )));
			this.m_nextButton.ImageIndex = ((System.Int32)(resources.GetObject( "m_nextButton.ImageIndex" )));
			this.m_nextButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "m_nextButton.ImeMode" )));
			this.m_nextButton.Location = ((System.Drawing.Point)(resources.GetObject( "m_nextButton.Location" )));
			this.m_nextButton.Name = "m_nextButton";
			this.m_nextButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "m_nextButton.RightToLeft" )));
			this.m_nextButton.Size = ((System.Drawing.Size)(resources.GetObject( "m_nextButton.Size" )));
			this.m_nextButton.TabIndex = ((System.Int32)(resources.GetObject( "m_nextButton.TabIndex" )));
			this.m_nextButton.Text = resources.GetString( "m_nextButton.Text" );
			this.m_nextButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_nextButton.TextAlign" )));
			this.m_nextButton.Visible = ((System.Boolean)(resources.GetObject( "m_nextButton.Visible" )));
			#endregion
			this.m_nextButton.Click += new System.EventHandler( this.RaiseOnNext );
			// 
			// m_cancelButton
			// 
			#region Apply resources
			this.m_cancelButton.AccessibleDescription = ((System.String)(resources.GetObject( "m_cancelButton.AccessibleDescription" )));
			this.m_cancelButton.AccessibleName = ((System.String)(resources.GetObject( "m_cancelButton.AccessibleName" )));
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "m_cancelButton.Anchor" )));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "m_cancelButton.BackgroundImage" )));
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "m_cancelButton.Dock" )));
			this.m_cancelButton.Enabled = ((System.Boolean)(resources.GetObject( "m_cancelButton.Enabled" )));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject( "m_cancelButton.FlatStyle" )));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject( "m_cancelButton.Font" )));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject( "m_cancelButton.Image" )));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_cancelButton.ImageAlign" )));
			this.m_cancelButton.ImageIndex = ((System.Int32)(resources.GetObject( "m_cancelButton.ImageIndex" )));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "m_cancelButton.ImeMode" )));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject( "m_cancelButton.Location" )));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "m_cancelButton.RightToLeft" )));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject( "m_cancelButton.Size" )));
			this.m_cancelButton.TabIndex = ((System.Int32)(resources.GetObject( "m_cancelButton.TabIndex" )));
			this.m_cancelButton.Text = resources.GetString( "m_cancelButton.Text" );
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "m_cancelButton.TextAlign" )));
			this.m_cancelButton.Visible = ((System.Boolean)(resources.GetObject( "m_cancelButton.Visible" )));
			#endregion
			this.m_cancelButton.Click += new System.EventHandler( this.RaiseOnCancel );
			// 
			// PreviousNextCancelHelpCommandPanel
			//
			this.AcceptButton = m_nextButton;
			#region Apply resources
			this.AccessibleDescription = ((System.String)(resources.GetObject( "$this.AccessibleDescription" )));
			this.AccessibleName = ((System.String)(resources.GetObject( "$this.AccessibleName" )));
			this.AutoScroll = ((System.Boolean)(resources.GetObject( "$this.AutoScroll" )));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMargin" )));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMinSize" )));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "$this.BackgroundImage" )));
			this.Controls.Add( this.m_previousButton );
			this.Controls.Add( this.m_nextButton );
			this.Controls.Add( this.m_cancelButton );
			this.Controls.Add( this.m_helpButton );
			this.Enabled = ((System.Boolean)(resources.GetObject( "$this.Enabled" )));
			this.Font = ((System.Drawing.Font)(resources.GetObject( "$this.Font" )));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "$this.ImeMode" )));
			this.Location = ((System.Drawing.Point)(resources.GetObject( "$this.Location" )));
			this.Name = "PreviousNextCancelHelpCommandPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "$this.RightToLeft" )));
			this.Size = ((System.Drawing.Size)(resources.GetObject( "$this.Size" )));
			#endregion
			this.ResumeLayout(false);
		}
		#endregion

		public override bool CanGoPrevious
		{
			set
			{
				base.CanGoPrevious = value;
				m_previousButton.Enabled = base.CanGoPrevious;
			}
			get { return base.CanGoPrevious; }
		}

		public override bool CanGoNext
		{
			set
			{
				base.CanGoNext = value;
				m_nextButton.Enabled = base.CanGoNext;
			}
			get { return base.CanGoNext; }
		}
		public override bool CanCancel
		{
			set
			{
				base.CanCancel = value;
				m_cancelButton.Enabled = base.CanCancel;
			}
			get { return base.CanCancel; }
		}
		public override bool CanHelp
		{
			set
			{
				base.CanHelp = value;
				// As with the other flags, Enabled follows the value read back from base.CanHelp,
				// not the raw value.
				m_helpButton.Enabled = base.CanHelp;
			}
			get { return base.CanHelp; }
		}

		// overrides
		protected override void RaiseOnCancel(object sender, System.EventArgs args) { base.RaiseOnCancel(sender, args); }
		protected override void RaiseOnPrevious(object sender, System.EventArgs args) { base.RaiseOnPrevious(sender, args); }
		protected override void RaiseOnNext(object sender, System.EventArgs args) { base.RaiseOnNext(sender, args); }
		/// <summary>
		/// This is wired to the help button's Click in InitializeComponent; it adds nothing and
		/// passes sender and args straight to the base.
		/// </summary>
		protected override void RaiseOnHelp(object sender, System.EventArgs args) { base.RaiseOnHelp(sender, args); }
	}
}

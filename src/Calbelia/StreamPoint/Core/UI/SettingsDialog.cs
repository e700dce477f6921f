/*
 * Builds a settings dialog from the pages a controller hands out, lists each page in an explorer
 * pane, and shows one page at a time in the area of a hidden designer placeholder. Selecting an
 * item, calling SelectItem, or loading the form routes through ShowView, which records each page
 * the first time it is shown. On OK every recorded page gets OnLeave; on any other close, OnClosed
 * calls OnAbort on them instead.
 */
namespace Calbelia.StreamPoint.Core.UI
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using Calbelia.Diagnostics.Log;
	using System.Resources;
	using Calbelia.StreamPoint.Core;

	/// <summary>
	/// Summary description for SettingsDialog.
	/// </summary>
	public class SettingsDialog : System.Windows.Forms.Form
	{
		[NonSerialized]
		private static Log Log = new Log();
		private Explorer		m_explorer;
        private Label			m_titleLabel;
        private Button			m_okButton;
        private Button			m_cancelButton;
        private Button			m_helpButton;
		/// <summary>
		/// The page currently shown; it holds the designer placeholder until the first ShowView
		/// call.
		/// </summary>
		private SettingsView	m_settingsView;
		private Panel			m_buttonPanel;
		private ViewControllerBase	m_controller;
		/// <summary>
		/// Each page appears here at most once. Pages that were never shown get neither OnLeave nor
		/// OnAbort.
		/// </summary>
		private ArrayList		m_enteredViews = new ArrayList();

		public SettingsDialog()
		{
			InitializeComponent();
		}

        protected override void Dispose(bool disposing)
        {
			base.Dispose( disposing );

            for( int i = Controls.Count - 1; i >= 0; --i )
            {
                Controls[i].Dispose();
            }
        }

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources=new System.Resources.ResourceManager(typeof(SettingsDialog));
			this.m_explorer = new Calbelia.StreamPoint.Core.UI.Explorer();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_buttonPanel = new System.Windows.Forms.Panel();
			this.m_helpButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_settingsView = new Calbelia.StreamPoint.Core.UI.SettingsView();
			m_buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_explorer
			// 
			this.m_explorer.AccessibleDescription=resources.GetString("m_explorer.AccessibleDescription");
			this.m_explorer.AccessibleName=resources.GetString("m_explorer.AccessibleName");
			this.m_explorer.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_explorer.Anchor")));
			this.m_explorer.AutoScroll=((bool)(resources.GetObject("m_explorer.AutoScroll")));
			this.m_explorer.AutoScrollMargin=((System.Drawing.Size)(resources.GetObject("m_explorer.AutoScrollMargin")));
			this.m_explorer.AutoScrollMinSize=((System.Drawing.Size)(resources.GetObject("m_explorer.AutoScrollMinSize")));
            this.m_explorer.BackColor = System.Drawing.Color.White;
			this.m_explorer.BackgroundImage=((System.Drawing.Image)(resources.GetObject("m_explorer.BackgroundImage")));
            this.m_explorer.BoorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.m_explorer.BorderStyle=((System.Windows.Forms.BorderStyle)(resources.GetObject("m_explorer.BorderStyle")));
			this.m_explorer.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_explorer.Dock")));
			this.m_explorer.DockPadding.All=((int)(resources.GetObject("resource.DockPadding")));
            this.m_explorer.Enabled = ((bool)(resources.GetObject("m_explorer.Enabled")));
			this.m_explorer.Font=((System.Drawing.Font)(resources.GetObject("m_explorer.Font")));
            this.m_explorer.HighlightColor = System.Drawing.Color.FromArgb(193, 210, 238);
            this.m_explorer.HooverColor = System.Drawing.Color.FromArgb(224, 232, 246);
            this.m_explorer.HooverSelection = true;
			this.m_explorer.ImageList=null;
			this.m_explorer.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_explorer.ImeMode")));
            this.m_explorer.ItemHeight = 72;
			this.m_explorer.Location=((System.Drawing.Point)(resources.GetObject("m_explorer.Location")));
			this.m_explorer.Name="m_explorer";
			this.m_explorer.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_explorer.RightToLeft")));
			this.m_explorer.Size=((System.Drawing.Size)(resources.GetObject("m_explorer.Size")));
			this.m_explorer.TabIndex=((int)(resources.GetObject("m_explorer.TabIndex")));
			this.m_explorer.Visible=((bool)(resources.GetObject("m_explorer.Visible")));
			this.m_explorer.ItemSelected += new System.EventHandler(OnSelect);
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.AccessibleDescription=resources.GetString("m_titleLabel.AccessibleDescription");
			this.m_titleLabel.AccessibleName=resources.GetString("m_titleLabel.AccessibleName");
			this.m_titleLabel.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_titleLabel.Anchor")));
			this.m_titleLabel.AutoSize=((bool)(resources.GetObject("m_titleLabel.AutoSize")));
			this.m_titleLabel.BackColor=System.Drawing.SystemColors.ActiveCaption;
			this.m_titleLabel.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_titleLabel.Dock")));
			this.m_titleLabel.Enabled=((bool)(resources.GetObject("m_titleLabel.Enabled")));
			this.m_titleLabel.Font=((System.Drawing.Font)(resources.GetObject("m_titleLabel.Font")));
			this.m_titleLabel.ForeColor=System.Drawing.SystemColors.ActiveCaptionText;
			this.m_titleLabel.Image=((System.Drawing.Image)(resources.GetObject("m_titleLabel.Image")));
			this.m_titleLabel.ImageAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.ImageAlign")));
			this.m_titleLabel.ImageIndex=((int)(resources.GetObject("m_titleLabel.ImageIndex")));
			this.m_titleLabel.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_titleLabel.ImeMode")));
			this.m_titleLabel.Location=((System.Drawing.Point)(resources.GetObject("m_titleLabel.Location")));
			this.m_titleLabel.Name="m_titleLabel";
			this.m_titleLabel.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_titleLabel.RightToLeft")));
			this.m_titleLabel.Size=((System.Drawing.Size)(resources.GetObject("m_titleLabel.Size")));
			this.m_titleLabel.TabIndex=((int)(resources.GetObject("m_titleLabel.TabIndex")));
            this.m_titleLabel.Tag="";
			this.m_titleLabel.Text=resources.GetString("m_titleLabel.Text");
			this.m_titleLabel.TextAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.TextAlign")));
			this.m_titleLabel.UseMnemonic=false;
			this.m_titleLabel.Visible=((bool)(resources.GetObject("m_titleLabel.Visible")));
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.AccessibleDescription=resources.GetString("m_buttonPanel.AccessibleDescription");
			this.m_buttonPanel.AccessibleName=resources.GetString("m_buttonPanel.AccessibleName");
			this.m_buttonPanel.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_buttonPanel.Anchor")));
			this.m_buttonPanel.AutoScroll=((bool)(resources.GetObject("m_buttonPanel.AutoScroll")));
			this.m_buttonPanel.AutoScrollMargin=((System.Drawing.Size)(resources.GetObject("m_buttonPanel.AutoScrollMargin")));
			this.m_buttonPanel.AutoScrollMinSize=((System.Drawing.Size)(resources.GetObject("m_buttonPanel.AutoScrollMinSize")));
			this.m_buttonPanel.BackgroundImage=((System.Drawing.Image)(resources.GetObject("m_buttonPanel.BackgroundImage")));
			this.m_buttonPanel.Controls.Add(this.m_helpButton);
			this.m_buttonPanel.Controls.Add(this.m_cancelButton);
			this.m_buttonPanel.Controls.Add(this.m_okButton);
			this.m_buttonPanel.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_buttonPanel.Dock")));
            this.m_buttonPanel.Enabled = ((bool)(resources.GetObject("m_buttonPanel.Enabled")));
			this.m_buttonPanel.Font=((System.Drawing.Font)(resources.GetObject("m_buttonPanel.Font")));
			this.m_buttonPanel.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_buttonPanel.ImeMode")));
			this.m_buttonPanel.Location=((System.Drawing.Point)(resources.GetObject("m_buttonPanel.Location")));
			this.m_buttonPanel.Name="m_buttonPanel";
			this.m_buttonPanel.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_buttonPanel.RightToLeft")));
			this.m_buttonPanel.Size=((System.Drawing.Size)(resources.GetObject("m_buttonPanel.Size")));
			this.m_buttonPanel.TabIndex=((int)(resources.GetObject("m_buttonPanel.TabIndex")));
            this.m_buttonPanel.Text = ((string)(resources.GetObject("m_buttonPanel.Text")));
			this.m_buttonPanel.Visible=((bool)(resources.GetObject("m_buttonPanel.Visible")));
			// 
			// m_helpButton
			// 
			this.m_helpButton.AccessibleDescription=resources.GetString("m_helpButton.AccessibleDescription");
			this.m_helpButton.AccessibleName=resources.GetString("m_helpButton.AccessibleName");
			this.m_helpButton.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_helpButton.Anchor")));
			this.m_helpButton.BackgroundImage=((System.Drawing.Image)(resources.GetObject("m_helpButton.BackgroundImage")));
			this.m_helpButton.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_helpButton.Dock")));
            this.m_helpButton.Enabled = ((bool)(resources.GetObject("m_helpButton.Enabled")));
			this.m_helpButton.FlatStyle=((System.Windows.Forms.FlatStyle)(resources.GetObject("m_helpButton.FlatStyle")));
			this.m_helpButton.Font=((System.Drawing.Font)(resources.GetObject("m_helpButton.Font")));
			this.m_helpButton.Image=((System.Drawing.Image)(resources.GetObject("m_helpButton.Image")));
			this.m_helpButton.ImageAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.ImageAlign")));
			this.m_helpButton.ImageIndex=((int)(resources.GetObject("m_helpButton.ImageIndex")));
			this.m_helpButton.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_helpButton.ImeMode")));
			this.m_helpButton.Location=((System.Drawing.Point)(resources.GetObject("m_helpButton.Location")));
			this.m_helpButton.Name="m_helpButton";
			this.m_helpButton.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_helpButton.RightToLeft")));
			this.m_helpButton.Size=((System.Drawing.Size)(resources.GetObject("m_helpButton.Size")));
			this.m_helpButton.TabIndex=((int)(resources.GetObject("m_helpButton.TabIndex")));
			this.m_helpButton.Text=resources.GetString("m_helpButton.Text");
			this.m_helpButton.TextAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.TextAlign")));
			this.m_helpButton.Visible=((bool)(resources.GetObject("m_helpButton.Visible")));
			this.m_helpButton.Click += new System.EventHandler(OnHelp);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription=resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName=resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage=((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
            this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle=((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font=((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image=((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex=((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location=((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name="m_cancelButton";
			this.m_cancelButton.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size=((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex=((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text=resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible=((bool)(resources.GetObject("m_cancelButton.Visible")));
			this.m_cancelButton.Click += new System.EventHandler(OnClickClose);
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription=resources.GetString("m_okButton.AccessibleDescription");
			this.m_okButton.AccessibleName=resources.GetString("m_okButton.AccessibleName");
			this.m_okButton.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage=((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.DialogResult=System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
            this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle=((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font=((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image=((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex=((int)(resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location=((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name="m_okButton";
			this.m_okButton.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size=((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex=((int)(resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text=resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign=((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible=((bool)(resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(OnClickSaveAndClose);
			// 
			// m_settingsView
			// 
			this.m_settingsView.AccessibleDescription=resources.GetString("m_settingsView.AccessibleDescription");
			this.m_settingsView.AccessibleName=resources.GetString("m_settingsView.AccessibleName");
			this.m_settingsView.Anchor=((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_settingsView.Anchor")));
			this.m_settingsView.AutoScroll=((bool)(resources.GetObject("m_settingsView.AutoScroll")));
			this.m_settingsView.AutoScrollMargin=((System.Drawing.Size)(resources.GetObject("m_settingsView.AutoScrollMargin")));
			this.m_settingsView.AutoScrollMinSize=((System.Drawing.Size)(resources.GetObject("m_settingsView.AutoScrollMinSize")));
            this.m_settingsView.BackColor = System.Drawing.Color.Transparent;
			this.m_settingsView.BackgroundImage=((System.Drawing.Image)(resources.GetObject("m_settingsView.BackgroundImage")));
			this.m_settingsView.DialogInfo = null;
			this.m_settingsView.Dock=((System.Windows.Forms.DockStyle)(resources.GetObject("m_settingsView.Dock")));
			this.m_settingsView.DockPadding.All=((int)(resources.GetObject("resource.DockPadding1")));
			this.m_settingsView.Enabled=((bool)(resources.GetObject("m_settingsView.Enabled")));
			this.m_settingsView.Font=((System.Drawing.Font)(resources.GetObject("m_settingsView.Font")));
			this.m_settingsView.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("m_settingsView.ImeMode")));
			this.m_settingsView.Location=((System.Drawing.Point)(resources.GetObject("m_settingsView.Location")));
			this.m_settingsView.Name="m_settingsView";
			this.m_settingsView.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("m_settingsView.RightToLeft")));
			this.m_settingsView.Size=((System.Drawing.Size)(resources.GetObject("m_settingsView.Size")));
			this.m_settingsView.TabIndex=((int)(resources.GetObject("m_settingsView.TabIndex")));
			this.m_settingsView.Text=resources.GetString("m_settingsView.Text");
			this.m_settingsView.Visible=((bool)(resources.GetObject("m_settingsView.Visible")));
			// 
			// SettingsDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription=resources.GetString("$this.AccessibleDescription");
			this.AccessibleName=resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize=((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll=((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin=((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize=((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor=System.Drawing.SystemColors.Control;
			this.BackgroundImage=((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize=((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_settingsView);
			this.Controls.Add(this.m_buttonPanel);
			this.Controls.Add(this.m_titleLabel);
			this.Controls.Add(this.m_explorer);
			this.DockPadding.All=((int)(resources.GetObject("resource.DockPadding2")));
			this.Enabled=((bool)(resources.GetObject("$this.Enabled")));
			this.Font=((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode=((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location=((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox=false;
			this.MaximumSize=((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox=false;
			this.MinimumSize=((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name="SettingsDialog";
			this.RightToLeft=((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition=((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public SettingsDialog( ViewControllerBase controller ) : this()
		{
			try
			{
				m_controller = controller;

				SettingsView settingsView = m_controller.GetFirst() as SettingsView;

				AddToExplorer( settingsView );

				// The loop stops at the first result that is not a SettingsView, because the 'as'
				// cast turns it into null.
				while( (settingsView = m_controller.GetNext() as SettingsView) != null )
				{
					AddToExplorer( settingsView );
				}

				// Hides the placeholder. Each page was given the placeholder's bounds, so the
				// pages draw in its place.
				m_settingsView.Visible = false;
			}
			catch (Exception E)
			{
				Log.Error(E);
			}
		}

		private void AddToExplorer( SettingsView view )
		{
			try
			{
				((Control)view).Bounds = m_settingsView.Bounds;
				((Control)view).Visible = false;
				((Control)view).TabIndex = m_settingsView.TabIndex + 1;

				Controls.Add( view );

				ExplorerItem item = new ExplorerItem();
				item.Text = ((Control)view).Text;
				item.ImageIndex = m_explorer.Icons.Add( view.GetImage() );
				// Tag links the item back to its page. OnSelect, OnLoad and SelectItem read the
				// page from it.
				item.Tag = view;
				m_explorer.Items.Add( item );
			}
			catch( Exception E )
			{
				Log.Error( E );
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				base.OnLoad (e);

				// Selecting the item may also raise ItemSelected. ShowView ignores the repeat
				// because the view is already current.
				if( m_explorer.Items.Count > 0 )
				{
					m_explorer.Items[0].Selected = true;
					ShowView( m_explorer.Items[0].Tag as SettingsView );
				}
			}
			catch (Exception E)
			{
				Log.Error(E);
			}
		}

		public void SelectItem( int itemIndex )
		{
			// An index out of range is ignored without error.
			if( itemIndex >= 0 && itemIndex < m_explorer.Items.Count )
			{
				m_explorer.Items[itemIndex].Selected = true;
				ShowView( m_explorer.Items[itemIndex].Tag as SettingsView );
			}
		}

        private void OnClose(object sender, EventArgs e) 
		{
			try
			{
				m_settingsView.OnAbort();
                Close();
			}
			catch (Exception E)
			{
				Log.Error(E);
			}
        }

        private void OnSelect(object sender, EventArgs e) 
		{
			try
			{
				if( m_explorer.Items.SelectedItem != null )
				{
					SettingsView view = m_explorer.Items.SelectedItem.Tag as SettingsView;

					ShowView( view );
				}
			}
			catch (Exception E)
			{
				Log.Error(E);
			}
        }

		private void ShowView( SettingsView view )
		{
			try
			{
				// m_settingsView starts as the hidden designer placeholder. Reselecting the current
				// page returns here.
				if( m_settingsView.Equals( view ) )
					return;

				// A page is entered the first time it is shown and keeps its edits while other
				// pages are shown: OK keeps, Cancel drops the edits of every page entered.
				m_settingsView.Visible = false;
				m_settingsView = view;
				m_titleLabel.Text = ((Control)view).Text;
				if( !m_enteredViews.Contains( view ) )
				{
					m_enteredViews.Add( view );
					m_settingsView.OnEnter();
				}
				m_settingsView.Visible = true;
				m_settingsView.Focus();
			}
			catch( Exception E )
			{
				Log.Error( E );
			}
		}

        private void OnHelp(object sender, EventArgs e) 
		{
			// Help goes to whichever page is current, or to the placeholder if no page has been
			// shown yet.
			m_settingsView.ShowHelp();
        }

		protected override void OnHelpRequested( HelpEventArgs hevent )
		{
			base.OnHelpRequested (hevent);

			m_settingsView.ShowHelp();
		}

        private void OnClickClose(object sender, EventArgs e) 
		{
			// DialogResult is already Cancel from the button, so OnClosed aborts the entered
			// pages.
			this.Close();
        }

		protected override void OnClosed( EventArgs e )
		{
			// Any close but OK (Cancel, the window's close box) drops the edits of every page
			// entered.
			if( DialogResult != DialogResult.OK )
			{
				foreach( SettingsView view in m_enteredViews )
					view.OnAbort();
			}
			base.OnClosed( e );
		}

        private void OnClickSaveAndClose(object sender, EventArgs e) 
		{
			// The OK button sets DialogResult to OK before Click runs, so OnClosed skips the
			// aborts after these OnLeave calls.
			foreach( SettingsView view in m_enteredViews )
				view.OnLeave();
			this.Close();
        }
	}
}

/*
 * Shows a fixed-size modal about box that holds an about view, OK and Cancel buttons and a help
 * provider, with layout and text read from localized resources. On load the view is initialized
 * from the shared component instance's configuration and update coordinator and then entered. OK
 * calls the view's leave step before closing, while Cancel closes without it.
 */
namespace Calbelia.StreamPoint.Engine {
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;

  using Calbelia.StreamPoint.Core;

  internal class AboutStreamPointForm : Form {
    #region windows code

    private Calbelia.StreamPoint.Engine.UI.AboutStreamPointConfigurationView m_streamPointAboutConfigurationView;
    private System.Windows.Forms.Button m_cancelButton;
    private System.Windows.Forms.Button m_okButton;
    private System.Windows.Forms.HelpProvider helpProvider;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    #endregion

    #region constructor and destructor

    public AboutStreamPointForm() {
      InitializeComponent();
      // Runs after InitializeComponent so this help file path replaces the help namespace read
      // from resources there.
      this.helpProvider.HelpNamespace = Calbelia.StreamPoint.Core.UI.ViewBase.GetHelpFileAbsolutePath();
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      
      base.Dispose(disposing);
    }
    #endregion

    #region View designer code- yea never edit this by hand

    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutStreamPointForm));
      this.m_streamPointAboutConfigurationView = new Calbelia.StreamPoint.Engine.UI.AboutStreamPointConfigurationView();
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.m_okButton = new System.Windows.Forms.Button();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
      // 
      // m_streamPointAboutConfigurationView
      // 
      this.m_streamPointAboutConfigurationView.AccessibleDescription = resources.GetString("m_streamPointAboutConfigurationView.AccessibleDescription");
      this.m_streamPointAboutConfigurationView.AccessibleName = resources.GetString("m_streamPointAboutConfigurationView.AccessibleName");
      this.m_streamPointAboutConfigurationView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_streamPointAboutConfigurationView.Anchor")));
      this.m_streamPointAboutConfigurationView.AutoScroll = ((bool)(resources.GetObject("m_streamPointAboutConfigurationView.AutoScroll")));
      this.m_streamPointAboutConfigurationView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_streamPointAboutConfigurationView.AutoScrollMargin")));
      this.m_streamPointAboutConfigurationView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_streamPointAboutConfigurationView.AutoScrollMinSize")));
      this.m_streamPointAboutConfigurationView.BackColor = System.Drawing.Color.Transparent;
      this.m_streamPointAboutConfigurationView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_streamPointAboutConfigurationView.BackgroundImage")));
      this.m_streamPointAboutConfigurationView.DialogInfo = null;
      this.m_streamPointAboutConfigurationView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_streamPointAboutConfigurationView.Dock")));
      this.m_streamPointAboutConfigurationView.Enabled = ((bool)(resources.GetObject("m_streamPointAboutConfigurationView.Enabled")));
      this.m_streamPointAboutConfigurationView.Font = ((System.Drawing.Font)(resources.GetObject("m_streamPointAboutConfigurationView.Font")));
      this.helpProvider.SetHelpKeyword(this.m_streamPointAboutConfigurationView, resources.GetString("m_streamPointAboutConfigurationView.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_streamPointAboutConfigurationView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_streamPointAboutConfigurationView.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_streamPointAboutConfigurationView, resources.GetString("m_streamPointAboutConfigurationView.HelpString"));
      this.m_streamPointAboutConfigurationView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_streamPointAboutConfigurationView.ImeMode")));
      this.m_streamPointAboutConfigurationView.Location = ((System.Drawing.Point)(resources.GetObject("m_streamPointAboutConfigurationView.Location")));
      this.m_streamPointAboutConfigurationView.Name = "m_streamPointAboutConfigurationView";
      this.m_streamPointAboutConfigurationView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_streamPointAboutConfigurationView.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_streamPointAboutConfigurationView, ((bool)(resources.GetObject("m_streamPointAboutConfigurationView.ShowHelp"))));
      this.m_streamPointAboutConfigurationView.Size = ((System.Drawing.Size)(resources.GetObject("m_streamPointAboutConfigurationView.Size")));
      this.m_streamPointAboutConfigurationView.TabIndex = ((int)(resources.GetObject("m_streamPointAboutConfigurationView.TabIndex")));
      this.m_streamPointAboutConfigurationView.Text = resources.GetString("m_streamPointAboutConfigurationView.Text");
      this.m_streamPointAboutConfigurationView.Visible = ((bool)(resources.GetObject("m_streamPointAboutConfigurationView.Visible")));
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
      this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
      this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
      this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
      this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
      this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
      this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
      this.helpProvider.SetHelpKeyword(this.m_cancelButton, resources.GetString("m_cancelButton.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_cancelButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_cancelButton.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_cancelButton, resources.GetString("m_cancelButton.HelpString"));
      this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
      this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
      this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
      this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
      this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
      this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
      this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
      this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
      this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
      this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
      this.m_cancelButton.Click += new System.EventHandler(this.OnCancel);
      // 
      // m_okButton
      // 
      this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
      this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
      this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
      this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
      this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
      this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
      this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
      this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
      this.helpProvider.SetHelpKeyword(this.m_okButton, resources.GetString("m_okButton.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_okButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_okButton.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_okButton, resources.GetString("m_okButton.HelpString"));
      this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
      this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
      this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
      this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
      this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
      this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
      this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
      this.m_okButton.Text = resources.GetString("m_okButton.Text");
      this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
      this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
      this.m_okButton.Click += new System.EventHandler(this.OnOk);
      // 
      // helpProvider
      // 
      this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
      // 
      // AboutStreamPointForm
      // 
      this.AcceptButton = this.m_okButton;
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.CancelButton = this.m_cancelButton;
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.Add(this.m_okButton);
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_streamPointAboutConfigurationView);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximizeBox = false;
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimizeBox = false;
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "AboutStreamPointForm";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.ResumeLayout(false);

    }
    #endregion

    #region override methods

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // The view needs both the configuration and the update coordinator before OnEnter is called
      // on it.
      m_streamPointAboutConfigurationView.Initialize(StreamPoint.Configuration, StreamPoint.UpdateCoordinator);
      m_streamPointAboutConfigurationView.OnEnter();

      // Focus goes to OK after the view is entered, so Enter or Space confirms the box straight
      // away.
      this.m_okButton.Focus();
    }

    private IStreamPoint StreamPoint {
      get {
        return Component.Instance;
      }
    }

    #endregion

    #region events

    private void OnOk(object sender, System.EventArgs e) {

      // Only the OK path lets the view run its leave step; Cancel and closing the window skip it.
      m_streamPointAboutConfigurationView.OnLeave();
      this.Close();
    }

    private void OnCancel(object sender, System.EventArgs e) {
      this.Close();
    }
    #endregion
  }

}

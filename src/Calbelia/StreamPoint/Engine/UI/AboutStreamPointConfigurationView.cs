/*
 * A settings page that shows the program version and a disclaimer link, and lets the user pick
 * automatic updates and startup with Windows. InitializeComponent builds the layout from
 * resources. Initialize stores the configuration and update coordinator and writes the assembly
 * version into lblVersionText. OnEnter loads the update mode and the machine-wide Run registry
 * entry into the checkboxes, and enables those controls only for administrators. OnLeave writes
 * the update mode back to the configuration and adds or removes the Run entry. Initialize must run
 * before OnEnter or OnLeave, since both dereference the stored interfaces.
 */
namespace Calbelia.StreamPoint.Engine.UI {
    using System;
    using System.Windows.Forms;
    using System.Resources;

    using Calbelia.StreamPoint.Core.UI;
    using Calbelia.StreamPoint.Core;
    using System.Reflection;
    using Microsoft.Win32;

    public class AboutStreamPointConfigurationView : SettingsView {
        private System.Windows.Forms.Label m_messageLabel;
        private System.Windows.Forms.GroupBox m_disclaimeGroupBox;
        private System.Windows.Forms.Label m_disclaimerLabel;
        private System.Windows.Forms.LinkLabel m_webAddressLabel;
        private System.Windows.Forms.Label m_supportWebAddressLabel;
        private System.Windows.Forms.GroupBox gbSupport;
        private System.Windows.Forms.CheckBox chkStartup;
        private System.Windows.Forms.CheckBox chkUpdateAutomatic;
        private System.Windows.Forms.Button btnCheckForUpdateNow;
        private System.Windows.Forms.Label lblVersionText;
        private System.Windows.Forms.Label m_versionLabel;

        /// <summary>
        /// Set only by Initialize and null before it, so the parameterless constructor alone leaves
        /// OnEnter and OnLeave unusable.
        /// </summary>
        private IStreamPointConfiguration m_streamPointConfiguration;
        private IUpdateCoordinator m_updateCoordinator;

        private System.ComponentModel.IContainer components = null;

        public AboutStreamPointConfigurationView() : base() { InitializeComponent(); }

        // Clean up any resources being used.
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) { components.Dispose(); }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Each control property is looked up in the resource manager under "controlName.Property",
        /// and help settings go through the inherited helpProvider. It also wires the link and
        /// button handlers.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutStreamPointConfigurationView));
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.m_disclaimeGroupBox = new System.Windows.Forms.GroupBox();
            this.m_disclaimerLabel = new System.Windows.Forms.Label();
            this.m_webAddressLabel = new System.Windows.Forms.LinkLabel();
            this.m_supportWebAddressLabel = new System.Windows.Forms.Label();
            this.gbSupport = new System.Windows.Forms.GroupBox();
            this.chkStartup = new System.Windows.Forms.CheckBox();
            this.chkUpdateAutomatic = new System.Windows.Forms.CheckBox();
            this.lblVersionText = new System.Windows.Forms.Label();
            this.m_versionLabel = new System.Windows.Forms.Label();
            this.btnCheckForUpdateNow = new System.Windows.Forms.Button();
            this.m_disclaimeGroupBox.SuspendLayout();
            this.gbSupport.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.AccessibleDescription = resources.GetString("m_messageLabel.AccessibleDescription");
            this.m_messageLabel.AccessibleName = resources.GetString("m_messageLabel.AccessibleName");
            this.m_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_messageLabel.Anchor")));
            this.m_messageLabel.AutoSize = ((bool)(resources.GetObject("m_messageLabel.AutoSize")));
            this.m_messageLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_messageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_messageLabel.Dock")));
            this.m_messageLabel.Enabled = ((bool)(resources.GetObject("m_messageLabel.Enabled")));
            this.m_messageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_messageLabel, resources.GetString("m_messageLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_messageLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_messageLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_messageLabel, resources.GetString("m_messageLabel.HelpString"));
            this.m_messageLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_messageLabel.Image")));
            this.m_messageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.ImageAlign")));
            this.m_messageLabel.ImageIndex = ((int)(resources.GetObject("m_messageLabel.ImageIndex")));
            this.m_messageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_messageLabel.ImeMode")));
            this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_messageLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
            this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
            this.m_messageLabel.TabIndex = ((int)(resources.GetObject("m_messageLabel.TabIndex")));
            this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
            this.m_messageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.TextAlign")));
            this.m_messageLabel.Visible = ((bool)(resources.GetObject("m_messageLabel.Visible")));
            // 
            // m_disclaimeGroupBox
            // 
            this.m_disclaimeGroupBox.AccessibleDescription = resources.GetString("m_disclaimeGroupBox.AccessibleDescription");
            this.m_disclaimeGroupBox.AccessibleName = resources.GetString("m_disclaimeGroupBox.AccessibleName");
            this.m_disclaimeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_disclaimeGroupBox.Anchor")));
            this.m_disclaimeGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_disclaimeGroupBox.BackgroundImage")));
            this.m_disclaimeGroupBox.Controls.Add(this.m_disclaimerLabel);
            this.m_disclaimeGroupBox.Controls.Add(this.m_webAddressLabel);
            this.m_disclaimeGroupBox.Controls.Add(this.m_supportWebAddressLabel);
            this.m_disclaimeGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_disclaimeGroupBox.Dock")));
            this.m_disclaimeGroupBox.Enabled = ((bool)(resources.GetObject("m_disclaimeGroupBox.Enabled")));
            this.m_disclaimeGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_disclaimeGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_disclaimeGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this.m_disclaimeGroupBox, resources.GetString("m_disclaimeGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_disclaimeGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_disclaimeGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_disclaimeGroupBox, resources.GetString("m_disclaimeGroupBox.HelpString"));
            this.m_disclaimeGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_disclaimeGroupBox.ImeMode")));
            this.m_disclaimeGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_disclaimeGroupBox.Location")));
            this.m_disclaimeGroupBox.Name = "m_disclaimeGroupBox";
            this.m_disclaimeGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_disclaimeGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_disclaimeGroupBox, ((bool)(resources.GetObject("m_disclaimeGroupBox.ShowHelp"))));
            this.m_disclaimeGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_disclaimeGroupBox.Size")));
            this.m_disclaimeGroupBox.TabIndex = ((int)(resources.GetObject("m_disclaimeGroupBox.TabIndex")));
            this.m_disclaimeGroupBox.TabStop = false;
            this.m_disclaimeGroupBox.Text = resources.GetString("m_disclaimeGroupBox.Text");
            this.m_disclaimeGroupBox.Visible = ((bool)(resources.GetObject("m_disclaimeGroupBox.Visible")));
            // 
            // m_disclaimerLabel
            // 
            this.m_disclaimerLabel.AccessibleDescription = resources.GetString("m_disclaimerLabel.AccessibleDescription");
            this.m_disclaimerLabel.AccessibleName = resources.GetString("m_disclaimerLabel.AccessibleName");
            this.m_disclaimerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_disclaimerLabel.Anchor")));
            this.m_disclaimerLabel.AutoSize = ((bool)(resources.GetObject("m_disclaimerLabel.AutoSize")));
            this.m_disclaimerLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_disclaimerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_disclaimerLabel.Dock")));
            this.m_disclaimerLabel.Enabled = ((bool)(resources.GetObject("m_disclaimerLabel.Enabled")));
            this.m_disclaimerLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_disclaimerLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_disclaimerLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_disclaimerLabel, resources.GetString("m_disclaimerLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_disclaimerLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_disclaimerLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_disclaimerLabel, resources.GetString("m_disclaimerLabel.HelpString"));
            this.m_disclaimerLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_disclaimerLabel.Image")));
            this.m_disclaimerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_disclaimerLabel.ImageAlign")));
            this.m_disclaimerLabel.ImageIndex = ((int)(resources.GetObject("m_disclaimerLabel.ImageIndex")));
            this.m_disclaimerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_disclaimerLabel.ImeMode")));
            this.m_disclaimerLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_disclaimerLabel.Location")));
            this.m_disclaimerLabel.Name = "m_disclaimerLabel";
            this.m_disclaimerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_disclaimerLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_disclaimerLabel, ((bool)(resources.GetObject("m_disclaimerLabel.ShowHelp"))));
            this.m_disclaimerLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_disclaimerLabel.Size")));
            this.m_disclaimerLabel.TabIndex = ((int)(resources.GetObject("m_disclaimerLabel.TabIndex")));
            this.m_disclaimerLabel.Text = resources.GetString("m_disclaimerLabel.Text");
            this.m_disclaimerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_disclaimerLabel.TextAlign")));
            this.m_disclaimerLabel.Visible = ((bool)(resources.GetObject("m_disclaimerLabel.Visible")));
            // 
            // m_webAddressLabel
            // 
            this.m_webAddressLabel.AccessibleDescription = resources.GetString("m_webAddressLabel.AccessibleDescription");
            this.m_webAddressLabel.AccessibleName = resources.GetString("m_webAddressLabel.AccessibleName");
            this.m_webAddressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_webAddressLabel.Anchor")));
            this.m_webAddressLabel.AutoSize = ((bool)(resources.GetObject("m_webAddressLabel.AutoSize")));
            this.m_webAddressLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_webAddressLabel.CausesValidation = false;
            this.m_webAddressLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_webAddressLabel.Dock")));
            this.m_webAddressLabel.Enabled = ((bool)(resources.GetObject("m_webAddressLabel.Enabled")));
            this.m_webAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_webAddressLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_webAddressLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_webAddressLabel, resources.GetString("m_webAddressLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_webAddressLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_webAddressLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_webAddressLabel, resources.GetString("m_webAddressLabel.HelpString"));
            this.m_webAddressLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_webAddressLabel.Image")));
            this.m_webAddressLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_webAddressLabel.ImageAlign")));
            this.m_webAddressLabel.ImageIndex = ((int)(resources.GetObject("m_webAddressLabel.ImageIndex")));
            this.m_webAddressLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_webAddressLabel.ImeMode")));
            this.m_webAddressLabel.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("m_webAddressLabel.LinkArea")));
            this.m_webAddressLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_webAddressLabel.Location")));
            this.m_webAddressLabel.Name = "m_webAddressLabel";
            this.m_webAddressLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_webAddressLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_webAddressLabel, ((bool)(resources.GetObject("m_webAddressLabel.ShowHelp"))));
            this.m_webAddressLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_webAddressLabel.Size")));
            this.m_webAddressLabel.TabIndex = ((int)(resources.GetObject("m_webAddressLabel.TabIndex")));
            this.m_webAddressLabel.TabStop = true;
            this.m_webAddressLabel.Text = resources.GetString("m_webAddressLabel.Text");
            this.m_webAddressLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_webAddressLabel.TextAlign")));
            this.m_webAddressLabel.UseMnemonic = false;
            this.m_webAddressLabel.Visible = ((bool)(resources.GetObject("m_webAddressLabel.Visible")));
            this.m_webAddressLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnClickOpenUrl);
            // 
            // m_supportWebAddressLabel
            // 
            this.m_supportWebAddressLabel.AccessibleDescription = resources.GetString("m_supportWebAddressLabel.AccessibleDescription");
            this.m_supportWebAddressLabel.AccessibleName = resources.GetString("m_supportWebAddressLabel.AccessibleName");
            this.m_supportWebAddressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_supportWebAddressLabel.Anchor")));
            this.m_supportWebAddressLabel.AutoSize = ((bool)(resources.GetObject("m_supportWebAddressLabel.AutoSize")));
            this.m_supportWebAddressLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_supportWebAddressLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_supportWebAddressLabel.Dock")));
            this.m_supportWebAddressLabel.Enabled = ((bool)(resources.GetObject("m_supportWebAddressLabel.Enabled")));
            this.m_supportWebAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_supportWebAddressLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_supportWebAddressLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_supportWebAddressLabel, resources.GetString("m_supportWebAddressLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_supportWebAddressLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_supportWebAddressLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_supportWebAddressLabel, resources.GetString("m_supportWebAddressLabel.HelpString"));
            this.m_supportWebAddressLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_supportWebAddressLabel.Image")));
            this.m_supportWebAddressLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_supportWebAddressLabel.ImageAlign")));
            this.m_supportWebAddressLabel.ImageIndex = ((int)(resources.GetObject("m_supportWebAddressLabel.ImageIndex")));
            this.m_supportWebAddressLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_supportWebAddressLabel.ImeMode")));
            this.m_supportWebAddressLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_supportWebAddressLabel.Location")));
            this.m_supportWebAddressLabel.Name = "m_supportWebAddressLabel";
            this.m_supportWebAddressLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_supportWebAddressLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_supportWebAddressLabel, ((bool)(resources.GetObject("m_supportWebAddressLabel.ShowHelp"))));
            this.m_supportWebAddressLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_supportWebAddressLabel.Size")));
            this.m_supportWebAddressLabel.TabIndex = ((int)(resources.GetObject("m_supportWebAddressLabel.TabIndex")));
            this.m_supportWebAddressLabel.Text = resources.GetString("m_supportWebAddressLabel.Text");
            this.m_supportWebAddressLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_supportWebAddressLabel.TextAlign")));
            this.m_supportWebAddressLabel.Visible = ((bool)(resources.GetObject("m_supportWebAddressLabel.Visible")));
            // 
            // gbSupport
            // 
            this.gbSupport.AccessibleDescription = resources.GetString("gbSupport.AccessibleDescription");
            this.gbSupport.AccessibleName = resources.GetString("gbSupport.AccessibleName");
            this.gbSupport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbSupport.Anchor")));
            this.gbSupport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbSupport.BackgroundImage")));
            this.gbSupport.Controls.Add(this.chkStartup);
            this.gbSupport.Controls.Add(this.chkUpdateAutomatic);
            this.gbSupport.Controls.Add(this.lblVersionText);
            this.gbSupport.Controls.Add(this.m_versionLabel);
            this.gbSupport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbSupport.Dock")));
            this.gbSupport.Enabled = ((bool)(resources.GetObject("gbSupport.Enabled")));
            this.gbSupport.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.gbSupport.Font = ((System.Drawing.Font)(resources.GetObject("gbSupport.Font")));
            this.helpProvider.SetHelpKeyword(this.gbSupport, resources.GetString("gbSupport.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.gbSupport, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gbSupport.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.gbSupport, resources.GetString("gbSupport.HelpString"));
            this.gbSupport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbSupport.ImeMode")));
            this.gbSupport.Location = ((System.Drawing.Point)(resources.GetObject("gbSupport.Location")));
            this.gbSupport.Name = "gbSupport";
            this.gbSupport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbSupport.RightToLeft")));
            this.helpProvider.SetShowHelp(this.gbSupport, ((bool)(resources.GetObject("gbSupport.ShowHelp"))));
            this.gbSupport.Size = ((System.Drawing.Size)(resources.GetObject("gbSupport.Size")));
            this.gbSupport.TabIndex = ((int)(resources.GetObject("gbSupport.TabIndex")));
            this.gbSupport.TabStop = false;
            this.gbSupport.Text = resources.GetString("gbSupport.Text");
            this.gbSupport.Visible = ((bool)(resources.GetObject("gbSupport.Visible")));
            // 
            // chkStartup
            // 
            this.chkStartup.AccessibleDescription = resources.GetString("chkStartup.AccessibleDescription");
            this.chkStartup.AccessibleName = resources.GetString("chkStartup.AccessibleName");
            this.chkStartup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkStartup.Anchor")));
            this.chkStartup.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkStartup.Appearance")));
            this.chkStartup.BackColor = System.Drawing.SystemColors.Control;
            this.chkStartup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkStartup.BackgroundImage")));
            this.chkStartup.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStartup.CheckAlign")));
            this.chkStartup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkStartup.Dock")));
            this.chkStartup.Enabled = ((bool)(resources.GetObject("chkStartup.Enabled")));
            this.chkStartup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkStartup.FlatStyle")));
            this.chkStartup.Font = ((System.Drawing.Font)(resources.GetObject("chkStartup.Font")));
            this.helpProvider.SetHelpKeyword(this.chkStartup, resources.GetString("chkStartup.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.chkStartup, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkStartup.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.chkStartup, resources.GetString("chkStartup.HelpString"));
            this.chkStartup.Image = ((System.Drawing.Image)(resources.GetObject("chkStartup.Image")));
            this.chkStartup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStartup.ImageAlign")));
            this.chkStartup.ImageIndex = ((int)(resources.GetObject("chkStartup.ImageIndex")));
            this.chkStartup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkStartup.ImeMode")));
            this.chkStartup.Location = ((System.Drawing.Point)(resources.GetObject("chkStartup.Location")));
            this.chkStartup.Name = "chkStartup";
            this.chkStartup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkStartup.RightToLeft")));
            this.helpProvider.SetShowHelp(this.chkStartup, ((bool)(resources.GetObject("chkStartup.ShowHelp"))));
            this.chkStartup.Size = ((System.Drawing.Size)(resources.GetObject("chkStartup.Size")));
            this.chkStartup.TabIndex = ((int)(resources.GetObject("chkStartup.TabIndex")));
            this.chkStartup.Text = resources.GetString("chkStartup.Text");
            this.chkStartup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStartup.TextAlign")));
            this.chkStartup.Visible = ((bool)(resources.GetObject("chkStartup.Visible")));
            // 
            // chkUpdateAutomatic
            // 
            this.chkUpdateAutomatic.AccessibleDescription = resources.GetString("chkUpdateAutomatic.AccessibleDescription");
            this.chkUpdateAutomatic.AccessibleName = resources.GetString("chkUpdateAutomatic.AccessibleName");
            this.chkUpdateAutomatic.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkUpdateAutomatic.Anchor")));
            this.chkUpdateAutomatic.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkUpdateAutomatic.Appearance")));
            this.chkUpdateAutomatic.BackColor = System.Drawing.SystemColors.Control;
            this.chkUpdateAutomatic.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkUpdateAutomatic.BackgroundImage")));
            this.chkUpdateAutomatic.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUpdateAutomatic.CheckAlign")));
            this.chkUpdateAutomatic.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkUpdateAutomatic.Dock")));
            this.chkUpdateAutomatic.Enabled = ((bool)(resources.GetObject("chkUpdateAutomatic.Enabled")));
            this.chkUpdateAutomatic.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkUpdateAutomatic.FlatStyle")));
            this.chkUpdateAutomatic.Font = ((System.Drawing.Font)(resources.GetObject("chkUpdateAutomatic.Font")));
            this.helpProvider.SetHelpKeyword(this.chkUpdateAutomatic, resources.GetString("chkUpdateAutomatic.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.chkUpdateAutomatic, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkUpdateAutomatic.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.chkUpdateAutomatic, resources.GetString("chkUpdateAutomatic.HelpString"));
            this.chkUpdateAutomatic.Image = ((System.Drawing.Image)(resources.GetObject("chkUpdateAutomatic.Image")));
            this.chkUpdateAutomatic.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUpdateAutomatic.ImageAlign")));
            this.chkUpdateAutomatic.ImageIndex = ((int)(resources.GetObject("chkUpdateAutomatic.ImageIndex")));
            this.chkUpdateAutomatic.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkUpdateAutomatic.ImeMode")));
            this.chkUpdateAutomatic.Location = ((System.Drawing.Point)(resources.GetObject("chkUpdateAutomatic.Location")));
            this.chkUpdateAutomatic.Name = "chkUpdateAutomatic";
            this.chkUpdateAutomatic.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkUpdateAutomatic.RightToLeft")));
            this.helpProvider.SetShowHelp(this.chkUpdateAutomatic, ((bool)(resources.GetObject("chkUpdateAutomatic.ShowHelp"))));
            this.chkUpdateAutomatic.Size = ((System.Drawing.Size)(resources.GetObject("chkUpdateAutomatic.Size")));
            this.chkUpdateAutomatic.TabIndex = ((int)(resources.GetObject("chkUpdateAutomatic.TabIndex")));
            this.chkUpdateAutomatic.Text = resources.GetString("chkUpdateAutomatic.Text");
            this.chkUpdateAutomatic.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUpdateAutomatic.TextAlign")));
            this.chkUpdateAutomatic.Visible = ((bool)(resources.GetObject("chkUpdateAutomatic.Visible")));
            // 
            // lblVersionText
            // 
            this.lblVersionText.AccessibleDescription = resources.GetString("lblVersionText.AccessibleDescription");
            this.lblVersionText.AccessibleName = resources.GetString("lblVersionText.AccessibleName");
            this.lblVersionText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblVersionText.Anchor")));
            this.lblVersionText.AutoSize = ((bool)(resources.GetObject("lblVersionText.AutoSize")));
            this.lblVersionText.BackColor = System.Drawing.SystemColors.Control;
            this.lblVersionText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblVersionText.Dock")));
            this.lblVersionText.Enabled = ((bool)(resources.GetObject("lblVersionText.Enabled")));
            this.lblVersionText.Font = ((System.Drawing.Font)(resources.GetObject("lblVersionText.Font")));
            this.helpProvider.SetHelpKeyword(this.lblVersionText, resources.GetString("lblVersionText.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.lblVersionText, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblVersionText.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.lblVersionText, resources.GetString("lblVersionText.HelpString"));
            this.lblVersionText.Image = ((System.Drawing.Image)(resources.GetObject("lblVersionText.Image")));
            this.lblVersionText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVersionText.ImageAlign")));
            this.lblVersionText.ImageIndex = ((int)(resources.GetObject("lblVersionText.ImageIndex")));
            this.lblVersionText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblVersionText.ImeMode")));
            this.lblVersionText.Location = ((System.Drawing.Point)(resources.GetObject("lblVersionText.Location")));
            this.lblVersionText.Name = "lblVersionText";
            this.lblVersionText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblVersionText.RightToLeft")));
            this.helpProvider.SetShowHelp(this.lblVersionText, ((bool)(resources.GetObject("lblVersionText.ShowHelp"))));
            this.lblVersionText.Size = ((System.Drawing.Size)(resources.GetObject("lblVersionText.Size")));
            this.lblVersionText.TabIndex = ((int)(resources.GetObject("lblVersionText.TabIndex")));
            this.lblVersionText.Text = resources.GetString("lblVersionText.Text");
            this.lblVersionText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVersionText.TextAlign")));
            this.lblVersionText.Visible = ((bool)(resources.GetObject("lblVersionText.Visible")));
            // 
            // m_versionLabel
            // 
            this.m_versionLabel.AccessibleDescription = resources.GetString("m_versionLabel.AccessibleDescription");
            this.m_versionLabel.AccessibleName = resources.GetString("m_versionLabel.AccessibleName");
            this.m_versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_versionLabel.Anchor")));
            this.m_versionLabel.AutoSize = ((bool)(resources.GetObject("m_versionLabel.AutoSize")));
            this.m_versionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_versionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_versionLabel.Dock")));
            this.m_versionLabel.Enabled = ((bool)(resources.GetObject("m_versionLabel.Enabled")));
            this.m_versionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_versionLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_versionLabel, resources.GetString("m_versionLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_versionLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_versionLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_versionLabel, resources.GetString("m_versionLabel.HelpString"));
            this.m_versionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_versionLabel.Image")));
            this.m_versionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionLabel.ImageAlign")));
            this.m_versionLabel.ImageIndex = ((int)(resources.GetObject("m_versionLabel.ImageIndex")));
            this.m_versionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_versionLabel.ImeMode")));
            this.m_versionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_versionLabel.Location")));
            this.m_versionLabel.Name = "m_versionLabel";
            this.m_versionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_versionLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_versionLabel, ((bool)(resources.GetObject("m_versionLabel.ShowHelp"))));
            this.m_versionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_versionLabel.Size")));
            this.m_versionLabel.TabIndex = ((int)(resources.GetObject("m_versionLabel.TabIndex")));
            this.m_versionLabel.Text = resources.GetString("m_versionLabel.Text");
            this.m_versionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionLabel.TextAlign")));
            this.m_versionLabel.Visible = ((bool)(resources.GetObject("m_versionLabel.Visible")));
            // 
            // btnCheckForUpdateNow
            // 
            this.btnCheckForUpdateNow.AccessibleDescription = resources.GetString("btnCheckForUpdateNow.AccessibleDescription");
            this.btnCheckForUpdateNow.AccessibleName = resources.GetString("btnCheckForUpdateNow.AccessibleName");
            this.btnCheckForUpdateNow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCheckForUpdateNow.Anchor")));
            this.btnCheckForUpdateNow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCheckForUpdateNow.BackgroundImage")));
            this.btnCheckForUpdateNow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCheckForUpdateNow.Dock")));
            this.btnCheckForUpdateNow.Enabled = ((bool)(resources.GetObject("btnCheckForUpdateNow.Enabled")));
            this.btnCheckForUpdateNow.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCheckForUpdateNow.FlatStyle")));
            this.btnCheckForUpdateNow.Font = ((System.Drawing.Font)(resources.GetObject("btnCheckForUpdateNow.Font")));
            this.helpProvider.SetHelpKeyword(this.btnCheckForUpdateNow, resources.GetString("btnCheckForUpdateNow.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.btnCheckForUpdateNow, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCheckForUpdateNow.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.btnCheckForUpdateNow, resources.GetString("btnCheckForUpdateNow.HelpString"));
            this.btnCheckForUpdateNow.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckForUpdateNow.Image")));
            this.btnCheckForUpdateNow.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCheckForUpdateNow.ImageAlign")));
            this.btnCheckForUpdateNow.ImageIndex = ((int)(resources.GetObject("btnCheckForUpdateNow.ImageIndex")));
            this.btnCheckForUpdateNow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCheckForUpdateNow.ImeMode")));
            this.btnCheckForUpdateNow.Location = ((System.Drawing.Point)(resources.GetObject("btnCheckForUpdateNow.Location")));
            this.btnCheckForUpdateNow.Name = "btnCheckForUpdateNow";
            this.btnCheckForUpdateNow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCheckForUpdateNow.RightToLeft")));
            this.helpProvider.SetShowHelp(this.btnCheckForUpdateNow, ((bool)(resources.GetObject("btnCheckForUpdateNow.ShowHelp"))));
            this.btnCheckForUpdateNow.Size = ((System.Drawing.Size)(resources.GetObject("btnCheckForUpdateNow.Size")));
            this.btnCheckForUpdateNow.TabIndex = ((int)(resources.GetObject("btnCheckForUpdateNow.TabIndex")));
            this.btnCheckForUpdateNow.Text = resources.GetString("btnCheckForUpdateNow.Text");
            this.btnCheckForUpdateNow.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCheckForUpdateNow.TextAlign")));
            this.btnCheckForUpdateNow.Visible = ((bool)(resources.GetObject("btnCheckForUpdateNow.Visible")));
            this.btnCheckForUpdateNow.Click += new System.EventHandler(this.OnClickCheckForUpdate);
            // 
            // AboutStreamPointConfigurationView
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.gbSupport);
            this.Controls.Add(this.m_messageLabel);
            this.Controls.Add(this.m_disclaimeGroupBox);
            this.Controls.Add(this.btnCheckForUpdateNow);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "AboutStreamPointConfigurationView";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Text = resources.GetString("$this.Text");
            this.m_disclaimeGroupBox.ResumeLayout(false);
            this.gbSupport.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public AboutStreamPointConfigurationView(IStreamPointConfiguration streamPointConfiguration, IUpdateCoordinator updateCoordinator)
            : this() {
            Initialize(streamPointConfiguration, updateCoordinator);
        }

        public void Initialize( IStreamPointConfiguration streamPointConfiguration, IUpdateCoordinator updateCoordinator) {
            m_streamPointConfiguration = streamPointConfiguration;
            m_updateCoordinator = updateCoordinator;

            this.lblVersionText.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #region SettingsView implementations
        public override void OnEnter() {
            base.OnEnter();

            UpdateMode = m_streamPointConfiguration.UpdateMode;
            // set based on reg key if app is currently setup to start on windows startup.
            StartUpCheckboxChecked = IsApplicationSetupForStartUp();

            //if logged in user is not admin, then update related settings should not be enabled.
            StartUpCheckboxEnabled = m_updateCoordinator.IsAdminstrator();

            // The same administrator check gates the startup checkbox, the auto-update checkbox
            // and the check-now button.
            this.chkUpdateAutomatic.Enabled = m_updateCoordinator.IsAdminstrator();
            this.btnCheckForUpdateNow.Enabled = m_updateCoordinator.IsAdminstrator();

        }

        public override void OnLeave() {
            base.OnLeave();

            // Saved whether or not the checkbox was enabled, so a non-administrator writes back
            // the value loaded in OnEnter.
            m_streamPointConfiguration.UpdateMode = UpdateMode;

            // The startup box is enabled only when OnEnter found an administrator, so only then is
            // the HKLM Run key written.
            if (StartUpCheckboxEnabled) {
                if (StartUpCheckboxChecked) {
                    AddApplicationToStartUp();
                }
                else {
                    RemoveApplicationFromStartUp();
                }
            }
        }

        public override System.Drawing.Icon GetImage() { return Resources.AboutIcon; }
        #endregion

        #region Control Event Methods
        
        private void OnClickOpenUrl(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // Marks the link visited, then passes the label's text to Process.Start, which hands
            // it to the shell to open.
            m_webAddressLabel.LinkVisited = true;
            // Navigate to a URL
            System.Diagnostics.Process.Start(this.m_webAddressLabel.Text);
        }

        private void OnClickCheckForUpdate(System.Object sender, System.EventArgs e) {
            m_updateCoordinator.CheckForUpdateOnButtonClick();
        }
        #endregion

        #region Settings View Properties
        /// <summary>
        /// Maps the checkbox to two modes. Setting any mode other than UpdateAutomatic unchecks it,
        /// so such a mode reads back as UpdateManually.
        /// </summary>
        private StreamPointUpdateMode UpdateMode {
            get {
                if (chkUpdateAutomatic.Checked)
                    return StreamPointUpdateMode.UpdateAutomatic;
                else
                    return StreamPointUpdateMode.UpdateManually;
            }
            set {
                if (value == StreamPointUpdateMode.UpdateAutomatic)
                    chkUpdateAutomatic.Checked = true;
                else
                    chkUpdateAutomatic.Checked = false;
            }
        }

        /// <summary>
        /// Comparing with true yields the Checked value itself.
        /// </summary>
        private bool StartUpCheckboxChecked {
            get {
                bool temp = true;
                return (this.chkStartup.Checked == temp);
            }
            set {
                chkStartup.Checked = value;
            }
        }

        private bool StartUpCheckboxEnabled {
            get {
                bool temp = true;
                return (this.chkStartup.Enabled == temp);
            }
            set {
                this.chkStartup.Enabled = value;
            }
        }
        #endregion

        #region Start up methods
        /// <summary>
        /// The Run key under LocalMachine applies to all users; the program's entry is the value
        /// named ApplicationName.
        /// </summary>
        private const string AllUserRunKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\";
        private const string ApplicationName = "Calbelia.StreamPoint.Main.Launcher";

        private bool IsApplicationSetupForStartUp() {
            RegistryKey localMachineRunSubKey = Registry.LocalMachine.OpenSubKey(AllUserRunKeyPath);

            // A missing value yields the default empty string, which means not set up. A
            // non-string value becomes null through "as", is not equal to empty, and counts as set
            // up.
            string value = localMachineRunSubKey.GetValue(ApplicationName, string.Empty) as string;
            if (value == string.Empty) {
                return false;
            }

            return true;
        }

        private void AddApplicationToStartUp() {
            RegistryKey localMachineRunSubKey = Registry.LocalMachine.OpenSubKey(AllUserRunKeyPath, true);
            // Opens the key writable and stores the running executable's full path, overwriting
            // any existing value.
            localMachineRunSubKey.SetValue(ApplicationName, Application.ExecutablePath);
        }

        private void RemoveApplicationFromStartUp() {
            RegistryKey localMachineRunSubKey = Registry.LocalMachine.OpenSubKey(AllUserRunKeyPath, true);
            // Passing false makes deleting an absent value a no-op instead of an exception.
            localMachineRunSubKey.DeleteValue(ApplicationName, false);
        }
        #endregion
    }
}

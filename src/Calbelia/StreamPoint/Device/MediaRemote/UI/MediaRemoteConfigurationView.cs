using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
  internal class MediaRemoteConfigurationView : SettingsView
  {
    [NonSerialized]
    static private Calbelia.Diagnostics.Log.Log Log    = new Calbelia.Diagnostics.Log.Log();
    private System.Windows.Forms.Button m_updateAllButton;
    private System.Windows.Forms.Label m_remoteSettingsLabel;
    private System.Windows.Forms.Label m_inactiveTimeOffLabel;
    private System.Windows.Forms.Label m_backlightTimeOffLabel;
    private System.Windows.Forms.ProgressBar m_batteryLevelProgressBar;
    private System.Windows.Forms.Label m_batteryLevelLabel;
    private System.Windows.Forms.Label m_versionLabel;
    private System.Windows.Forms.Label m_bluetoothIdLabel;
    private System.Windows.Forms.GroupBox m_remoteSettingsGroupBox;
    private System.Windows.Forms.GroupBox m_detailsGroupBox;
    private System.Windows.Forms.Label m_firmwareVersionTextLabel;
    private System.Windows.Forms.Label m_bluetoothIdTextLabel;
    private System.Windows.Forms.ComboBox m_keypadBacklightDurationComboBox;
    private System.Windows.Forms.ComboBox m_sleepTimeoutComboBox;
    private System.Windows.Forms.Label m_LCDDisplyTimeOffLabel;
    private System.Windows.Forms.ComboBox m_lcdDisplayLightDurationComboBox;
    private System.Windows.Forms.Label lblMessageDeviceNotConnected;
    private MediaRemoteDeviceConfiguration    m_mediaRemoteDeviceConfiguration;
    private Calbelia.StreamPoint.IO.IDevice   m_device;
    private bool                              controlLoaded;
       /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    
    /// <summary>
    /// The combos are filled here, so their items exist before the chained constructor assigns a
    /// configuration and before OnEnter sets any selection.
    /// </summary>
    public MediaRemoteConfigurationView()
      : base()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      controlLoaded = false;
      FillKeypadBacklightComboBox();
      FillLcdDisplayLightDurationComboBox();
      FillSleepTimeoutComboBox();      
    }
    public MediaRemoteConfigurationView(MediaRemoteDeviceConfiguration mediaRemoteDeviceConfiguration)
      : this()
    {
      m_mediaRemoteDeviceConfiguration = mediaRemoteDeviceConfiguration;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only with disposing true are the remoting receiver closed and the capability handler
      // removed. The handler is removed only when a device was ever adopted.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }

        // Need for remoting
        EventReceiver.Close( this );

        // Unsubscribe from device capabilities changes event
        if( m_device != null )
        {
          (m_device.ClientLayer as IMediaRemoteDevice).DeviceCapabilitiesChanged -= new DeviceCapabilitiesChangedEventHandler( this.OnDeviceCapabilitiesChanged );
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MediaRemoteConfigurationView));
      this.m_updateAllButton = new System.Windows.Forms.Button();
      this.m_remoteSettingsLabel = new System.Windows.Forms.Label();
      this.m_inactiveTimeOffLabel = new System.Windows.Forms.Label();
      this.m_backlightTimeOffLabel = new System.Windows.Forms.Label();
      this.m_keypadBacklightDurationComboBox = new System.Windows.Forms.ComboBox();
      this.m_sleepTimeoutComboBox = new System.Windows.Forms.ComboBox();
      this.m_bluetoothIdLabel = new System.Windows.Forms.Label();
      this.m_versionLabel = new System.Windows.Forms.Label();
      this.m_batteryLevelLabel = new System.Windows.Forms.Label();
      this.m_batteryLevelProgressBar = new System.Windows.Forms.ProgressBar();
      this.m_remoteSettingsGroupBox = new System.Windows.Forms.GroupBox();
      this.m_lcdDisplayLightDurationComboBox = new System.Windows.Forms.ComboBox();
      this.m_LCDDisplyTimeOffLabel = new System.Windows.Forms.Label();
      this.m_detailsGroupBox = new System.Windows.Forms.GroupBox();
      this.lblMessageDeviceNotConnected = new System.Windows.Forms.Label();
      this.m_bluetoothIdTextLabel = new System.Windows.Forms.Label();
      this.m_firmwareVersionTextLabel = new System.Windows.Forms.Label();
      this.m_remoteSettingsGroupBox.SuspendLayout();
      this.m_detailsGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_updateAllButton
      // 
      this.m_updateAllButton.AccessibleDescription = resources.GetString("m_updateAllButton.AccessibleDescription");
      this.m_updateAllButton.AccessibleName = resources.GetString("m_updateAllButton.AccessibleName");
      this.m_updateAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_updateAllButton.Anchor")));
      this.m_updateAllButton.BackColor = System.Drawing.SystemColors.Control;
      this.m_updateAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_updateAllButton.BackgroundImage")));
      this.m_updateAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_updateAllButton.Dock")));
      this.m_updateAllButton.Enabled = ((bool)(resources.GetObject("m_updateAllButton.Enabled")));
      this.m_updateAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_updateAllButton.FlatStyle")));
      this.m_updateAllButton.Font = ((System.Drawing.Font)(resources.GetObject("m_updateAllButton.Font")));
      this.helpProvider.SetHelpKeyword(this.m_updateAllButton, resources.GetString("m_updateAllButton.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_updateAllButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_updateAllButton.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_updateAllButton, resources.GetString("m_updateAllButton.HelpString"));
      this.m_updateAllButton.Image = ((System.Drawing.Image)(resources.GetObject("m_updateAllButton.Image")));
      this.m_updateAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateAllButton.ImageAlign")));
      this.m_updateAllButton.ImageIndex = ((int)(resources.GetObject("m_updateAllButton.ImageIndex")));
      this.m_updateAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_updateAllButton.ImeMode")));
      this.m_updateAllButton.Location = ((System.Drawing.Point)(resources.GetObject("m_updateAllButton.Location")));
      this.m_updateAllButton.Name = "m_updateAllButton";
      this.m_updateAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_updateAllButton.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_updateAllButton, ((bool)(resources.GetObject("m_updateAllButton.ShowHelp"))));
      this.m_updateAllButton.Size = ((System.Drawing.Size)(resources.GetObject("m_updateAllButton.Size")));
      this.m_updateAllButton.TabIndex = ((int)(resources.GetObject("m_updateAllButton.TabIndex")));
      this.m_updateAllButton.Text = resources.GetString("m_updateAllButton.Text");
      this.m_updateAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateAllButton.TextAlign")));
      this.m_updateAllButton.Visible = ((bool)(resources.GetObject("m_updateAllButton.Visible")));
      this.m_updateAllButton.Click += new System.EventHandler(this.OnClickRestoreDefaults);
      // 
      // m_remoteSettingsLabel
      // 
      this.m_remoteSettingsLabel.AccessibleDescription = resources.GetString("m_remoteSettingsLabel.AccessibleDescription");
      this.m_remoteSettingsLabel.AccessibleName = resources.GetString("m_remoteSettingsLabel.AccessibleName");
      this.m_remoteSettingsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_remoteSettingsLabel.Anchor")));
      this.m_remoteSettingsLabel.AutoSize = ((bool)(resources.GetObject("m_remoteSettingsLabel.AutoSize")));
      this.m_remoteSettingsLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_remoteSettingsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_remoteSettingsLabel.Dock")));
      this.m_remoteSettingsLabel.Enabled = ((bool)(resources.GetObject("m_remoteSettingsLabel.Enabled")));
      this.m_remoteSettingsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_remoteSettingsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_remoteSettingsLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.m_remoteSettingsLabel, resources.GetString("m_remoteSettingsLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_remoteSettingsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_remoteSettingsLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_remoteSettingsLabel, resources.GetString("m_remoteSettingsLabel.HelpString"));
      this.m_remoteSettingsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_remoteSettingsLabel.Image")));
      this.m_remoteSettingsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_remoteSettingsLabel.ImageAlign")));
      this.m_remoteSettingsLabel.ImageIndex = ((int)(resources.GetObject("m_remoteSettingsLabel.ImageIndex")));
      this.m_remoteSettingsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_remoteSettingsLabel.ImeMode")));
      this.m_remoteSettingsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_remoteSettingsLabel.Location")));
      this.m_remoteSettingsLabel.Name = "m_remoteSettingsLabel";
      this.m_remoteSettingsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_remoteSettingsLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_remoteSettingsLabel, ((bool)(resources.GetObject("m_remoteSettingsLabel.ShowHelp"))));
      this.m_remoteSettingsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_remoteSettingsLabel.Size")));
      this.m_remoteSettingsLabel.TabIndex = ((int)(resources.GetObject("m_remoteSettingsLabel.TabIndex")));
      this.m_remoteSettingsLabel.Text = resources.GetString("m_remoteSettingsLabel.Text");
      this.m_remoteSettingsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_remoteSettingsLabel.TextAlign")));
      this.m_remoteSettingsLabel.Visible = ((bool)(resources.GetObject("m_remoteSettingsLabel.Visible")));
      // 
      // m_inactiveTimeOffLabel
      // 
      this.m_inactiveTimeOffLabel.AccessibleDescription = resources.GetString("m_inactiveTimeOffLabel.AccessibleDescription");
      this.m_inactiveTimeOffLabel.AccessibleName = resources.GetString("m_inactiveTimeOffLabel.AccessibleName");
      this.m_inactiveTimeOffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_inactiveTimeOffLabel.Anchor")));
      this.m_inactiveTimeOffLabel.AutoSize = ((bool)(resources.GetObject("m_inactiveTimeOffLabel.AutoSize")));
      this.m_inactiveTimeOffLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_inactiveTimeOffLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_inactiveTimeOffLabel.Dock")));
      this.m_inactiveTimeOffLabel.Enabled = ((bool)(resources.GetObject("m_inactiveTimeOffLabel.Enabled")));
      this.m_inactiveTimeOffLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_inactiveTimeOffLabel.Font")));
      this.m_inactiveTimeOffLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_inactiveTimeOffLabel, resources.GetString("m_inactiveTimeOffLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_inactiveTimeOffLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_inactiveTimeOffLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_inactiveTimeOffLabel, resources.GetString("m_inactiveTimeOffLabel.HelpString"));
      this.m_inactiveTimeOffLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_inactiveTimeOffLabel.Image")));
      this.m_inactiveTimeOffLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_inactiveTimeOffLabel.ImageAlign")));
      this.m_inactiveTimeOffLabel.ImageIndex = ((int)(resources.GetObject("m_inactiveTimeOffLabel.ImageIndex")));
      this.m_inactiveTimeOffLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_inactiveTimeOffLabel.ImeMode")));
      this.m_inactiveTimeOffLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_inactiveTimeOffLabel.Location")));
      this.m_inactiveTimeOffLabel.Name = "m_inactiveTimeOffLabel";
      this.m_inactiveTimeOffLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_inactiveTimeOffLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_inactiveTimeOffLabel, ((bool)(resources.GetObject("m_inactiveTimeOffLabel.ShowHelp"))));
      this.m_inactiveTimeOffLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_inactiveTimeOffLabel.Size")));
      this.m_inactiveTimeOffLabel.TabIndex = ((int)(resources.GetObject("m_inactiveTimeOffLabel.TabIndex")));
      this.m_inactiveTimeOffLabel.Text = resources.GetString("m_inactiveTimeOffLabel.Text");
      this.m_inactiveTimeOffLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_inactiveTimeOffLabel.TextAlign")));
      this.m_inactiveTimeOffLabel.UseMnemonic = false;
      this.m_inactiveTimeOffLabel.Visible = ((bool)(resources.GetObject("m_inactiveTimeOffLabel.Visible")));
      // 
      // m_backlightTimeOffLabel
      // 
      this.m_backlightTimeOffLabel.AccessibleDescription = resources.GetString("m_backlightTimeOffLabel.AccessibleDescription");
      this.m_backlightTimeOffLabel.AccessibleName = resources.GetString("m_backlightTimeOffLabel.AccessibleName");
      this.m_backlightTimeOffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_backlightTimeOffLabel.Anchor")));
      this.m_backlightTimeOffLabel.AutoSize = ((bool)(resources.GetObject("m_backlightTimeOffLabel.AutoSize")));
      this.m_backlightTimeOffLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_backlightTimeOffLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_backlightTimeOffLabel.Dock")));
      this.m_backlightTimeOffLabel.Enabled = ((bool)(resources.GetObject("m_backlightTimeOffLabel.Enabled")));
      this.m_backlightTimeOffLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_backlightTimeOffLabel.Font")));
      this.m_backlightTimeOffLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_backlightTimeOffLabel, resources.GetString("m_backlightTimeOffLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_backlightTimeOffLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_backlightTimeOffLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_backlightTimeOffLabel, resources.GetString("m_backlightTimeOffLabel.HelpString"));
      this.m_backlightTimeOffLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_backlightTimeOffLabel.Image")));
      this.m_backlightTimeOffLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_backlightTimeOffLabel.ImageAlign")));
      this.m_backlightTimeOffLabel.ImageIndex = ((int)(resources.GetObject("m_backlightTimeOffLabel.ImageIndex")));
      this.m_backlightTimeOffLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_backlightTimeOffLabel.ImeMode")));
      this.m_backlightTimeOffLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_backlightTimeOffLabel.Location")));
      this.m_backlightTimeOffLabel.Name = "m_backlightTimeOffLabel";
      this.m_backlightTimeOffLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_backlightTimeOffLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_backlightTimeOffLabel, ((bool)(resources.GetObject("m_backlightTimeOffLabel.ShowHelp"))));
      this.m_backlightTimeOffLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_backlightTimeOffLabel.Size")));
      this.m_backlightTimeOffLabel.TabIndex = ((int)(resources.GetObject("m_backlightTimeOffLabel.TabIndex")));
      this.m_backlightTimeOffLabel.Text = resources.GetString("m_backlightTimeOffLabel.Text");
      this.m_backlightTimeOffLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_backlightTimeOffLabel.TextAlign")));
      this.m_backlightTimeOffLabel.UseMnemonic = false;
      this.m_backlightTimeOffLabel.Visible = ((bool)(resources.GetObject("m_backlightTimeOffLabel.Visible")));
      // 
      // m_keypadBacklightDurationComboBox
      // 
      this.m_keypadBacklightDurationComboBox.AccessibleDescription = resources.GetString("m_keypadBacklightDurationComboBox.AccessibleDescription");
      this.m_keypadBacklightDurationComboBox.AccessibleName = resources.GetString("m_keypadBacklightDurationComboBox.AccessibleName");
      this.m_keypadBacklightDurationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_keypadBacklightDurationComboBox.Anchor")));
      this.m_keypadBacklightDurationComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_keypadBacklightDurationComboBox.BackgroundImage")));
      this.m_keypadBacklightDurationComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_keypadBacklightDurationComboBox.Dock")));
      this.m_keypadBacklightDurationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_keypadBacklightDurationComboBox.Enabled = ((bool)(resources.GetObject("m_keypadBacklightDurationComboBox.Enabled")));
      this.m_keypadBacklightDurationComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_keypadBacklightDurationComboBox.Font")));
      this.helpProvider.SetHelpKeyword(this.m_keypadBacklightDurationComboBox, resources.GetString("m_keypadBacklightDurationComboBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_keypadBacklightDurationComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_keypadBacklightDurationComboBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_keypadBacklightDurationComboBox, resources.GetString("m_keypadBacklightDurationComboBox.HelpString"));
      this.m_keypadBacklightDurationComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_keypadBacklightDurationComboBox.ImeMode")));
      this.m_keypadBacklightDurationComboBox.IntegralHeight = ((bool)(resources.GetObject("m_keypadBacklightDurationComboBox.IntegralHeight")));
      this.m_keypadBacklightDurationComboBox.ItemHeight = ((int)(resources.GetObject("m_keypadBacklightDurationComboBox.ItemHeight")));
      this.m_keypadBacklightDurationComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_keypadBacklightDurationComboBox.Location")));
      this.m_keypadBacklightDurationComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_keypadBacklightDurationComboBox.MaxDropDownItems")));
      this.m_keypadBacklightDurationComboBox.MaxLength = ((int)(resources.GetObject("m_keypadBacklightDurationComboBox.MaxLength")));
      this.m_keypadBacklightDurationComboBox.Name = "m_keypadBacklightDurationComboBox";
      this.m_keypadBacklightDurationComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_keypadBacklightDurationComboBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_keypadBacklightDurationComboBox, ((bool)(resources.GetObject("m_keypadBacklightDurationComboBox.ShowHelp"))));
      this.m_keypadBacklightDurationComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_keypadBacklightDurationComboBox.Size")));
      this.m_keypadBacklightDurationComboBox.TabIndex = ((int)(resources.GetObject("m_keypadBacklightDurationComboBox.TabIndex")));
      this.m_keypadBacklightDurationComboBox.Text = resources.GetString("m_keypadBacklightDurationComboBox.Text");
      this.m_keypadBacklightDurationComboBox.Visible = ((bool)(resources.GetObject("m_keypadBacklightDurationComboBox.Visible")));
      // 
      // m_sleepTimeoutComboBox
      // 
      this.m_sleepTimeoutComboBox.AccessibleDescription = resources.GetString("m_sleepTimeoutComboBox.AccessibleDescription");
      this.m_sleepTimeoutComboBox.AccessibleName = resources.GetString("m_sleepTimeoutComboBox.AccessibleName");
      this.m_sleepTimeoutComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sleepTimeoutComboBox.Anchor")));
      this.m_sleepTimeoutComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_sleepTimeoutComboBox.BackgroundImage")));
      this.m_sleepTimeoutComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sleepTimeoutComboBox.Dock")));
      this.m_sleepTimeoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_sleepTimeoutComboBox.Enabled = ((bool)(resources.GetObject("m_sleepTimeoutComboBox.Enabled")));
      this.m_sleepTimeoutComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_sleepTimeoutComboBox.Font")));
      this.helpProvider.SetHelpKeyword(this.m_sleepTimeoutComboBox, resources.GetString("m_sleepTimeoutComboBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_sleepTimeoutComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_sleepTimeoutComboBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_sleepTimeoutComboBox, resources.GetString("m_sleepTimeoutComboBox.HelpString"));
      this.m_sleepTimeoutComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sleepTimeoutComboBox.ImeMode")));
      this.m_sleepTimeoutComboBox.IntegralHeight = ((bool)(resources.GetObject("m_sleepTimeoutComboBox.IntegralHeight")));
      this.m_sleepTimeoutComboBox.ItemHeight = ((int)(resources.GetObject("m_sleepTimeoutComboBox.ItemHeight")));
      this.m_sleepTimeoutComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_sleepTimeoutComboBox.Location")));
      this.m_sleepTimeoutComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_sleepTimeoutComboBox.MaxDropDownItems")));
      this.m_sleepTimeoutComboBox.MaxLength = ((int)(resources.GetObject("m_sleepTimeoutComboBox.MaxLength")));
      this.m_sleepTimeoutComboBox.Name = "m_sleepTimeoutComboBox";
      this.m_sleepTimeoutComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sleepTimeoutComboBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_sleepTimeoutComboBox, ((bool)(resources.GetObject("m_sleepTimeoutComboBox.ShowHelp"))));
      this.m_sleepTimeoutComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_sleepTimeoutComboBox.Size")));
      this.m_sleepTimeoutComboBox.TabIndex = ((int)(resources.GetObject("m_sleepTimeoutComboBox.TabIndex")));
      this.m_sleepTimeoutComboBox.Text = resources.GetString("m_sleepTimeoutComboBox.Text");
      this.m_sleepTimeoutComboBox.Visible = ((bool)(resources.GetObject("m_sleepTimeoutComboBox.Visible")));
      // 
      // m_bluetoothIdLabel
      // 
      this.m_bluetoothIdLabel.AccessibleDescription = resources.GetString("m_bluetoothIdLabel.AccessibleDescription");
      this.m_bluetoothIdLabel.AccessibleName = resources.GetString("m_bluetoothIdLabel.AccessibleName");
      this.m_bluetoothIdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_bluetoothIdLabel.Anchor")));
      this.m_bluetoothIdLabel.AutoSize = ((bool)(resources.GetObject("m_bluetoothIdLabel.AutoSize")));
      this.m_bluetoothIdLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_bluetoothIdLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_bluetoothIdLabel.Dock")));
      this.m_bluetoothIdLabel.Enabled = ((bool)(resources.GetObject("m_bluetoothIdLabel.Enabled")));
      this.m_bluetoothIdLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_bluetoothIdLabel.Font")));
      this.m_bluetoothIdLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_bluetoothIdLabel, resources.GetString("m_bluetoothIdLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_bluetoothIdLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_bluetoothIdLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_bluetoothIdLabel, resources.GetString("m_bluetoothIdLabel.HelpString"));
      this.m_bluetoothIdLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_bluetoothIdLabel.Image")));
      this.m_bluetoothIdLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_bluetoothIdLabel.ImageAlign")));
      this.m_bluetoothIdLabel.ImageIndex = ((int)(resources.GetObject("m_bluetoothIdLabel.ImageIndex")));
      this.m_bluetoothIdLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_bluetoothIdLabel.ImeMode")));
      this.m_bluetoothIdLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_bluetoothIdLabel.Location")));
      this.m_bluetoothIdLabel.Name = "m_bluetoothIdLabel";
      this.m_bluetoothIdLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_bluetoothIdLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_bluetoothIdLabel, ((bool)(resources.GetObject("m_bluetoothIdLabel.ShowHelp"))));
      this.m_bluetoothIdLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_bluetoothIdLabel.Size")));
      this.m_bluetoothIdLabel.TabIndex = ((int)(resources.GetObject("m_bluetoothIdLabel.TabIndex")));
      this.m_bluetoothIdLabel.Text = resources.GetString("m_bluetoothIdLabel.Text");
      this.m_bluetoothIdLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_bluetoothIdLabel.TextAlign")));
      this.m_bluetoothIdLabel.UseMnemonic = false;
      this.m_bluetoothIdLabel.Visible = ((bool)(resources.GetObject("m_bluetoothIdLabel.Visible")));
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
      this.m_versionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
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
      this.m_versionLabel.UseMnemonic = false;
      this.m_versionLabel.Visible = ((bool)(resources.GetObject("m_versionLabel.Visible")));
      // 
      // m_batteryLevelLabel
      // 
      this.m_batteryLevelLabel.AccessibleDescription = resources.GetString("m_batteryLevelLabel.AccessibleDescription");
      this.m_batteryLevelLabel.AccessibleName = resources.GetString("m_batteryLevelLabel.AccessibleName");
      this.m_batteryLevelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_batteryLevelLabel.Anchor")));
      this.m_batteryLevelLabel.AutoSize = ((bool)(resources.GetObject("m_batteryLevelLabel.AutoSize")));
      this.m_batteryLevelLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_batteryLevelLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_batteryLevelLabel.Dock")));
      this.m_batteryLevelLabel.Enabled = ((bool)(resources.GetObject("m_batteryLevelLabel.Enabled")));
      this.m_batteryLevelLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_batteryLevelLabel.Font")));
      this.m_batteryLevelLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_batteryLevelLabel, resources.GetString("m_batteryLevelLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_batteryLevelLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_batteryLevelLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_batteryLevelLabel, resources.GetString("m_batteryLevelLabel.HelpString"));
      this.m_batteryLevelLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_batteryLevelLabel.Image")));
      this.m_batteryLevelLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_batteryLevelLabel.ImageAlign")));
      this.m_batteryLevelLabel.ImageIndex = ((int)(resources.GetObject("m_batteryLevelLabel.ImageIndex")));
      this.m_batteryLevelLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_batteryLevelLabel.ImeMode")));
      this.m_batteryLevelLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_batteryLevelLabel.Location")));
      this.m_batteryLevelLabel.Name = "m_batteryLevelLabel";
      this.m_batteryLevelLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_batteryLevelLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_batteryLevelLabel, ((bool)(resources.GetObject("m_batteryLevelLabel.ShowHelp"))));
      this.m_batteryLevelLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_batteryLevelLabel.Size")));
      this.m_batteryLevelLabel.TabIndex = ((int)(resources.GetObject("m_batteryLevelLabel.TabIndex")));
      this.m_batteryLevelLabel.Text = resources.GetString("m_batteryLevelLabel.Text");
      this.m_batteryLevelLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_batteryLevelLabel.TextAlign")));
      this.m_batteryLevelLabel.UseMnemonic = false;
      this.m_batteryLevelLabel.Visible = ((bool)(resources.GetObject("m_batteryLevelLabel.Visible")));
      // 
      // m_batteryLevelProgressBar
      // 
      this.m_batteryLevelProgressBar.AccessibleDescription = resources.GetString("m_batteryLevelProgressBar.AccessibleDescription");
      this.m_batteryLevelProgressBar.AccessibleName = resources.GetString("m_batteryLevelProgressBar.AccessibleName");
      this.m_batteryLevelProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_batteryLevelProgressBar.Anchor")));
      this.m_batteryLevelProgressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_batteryLevelProgressBar.BackgroundImage")));
      this.m_batteryLevelProgressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_batteryLevelProgressBar.Dock")));
      this.m_batteryLevelProgressBar.Enabled = ((bool)(resources.GetObject("m_batteryLevelProgressBar.Enabled")));
      this.m_batteryLevelProgressBar.Font = ((System.Drawing.Font)(resources.GetObject("m_batteryLevelProgressBar.Font")));
      this.helpProvider.SetHelpKeyword(this.m_batteryLevelProgressBar, resources.GetString("m_batteryLevelProgressBar.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_batteryLevelProgressBar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_batteryLevelProgressBar.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_batteryLevelProgressBar, resources.GetString("m_batteryLevelProgressBar.HelpString"));
      this.m_batteryLevelProgressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_batteryLevelProgressBar.ImeMode")));
      this.m_batteryLevelProgressBar.Location = ((System.Drawing.Point)(resources.GetObject("m_batteryLevelProgressBar.Location")));
      this.m_batteryLevelProgressBar.Maximum = 4;
      this.m_batteryLevelProgressBar.Name = "m_batteryLevelProgressBar";
      this.m_batteryLevelProgressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_batteryLevelProgressBar.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_batteryLevelProgressBar, ((bool)(resources.GetObject("m_batteryLevelProgressBar.ShowHelp"))));
      this.m_batteryLevelProgressBar.Size = ((System.Drawing.Size)(resources.GetObject("m_batteryLevelProgressBar.Size")));
      this.m_batteryLevelProgressBar.Step = 1;
      this.m_batteryLevelProgressBar.TabIndex = ((int)(resources.GetObject("m_batteryLevelProgressBar.TabIndex")));
      this.m_batteryLevelProgressBar.Text = resources.GetString("m_batteryLevelProgressBar.Text");
      this.m_batteryLevelProgressBar.Visible = ((bool)(resources.GetObject("m_batteryLevelProgressBar.Visible")));
      // 
      // m_remoteSettingsGroupBox
      // 
      this.m_remoteSettingsGroupBox.AccessibleDescription = resources.GetString("m_remoteSettingsGroupBox.AccessibleDescription");
      this.m_remoteSettingsGroupBox.AccessibleName = resources.GetString("m_remoteSettingsGroupBox.AccessibleName");
      this.m_remoteSettingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_remoteSettingsGroupBox.Anchor")));
      this.m_remoteSettingsGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_remoteSettingsGroupBox.BackgroundImage")));
      this.m_remoteSettingsGroupBox.Controls.Add(this.m_lcdDisplayLightDurationComboBox);
      this.m_remoteSettingsGroupBox.Controls.Add(this.m_LCDDisplyTimeOffLabel);
      this.m_remoteSettingsGroupBox.Controls.Add(this.m_sleepTimeoutComboBox);
      this.m_remoteSettingsGroupBox.Controls.Add(this.m_inactiveTimeOffLabel);
      this.m_remoteSettingsGroupBox.Controls.Add(this.m_backlightTimeOffLabel);
      this.m_remoteSettingsGroupBox.Controls.Add(this.m_keypadBacklightDurationComboBox);
      this.m_remoteSettingsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_remoteSettingsGroupBox.Dock")));
      this.m_remoteSettingsGroupBox.Enabled = ((bool)(resources.GetObject("m_remoteSettingsGroupBox.Enabled")));
      this.m_remoteSettingsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
      this.m_remoteSettingsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_remoteSettingsGroupBox.Font")));
      this.helpProvider.SetHelpKeyword(this.m_remoteSettingsGroupBox, resources.GetString("m_remoteSettingsGroupBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_remoteSettingsGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_remoteSettingsGroupBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_remoteSettingsGroupBox, resources.GetString("m_remoteSettingsGroupBox.HelpString"));
      this.m_remoteSettingsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_remoteSettingsGroupBox.ImeMode")));
      this.m_remoteSettingsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_remoteSettingsGroupBox.Location")));
      this.m_remoteSettingsGroupBox.Name = "m_remoteSettingsGroupBox";
      this.m_remoteSettingsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_remoteSettingsGroupBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_remoteSettingsGroupBox, ((bool)(resources.GetObject("m_remoteSettingsGroupBox.ShowHelp"))));
      this.m_remoteSettingsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_remoteSettingsGroupBox.Size")));
      this.m_remoteSettingsGroupBox.TabIndex = ((int)(resources.GetObject("m_remoteSettingsGroupBox.TabIndex")));
      this.m_remoteSettingsGroupBox.TabStop = false;
      this.m_remoteSettingsGroupBox.Text = resources.GetString("m_remoteSettingsGroupBox.Text");
      this.m_remoteSettingsGroupBox.Visible = ((bool)(resources.GetObject("m_remoteSettingsGroupBox.Visible")));
      // 
      // m_lcdDisplayLightDurationComboBox
      // 
      this.m_lcdDisplayLightDurationComboBox.AccessibleDescription = resources.GetString("m_lcdDisplayLightDurationComboBox.AccessibleDescription");
      this.m_lcdDisplayLightDurationComboBox.AccessibleName = resources.GetString("m_lcdDisplayLightDurationComboBox.AccessibleName");
      this.m_lcdDisplayLightDurationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Anchor")));
      this.m_lcdDisplayLightDurationComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lcdDisplayLightDurationComboBox.BackgroundImage")));
      this.m_lcdDisplayLightDurationComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Dock")));
      this.m_lcdDisplayLightDurationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_lcdDisplayLightDurationComboBox.Enabled = ((bool)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Enabled")));
      this.m_lcdDisplayLightDurationComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Font")));
      this.helpProvider.SetHelpKeyword(this.m_lcdDisplayLightDurationComboBox, resources.GetString("m_lcdDisplayLightDurationComboBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_lcdDisplayLightDurationComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_lcdDisplayLightDurationComboBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_lcdDisplayLightDurationComboBox, resources.GetString("m_lcdDisplayLightDurationComboBox.HelpString"));
      this.m_lcdDisplayLightDurationComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lcdDisplayLightDurationComboBox.ImeMode")));
      this.m_lcdDisplayLightDurationComboBox.IntegralHeight = ((bool)(resources.GetObject("m_lcdDisplayLightDurationComboBox.IntegralHeight")));
      this.m_lcdDisplayLightDurationComboBox.ItemHeight = ((int)(resources.GetObject("m_lcdDisplayLightDurationComboBox.ItemHeight")));
      this.m_lcdDisplayLightDurationComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Location")));
      this.m_lcdDisplayLightDurationComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_lcdDisplayLightDurationComboBox.MaxDropDownItems")));
      this.m_lcdDisplayLightDurationComboBox.MaxLength = ((int)(resources.GetObject("m_lcdDisplayLightDurationComboBox.MaxLength")));
      this.m_lcdDisplayLightDurationComboBox.Name = "m_lcdDisplayLightDurationComboBox";
      this.m_lcdDisplayLightDurationComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lcdDisplayLightDurationComboBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_lcdDisplayLightDurationComboBox, ((bool)(resources.GetObject("m_lcdDisplayLightDurationComboBox.ShowHelp"))));
      this.m_lcdDisplayLightDurationComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Size")));
      this.m_lcdDisplayLightDurationComboBox.TabIndex = ((int)(resources.GetObject("m_lcdDisplayLightDurationComboBox.TabIndex")));
      this.m_lcdDisplayLightDurationComboBox.Text = resources.GetString("m_lcdDisplayLightDurationComboBox.Text");
      this.m_lcdDisplayLightDurationComboBox.Visible = ((bool)(resources.GetObject("m_lcdDisplayLightDurationComboBox.Visible")));
      // 
      // m_LCDDisplyTimeOffLabel
      // 
      this.m_LCDDisplyTimeOffLabel.AccessibleDescription = resources.GetString("m_LCDDisplyTimeOffLabel.AccessibleDescription");
      this.m_LCDDisplyTimeOffLabel.AccessibleName = resources.GetString("m_LCDDisplyTimeOffLabel.AccessibleName");
      this.m_LCDDisplyTimeOffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_LCDDisplyTimeOffLabel.Anchor")));
      this.m_LCDDisplyTimeOffLabel.AutoSize = ((bool)(resources.GetObject("m_LCDDisplyTimeOffLabel.AutoSize")));
      this.m_LCDDisplyTimeOffLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_LCDDisplyTimeOffLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_LCDDisplyTimeOffLabel.Dock")));
      this.m_LCDDisplyTimeOffLabel.Enabled = ((bool)(resources.GetObject("m_LCDDisplyTimeOffLabel.Enabled")));
      this.m_LCDDisplyTimeOffLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_LCDDisplyTimeOffLabel.Font")));
      this.m_LCDDisplyTimeOffLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_LCDDisplyTimeOffLabel, resources.GetString("m_LCDDisplyTimeOffLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_LCDDisplyTimeOffLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_LCDDisplyTimeOffLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_LCDDisplyTimeOffLabel, resources.GetString("m_LCDDisplyTimeOffLabel.HelpString"));
      this.m_LCDDisplyTimeOffLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_LCDDisplyTimeOffLabel.Image")));
      this.m_LCDDisplyTimeOffLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_LCDDisplyTimeOffLabel.ImageAlign")));
      this.m_LCDDisplyTimeOffLabel.ImageIndex = ((int)(resources.GetObject("m_LCDDisplyTimeOffLabel.ImageIndex")));
      this.m_LCDDisplyTimeOffLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_LCDDisplyTimeOffLabel.ImeMode")));
      this.m_LCDDisplyTimeOffLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_LCDDisplyTimeOffLabel.Location")));
      this.m_LCDDisplyTimeOffLabel.Name = "m_LCDDisplyTimeOffLabel";
      this.m_LCDDisplyTimeOffLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_LCDDisplyTimeOffLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_LCDDisplyTimeOffLabel, ((bool)(resources.GetObject("m_LCDDisplyTimeOffLabel.ShowHelp"))));
      this.m_LCDDisplyTimeOffLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_LCDDisplyTimeOffLabel.Size")));
      this.m_LCDDisplyTimeOffLabel.TabIndex = ((int)(resources.GetObject("m_LCDDisplyTimeOffLabel.TabIndex")));
      this.m_LCDDisplyTimeOffLabel.Text = resources.GetString("m_LCDDisplyTimeOffLabel.Text");
      this.m_LCDDisplyTimeOffLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_LCDDisplyTimeOffLabel.TextAlign")));
      this.m_LCDDisplyTimeOffLabel.UseMnemonic = false;
      this.m_LCDDisplyTimeOffLabel.Visible = ((bool)(resources.GetObject("m_LCDDisplyTimeOffLabel.Visible")));
      // 
      // m_detailsGroupBox
      // 
      this.m_detailsGroupBox.AccessibleDescription = resources.GetString("m_detailsGroupBox.AccessibleDescription");
      this.m_detailsGroupBox.AccessibleName = resources.GetString("m_detailsGroupBox.AccessibleName");
      this.m_detailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_detailsGroupBox.Anchor")));
      this.m_detailsGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_detailsGroupBox.BackgroundImage")));
      this.m_detailsGroupBox.Controls.Add(this.lblMessageDeviceNotConnected);
      this.m_detailsGroupBox.Controls.Add(this.m_bluetoothIdTextLabel);
      this.m_detailsGroupBox.Controls.Add(this.m_firmwareVersionTextLabel);
      this.m_detailsGroupBox.Controls.Add(this.m_bluetoothIdLabel);
      this.m_detailsGroupBox.Controls.Add(this.m_versionLabel);
      this.m_detailsGroupBox.Controls.Add(this.m_batteryLevelProgressBar);
      this.m_detailsGroupBox.Controls.Add(this.m_batteryLevelLabel);
      this.m_detailsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_detailsGroupBox.Dock")));
      this.m_detailsGroupBox.Enabled = ((bool)(resources.GetObject("m_detailsGroupBox.Enabled")));
      this.m_detailsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
      this.m_detailsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_detailsGroupBox.Font")));
      this.helpProvider.SetHelpKeyword(this.m_detailsGroupBox, resources.GetString("m_detailsGroupBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_detailsGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_detailsGroupBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_detailsGroupBox, resources.GetString("m_detailsGroupBox.HelpString"));
      this.m_detailsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_detailsGroupBox.ImeMode")));
      this.m_detailsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_detailsGroupBox.Location")));
      this.m_detailsGroupBox.Name = "m_detailsGroupBox";
      this.m_detailsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_detailsGroupBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_detailsGroupBox, ((bool)(resources.GetObject("m_detailsGroupBox.ShowHelp"))));
      this.m_detailsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_detailsGroupBox.Size")));
      this.m_detailsGroupBox.TabIndex = ((int)(resources.GetObject("m_detailsGroupBox.TabIndex")));
      this.m_detailsGroupBox.TabStop = false;
      this.m_detailsGroupBox.Text = resources.GetString("m_detailsGroupBox.Text");
      this.m_detailsGroupBox.Visible = ((bool)(resources.GetObject("m_detailsGroupBox.Visible")));
      // 
      // lblMessageDeviceNotConnected
      // 
      this.lblMessageDeviceNotConnected.AccessibleDescription = resources.GetString("lblMessageDeviceNotConnected.AccessibleDescription");
      this.lblMessageDeviceNotConnected.AccessibleName = resources.GetString("lblMessageDeviceNotConnected.AccessibleName");
      this.lblMessageDeviceNotConnected.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMessageDeviceNotConnected.Anchor")));
      this.lblMessageDeviceNotConnected.AutoSize = ((bool)(resources.GetObject("lblMessageDeviceNotConnected.AutoSize")));
      this.lblMessageDeviceNotConnected.BackColor = System.Drawing.SystemColors.Control;
      this.lblMessageDeviceNotConnected.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMessageDeviceNotConnected.Dock")));
      this.lblMessageDeviceNotConnected.Enabled = ((bool)(resources.GetObject("lblMessageDeviceNotConnected.Enabled")));
      this.lblMessageDeviceNotConnected.Font = ((System.Drawing.Font)(resources.GetObject("lblMessageDeviceNotConnected.Font")));
      this.helpProvider.SetHelpKeyword(this.lblMessageDeviceNotConnected, resources.GetString("lblMessageDeviceNotConnected.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.lblMessageDeviceNotConnected, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblMessageDeviceNotConnected.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.lblMessageDeviceNotConnected, resources.GetString("lblMessageDeviceNotConnected.HelpString"));
      this.lblMessageDeviceNotConnected.Image = ((System.Drawing.Image)(resources.GetObject("lblMessageDeviceNotConnected.Image")));
      this.lblMessageDeviceNotConnected.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMessageDeviceNotConnected.ImageAlign")));
      this.lblMessageDeviceNotConnected.ImageIndex = ((int)(resources.GetObject("lblMessageDeviceNotConnected.ImageIndex")));
      this.lblMessageDeviceNotConnected.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMessageDeviceNotConnected.ImeMode")));
      this.lblMessageDeviceNotConnected.Location = ((System.Drawing.Point)(resources.GetObject("lblMessageDeviceNotConnected.Location")));
      this.lblMessageDeviceNotConnected.Name = "lblMessageDeviceNotConnected";
      this.lblMessageDeviceNotConnected.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMessageDeviceNotConnected.RightToLeft")));
      this.helpProvider.SetShowHelp(this.lblMessageDeviceNotConnected, ((bool)(resources.GetObject("lblMessageDeviceNotConnected.ShowHelp"))));
      this.lblMessageDeviceNotConnected.Size = ((System.Drawing.Size)(resources.GetObject("lblMessageDeviceNotConnected.Size")));
      this.lblMessageDeviceNotConnected.TabIndex = ((int)(resources.GetObject("lblMessageDeviceNotConnected.TabIndex")));
      this.lblMessageDeviceNotConnected.Text = resources.GetString("lblMessageDeviceNotConnected.Text");
      this.lblMessageDeviceNotConnected.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMessageDeviceNotConnected.TextAlign")));
      this.lblMessageDeviceNotConnected.Visible = ((bool)(resources.GetObject("lblMessageDeviceNotConnected.Visible")));
      // 
      // m_bluetoothIdTextLabel
      // 
      this.m_bluetoothIdTextLabel.AccessibleDescription = resources.GetString("m_bluetoothIdTextLabel.AccessibleDescription");
      this.m_bluetoothIdTextLabel.AccessibleName = resources.GetString("m_bluetoothIdTextLabel.AccessibleName");
      this.m_bluetoothIdTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_bluetoothIdTextLabel.Anchor")));
      this.m_bluetoothIdTextLabel.AutoSize = ((bool)(resources.GetObject("m_bluetoothIdTextLabel.AutoSize")));
      this.m_bluetoothIdTextLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_bluetoothIdTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_bluetoothIdTextLabel.Dock")));
      this.m_bluetoothIdTextLabel.Enabled = ((bool)(resources.GetObject("m_bluetoothIdTextLabel.Enabled")));
      this.m_bluetoothIdTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_bluetoothIdTextLabel.Font")));
      this.m_bluetoothIdTextLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_bluetoothIdTextLabel, resources.GetString("m_bluetoothIdTextLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_bluetoothIdTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_bluetoothIdTextLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_bluetoothIdTextLabel, resources.GetString("m_bluetoothIdTextLabel.HelpString"));
      this.m_bluetoothIdTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_bluetoothIdTextLabel.Image")));
      this.m_bluetoothIdTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_bluetoothIdTextLabel.ImageAlign")));
      this.m_bluetoothIdTextLabel.ImageIndex = ((int)(resources.GetObject("m_bluetoothIdTextLabel.ImageIndex")));
      this.m_bluetoothIdTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_bluetoothIdTextLabel.ImeMode")));
      this.m_bluetoothIdTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_bluetoothIdTextLabel.Location")));
      this.m_bluetoothIdTextLabel.Name = "m_bluetoothIdTextLabel";
      this.m_bluetoothIdTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_bluetoothIdTextLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_bluetoothIdTextLabel, ((bool)(resources.GetObject("m_bluetoothIdTextLabel.ShowHelp"))));
      this.m_bluetoothIdTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_bluetoothIdTextLabel.Size")));
      this.m_bluetoothIdTextLabel.TabIndex = ((int)(resources.GetObject("m_bluetoothIdTextLabel.TabIndex")));
      this.m_bluetoothIdTextLabel.Text = resources.GetString("m_bluetoothIdTextLabel.Text");
      this.m_bluetoothIdTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_bluetoothIdTextLabel.TextAlign")));
      this.m_bluetoothIdTextLabel.Visible = ((bool)(resources.GetObject("m_bluetoothIdTextLabel.Visible")));
      // 
      // m_firmwareVersionTextLabel
      // 
      this.m_firmwareVersionTextLabel.AccessibleDescription = resources.GetString("m_firmwareVersionTextLabel.AccessibleDescription");
      this.m_firmwareVersionTextLabel.AccessibleName = resources.GetString("m_firmwareVersionTextLabel.AccessibleName");
      this.m_firmwareVersionTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_firmwareVersionTextLabel.Anchor")));
      this.m_firmwareVersionTextLabel.AutoSize = ((bool)(resources.GetObject("m_firmwareVersionTextLabel.AutoSize")));
      this.m_firmwareVersionTextLabel.BackColor = System.Drawing.SystemColors.Control;
      this.m_firmwareVersionTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_firmwareVersionTextLabel.Dock")));
      this.m_firmwareVersionTextLabel.Enabled = ((bool)(resources.GetObject("m_firmwareVersionTextLabel.Enabled")));
      this.m_firmwareVersionTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_firmwareVersionTextLabel.Font")));
      this.m_firmwareVersionTextLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.m_firmwareVersionTextLabel, resources.GetString("m_firmwareVersionTextLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.m_firmwareVersionTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_firmwareVersionTextLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.m_firmwareVersionTextLabel, resources.GetString("m_firmwareVersionTextLabel.HelpString"));
      this.m_firmwareVersionTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_firmwareVersionTextLabel.Image")));
      this.m_firmwareVersionTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_firmwareVersionTextLabel.ImageAlign")));
      this.m_firmwareVersionTextLabel.ImageIndex = ((int)(resources.GetObject("m_firmwareVersionTextLabel.ImageIndex")));
      this.m_firmwareVersionTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_firmwareVersionTextLabel.ImeMode")));
      this.m_firmwareVersionTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_firmwareVersionTextLabel.Location")));
      this.m_firmwareVersionTextLabel.Name = "m_firmwareVersionTextLabel";
      this.m_firmwareVersionTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_firmwareVersionTextLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.m_firmwareVersionTextLabel, ((bool)(resources.GetObject("m_firmwareVersionTextLabel.ShowHelp"))));
      this.m_firmwareVersionTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_firmwareVersionTextLabel.Size")));
      this.m_firmwareVersionTextLabel.TabIndex = ((int)(resources.GetObject("m_firmwareVersionTextLabel.TabIndex")));
      this.m_firmwareVersionTextLabel.Text = resources.GetString("m_firmwareVersionTextLabel.Text");
      this.m_firmwareVersionTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_firmwareVersionTextLabel.TextAlign")));
      this.m_firmwareVersionTextLabel.Visible = ((bool)(resources.GetObject("m_firmwareVersionTextLabel.Visible")));
      // 
      // MediaRemoteConfigurationView
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.m_detailsGroupBox);
      this.Controls.Add(this.m_remoteSettingsLabel);
      this.Controls.Add(this.m_remoteSettingsGroupBox);
      this.Controls.Add(this.m_updateAllButton);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "MediaRemoteConfigurationView";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.Text = resources.GetString("$this.Text");
      this.Load += new System.EventHandler(this.OnLoad);
      this.m_remoteSettingsGroupBox.ResumeLayout(false);
      this.m_detailsGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    
    /// <summary>
    /// Runs each time the page is shown. The order matters: combo selections are loaded first, then
    /// controlLoaded is set, and only then is the connection UI refreshed.
    /// InitConnectionDependentControls does nothing while controlLoaded is false.
    /// </summary>
    public override void OnEnter()
    {
      base.OnEnter();
      // Without a configuration there is nothing to edit or save, so the three combos are
      // disabled. The change subscription is added only here; OnLeave removes it.
      if( m_mediaRemoteDeviceConfiguration != null )
      {
        m_mediaRemoteDeviceConfiguration.MediaRemoteDeviceConfigurationChanged += new MediaRemoteDeviceConfigurationEventHandler( this.OnMediaRemoteDeviceConfigurationChanged );
        m_keypadBacklightDurationComboBox.Enabled = true;
        m_lcdDisplayLightDurationComboBox.Enabled = true;
        m_sleepTimeoutComboBox.Enabled = true;
      }
      else
      {
        m_keypadBacklightDurationComboBox.Enabled = false;
        m_lcdDisplayLightDurationComboBox.Enabled = false;
        m_sleepTimeoutComboBox.Enabled = false;
      }
      SetKeypadBacklightComboBoxSelection();
      SetLcdDisplayLightDurationComboBoxSelection();
      SetSleepTimeoutComboBoxSelection();
      
      controlLoaded = true;
      
      // Reading IsConnected may throw DeviceNotAvailableException. The page then keeps its current
      // connection UI.
      try
      {
        if( m_device != null )
        {
          UpdateMediaRemoteUi(m_device.IsConnected);
        }    
      }
      catch( DeviceNotAvailableException )
      {
      }
    }

    /// <summary>
    /// Clearing controlLoaded first stops later connect or disconnect events from changing the
    /// hidden page's controls.
    /// </summary>
    public override void OnLeave()
    {
      controlLoaded = false;
      
      if( m_mediaRemoteDeviceConfiguration != null )
      {
        // Everything inside the lock runs under the configuration's SyncRoot, so the unsubscribe
        // and the write-back happen as one step for anyone else taking that lock. The handler is
        // removed before writing, so change events raised by these writes no longer reach this
        // view. Each value is written back only when its combo has a selection that differs from it.
        lock( m_mediaRemoteDeviceConfiguration.SyncRoot )
        {
          m_mediaRemoteDeviceConfiguration.MediaRemoteDeviceConfigurationChanged -= new MediaRemoteDeviceConfigurationEventHandler( this.OnMediaRemoteDeviceConfigurationChanged );
          if( m_keypadBacklightDurationComboBox.SelectedItem != null && m_mediaRemoteDeviceConfiguration.KeypadBacklight != this.KeypadBacklight )
          {
            m_mediaRemoteDeviceConfiguration.KeypadBacklight = this.KeypadBacklight;
          }
          if( m_sleepTimeoutComboBox.SelectedItem != null && m_mediaRemoteDeviceConfiguration.SleepTimeout != this.SleepTimeout )
          {
            m_mediaRemoteDeviceConfiguration.SleepTimeout = this.SleepTimeout;
          }
          if( m_lcdDisplayLightDurationComboBox.SelectedItem != null && m_mediaRemoteDeviceConfiguration.LcdDisplayLightDuration != this.LcdDisplayLightDuration )
          {
            m_mediaRemoteDeviceConfiguration.LcdDisplayLightDuration = this.LcdDisplayLightDuration;
          }
        }
      }
      base.OnLeave();
    }

    /// <summary>
    /// Abort clears controlLoaded and ends the subscription of OnEnter. Combo values are not
    /// written back, so unsaved edits are dropped.
    /// </summary>
    public override void OnAbort()
    {
      controlLoaded = false;
      if( m_mediaRemoteDeviceConfiguration != null )
      {
        m_mediaRemoteDeviceConfiguration.MediaRemoteDeviceConfigurationChanged -= new MediaRemoteDeviceConfigurationEventHandler( this.OnMediaRemoteDeviceConfigurationChanged );
      }
      base.OnAbort();
    }

    public override System.Drawing.Icon GetImage()
    {
      return Resources.MediaRemoteIcon;
    }
    
    /// <summary>
    /// This changes only the combo selections. The defaults reach the configuration later, in
    /// OnLeave. Nothing happens when no configuration is set.
    /// </summary>
    private void SetDefaults()
    {
      if( m_mediaRemoteDeviceConfiguration == null )
      {
        return;
      }

      this.KeypadBacklight       = m_mediaRemoteDeviceConfiguration.DefaultKeypadBacklight;
      this.LcdDisplayLightDuration     = m_mediaRemoteDeviceConfiguration.DefaultLcdDisplayLightDuration;
      this.SleepTimeout        = m_mediaRemoteDeviceConfiguration.DefaultSleepTimeout;
    }

    /// <summary>
    /// The rule is: the "not connected" message and the detail controls are never visible together.
    /// The restore-defaults button is enabled only while a configuration exists.
    /// </summary>
    private void InitConnectionDependentControls(
      bool isMediaRemoteConnected )
    {
      if( !controlLoaded )
      {
        return;
      }
      
      lblMessageDeviceNotConnected.Visible   = !isMediaRemoteConnected;

      m_batteryLevelLabel.Visible        = isMediaRemoteConnected;
      m_versionLabel.Visible             = isMediaRemoteConnected;
      m_bluetoothIdLabel.Visible          = isMediaRemoteConnected;
      m_batteryLevelProgressBar.Visible  = isMediaRemoteConnected;
      m_firmwareVersionTextLabel.Visible = isMediaRemoteConnected;
      m_bluetoothIdTextLabel.Visible      = isMediaRemoteConnected;

      m_updateAllButton.Enabled          = m_mediaRemoteDeviceConfiguration != null;
    }

    /// <summary>
    /// DeviceNotAvailableException from reading the firmware version or Id is swallowed. In that
    /// case the labels keep their earlier text.
    /// </summary>
    private void UpdateMediaRemoteUi( bool connected )
    {
      Log.MethodEntry( connected, controlLoaded );
      try
      {
        InitConnectionDependentControls(connected);
        if( connected )
        {
          // Version
          m_firmwareVersionTextLabel.Text = m_device.FirmwareVersion.ToString();
          
          // Id
          m_bluetoothIdTextLabel.Text     = m_device.Id.ToString();

          // Battery
          SetBatteryLevel();
        }
      }
      catch( DeviceNotAvailableException )
      {
      }
    } 

    /// <summary>
    /// The bar has Maximum 4 and Step 1, so BatteryLevel must fall in 0..4. ProgressBar.Value
    /// throws ArgumentOutOfRangeException outside its Minimum..Maximum range. For example, a level
    /// of 2 draws the bar half full.
    /// </summary>
    private void SetBatteryLevel()
    {
      if( m_device == null )
      {
        return;
      }

      try
      {
        IMediaRemoteDevice FM1Device = m_device.ClientLayer as IMediaRemoteDevice;
        if( FM1Device != null && FM1Device.DeviceCapabilities != null )
        {
          int batteryLevel = FM1Device.DeviceCapabilities.BatteryLevel;
             
          // Refresh repaints right away rather than waiting for the next paint message.
          m_batteryLevelProgressBar.Value = batteryLevel;
          m_batteryLevelProgressBar.Refresh();
        }
      }
      catch( DeviceNotAvailableException )
      {
      }
    }

    /// <summary>
    /// The order added here is the order shown in the list. Each Tag string is what the
    /// KeypadBacklight property compares against the configuration value. The same applies to the
    /// other two Fill methods.
    /// </summary>
    private void FillKeypadBacklightComboBox()
    {
      m_keypadBacklightDurationComboBox.Items.Clear();
      
      m_keypadBacklightDurationComboBox.Items.Add(new ItemEx( Resources.NeverOnKeypadBacklight, "NeverOnKeypadBacklight" ));
      m_keypadBacklightDurationComboBox.Items.Add(new ItemEx( Resources.OneMinuteKeypadBacklight, "OneMinuteKeypadBacklight" ));
      m_keypadBacklightDurationComboBox.Items.Add(new ItemEx( Resources.TwoMinutesKeypadBacklight, "TwoMinutesKeypadBacklight" ));
      m_keypadBacklightDurationComboBox.Items.Add(new ItemEx( Resources.FiveMinutesKeypadBacklight, "FiveMinutesKeypadBacklight" ));
      m_keypadBacklightDurationComboBox.Items.Add(new ItemEx( Resources.AlwaysOnKeypadBacklight, "AlwaysOnKeypadBacklight" ));
    }

    /// <summary>
    /// If the configuration value matches no Tag, the current selection is left unchanged.
    /// </summary>
    private void SetKeypadBacklightComboBoxSelection()
    {
      if( m_mediaRemoteDeviceConfiguration != null )
      {
        KeypadBacklight  = m_mediaRemoteDeviceConfiguration.KeypadBacklight;
      }
    }
    
    private void FillLcdDisplayLightDurationComboBox()
    {
      m_lcdDisplayLightDurationComboBox.Items.Clear();
      
      m_lcdDisplayLightDurationComboBox.Items.Add(new ItemEx( Resources.OneMinuteLcdDisplayLight, "OneMinuteLcdDisplayLight" ));
      m_lcdDisplayLightDurationComboBox.Items.Add(new ItemEx( Resources.TwoMinutesLcdDisplayLight, "TwoMinutesLcdDisplayLight" ));
      m_lcdDisplayLightDurationComboBox.Items.Add(new ItemEx( Resources.FiveMinutesLcdDisplayLight, "FiveMinutesLcdDisplayLight" ));
      m_lcdDisplayLightDurationComboBox.Items.Add(new ItemEx( Resources.TenMinutesLcdDisplayLight, "TenMinutesLcdDisplayLight" ));
      m_lcdDisplayLightDurationComboBox.Items.Add(new ItemEx( Resources.TwentyMinutesLcdDisplayLight, "TwentyMinutesLcdDisplayLight" ));
      m_lcdDisplayLightDurationComboBox.Items.Add(new ItemEx( Resources.AlwaysOnLcdDisplayLight, "AlwaysOnLcdDisplayLight" ));
    }

    private void SetLcdDisplayLightDurationComboBoxSelection()
    {
      if( m_mediaRemoteDeviceConfiguration != null )
      {
        LcdDisplayLightDuration      = m_mediaRemoteDeviceConfiguration.LcdDisplayLightDuration;
      }
    }
    
    private void FillSleepTimeoutComboBox()
    {
      m_sleepTimeoutComboBox.Items.Clear();
      
      m_sleepTimeoutComboBox.Items.Add(new ItemEx( Resources.TenMinutesSleepTimeout, "TenMinutesSleepTimeout" ));
      m_sleepTimeoutComboBox.Items.Add(new ItemEx( Resources.TwentyMinutesSleepTimeout, "TwentyMinutesSleepTimeout" ));
      m_sleepTimeoutComboBox.Items.Add(new ItemEx( Resources.ThirtyMinutesSleepTimeout, "ThirtyMinutesSleepTimeout" ));
      m_sleepTimeoutComboBox.Items.Add(new ItemEx( Resources.SixtyMinutesSleepTimeout, "SixtyMinutesSleepTimeout" ));
      m_sleepTimeoutComboBox.Items.Add(new ItemEx( Resources.AlwaysOnSleepTimeout, "AlwaysOnSleepTimeout" ));
    }

    private void SetSleepTimeoutComboBoxSelection()
    {
      if( m_mediaRemoteDeviceConfiguration != null )
      {
        SleepTimeout        = m_mediaRemoteDeviceConfiguration.SleepTimeout;
      }
    }

    /// <summary>
    /// The getter returns the selected item's Tag. It needs a selection, since SelectedItem is null
    /// when nothing is selected.
    /// </summary>
    private string KeypadBacklight
    {
      get
      {
        return (m_keypadBacklightDurationComboBox.SelectedItem as ItemEx).Tag as string;
      }
      // The first item whose Tag equals the value is selected. When no Tag matches, the selection
      // stays as it was. The same rule holds for LcdDisplayLightDuration and SleepTimeout.
      set
      {
        foreach( ItemEx item in m_keypadBacklightDurationComboBox.Items )
        {
          if( (item.Tag as string) == value )
          {
            m_keypadBacklightDurationComboBox.SelectedItem = item;
            break;
          }
        }
      }
    }

    private string LcdDisplayLightDuration
    {
      get
      {
        return (m_lcdDisplayLightDurationComboBox.SelectedItem as ItemEx).Tag as string;
      }
      set
      {
        foreach( ItemEx item in m_lcdDisplayLightDurationComboBox.Items )
        {
          if( (item.Tag as string) == value )
          {
            m_lcdDisplayLightDurationComboBox.SelectedItem = item;
            break;
          }
        }
      }
    }

    private string SleepTimeout
    {
      get
      {
        return (m_sleepTimeoutComboBox.SelectedItem as ItemEx).Tag as string;
      }
      set
      {
        foreach( ItemEx item in m_sleepTimeoutComboBox.Items )
        {
          if( (item.Tag as string) == value )
          {
            m_sleepTimeoutComboBox.SelectedItem = item;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribing happens on Load, not in the constructor, so the page's window handle exists
    /// before any device event handler calls BeginInvoke.
    /// </summary>
    private void OnLoad(object sender, System.EventArgs e)
    {
      EventReceiver.Get( ((IDeviceEngine)StreamPointEngine.Instance).DeviceManager ).Subscribe( new EventHandler(this.OnDeviceManagerSubscribe) );
    }
    private void OnClickRestoreDefaults(object sender, System.EventArgs e)
    {
      SetDefaults();
    }
    /// <summary>
    /// These events may arrive on a thread other than the UI thread. BeginInvoke queues the
    /// selection update on the control's own thread without blocking the sender. More than one
    /// branch can fire if e.Type matches more than one test.
    /// </summary>
    private void OnMediaRemoteDeviceConfigurationChanged( object sender, MediaRemoteDeviceConfigurationEventArgs e )
    {
      if( e.Type == typeof(KeypadBacklight) )
      {
        BeginInvoke(new Calbelia.Delegates.Void(this.SetKeypadBacklightComboBoxSelection));
      }
      if( e.Type == typeof(LcdDisplayLightDuration) )
      {
        BeginInvoke(new Calbelia.Delegates.Void(this.SetLcdDisplayLightDurationComboBoxSelection));
      }

      if( e.Type == typeof(SleepTimeout) )
      {
        BeginInvoke(new Calbelia.Delegates.Void(this.SetSleepTimeoutComboBoxSelection));
      }
    }
    
    /// <summary>
    /// This queues the battery update on the UI thread, for the same reason as the configuration
    /// handler.
    /// </summary>
    private void OnDeviceCapabilitiesChanged( object sender, System.EventArgs e )
    {
      BeginInvoke(new Calbelia.Delegates.Void(this.SetBatteryLevel));
    }

    private void OnDeviceManagerSubscribe( object sender, System.EventArgs args )
    {
      IDeviceManager deviceManager = sender as IDeviceManager;

      EventReceiver eventReceiver = EventReceiver.Get( deviceManager );
      eventReceiver.SubscribeEvent( (int)DeviceManagerEvent.NewDevice, new EventHandler( this.OnNewDevice ) );
    }

    /// <summary>
    /// Only devices that implement INavigator are adopted. A later matching device replaces both
    /// m_device and the configuration. The configuration taken here is used from the next OnEnter
    /// onward.
    /// </summary>
    private void OnNewDevice( object sender, System.EventArgs args )
    {
      Calbelia.StreamPoint.IO.IDevice device = (args as NewDeviceArgs).Device;

      if( device is INavigator )
      {
        m_device = device;
        m_mediaRemoteDeviceConfiguration = ((Calbelia.StreamPoint.Device.Core.IDevice)(m_device.ClientLayer as IMediaRemoteDevice)).Configuration as MediaRemoteDeviceConfiguration;
        EventReceiver.Get( device ).Subscribe( new EventHandler( this.OnDeviceSubscribe ) );
      }
    }

    /// <summary>
    /// Connect and disconnect handlers are registered with this view as the owner passed to
    /// SubscribeEvent. Dispose releases them through EventReceiver.Close.
    /// </summary>
    private void OnDeviceSubscribe( object sender, System.EventArgs args )
    {
      Calbelia.StreamPoint.IO.IDevice device = sender as Calbelia.StreamPoint.IO.IDevice;
    
      EventReceiver eventReceiver = EventReceiver.Get( device );
      eventReceiver.SubscribeEvent( (int)DeviceEvent.Connected, new EventHandler( this.OnDeviceConnected ), true, this );
      eventReceiver.SubscribeEvent( (int)DeviceEvent.Disconnected, new EventHandler( this.OnDeviceDisconnected ), true, this );
    }

    /// <summary>
    /// The UI is refreshed before subscribing to capability changes. That way the first battery
    /// value shows even if no capability event follows.
    /// </summary>
    private void OnDeviceConnected( object sender, System.EventArgs args )
    {
      UpdateMediaRemoteUi(true);
      (m_device.ClientLayer as IMediaRemoteDevice).DeviceCapabilitiesChanged += new DeviceCapabilitiesChangedEventHandler( this.OnDeviceCapabilitiesChanged );
    }

    /// <summary>
    /// Unsubscribing on disconnect keeps a later reconnect from adding a second handler.
    /// </summary>
    private void OnDeviceDisconnected( object sender, System.EventArgs args )
    {
      UpdateMediaRemoteUi(false);
      (m_device.ClientLayer as IMediaRemoteDevice).DeviceCapabilitiesChanged -= new DeviceCapabilitiesChangedEventHandler( this.OnDeviceCapabilitiesChanged );
    }
  }  
}

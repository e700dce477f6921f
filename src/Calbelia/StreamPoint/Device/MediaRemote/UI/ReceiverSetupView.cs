/*
 * Shows a wizard page that reports whether a device connection has been seen and, once connected,
 * lets the user edit the location name of the matching audio output. Loading the page subscribes
 * to the device manager, and each new gateway then gets Paired, Connected and Disconnected
 * handlers. The connect and disconnect handlers store the device and the flag in shared fields
 * before calling UpdateUi. The name text box's Tag holds the audio output found for the device.
 * Validating the box pushes a changed name through the sound controller, while leaving the page
 * writes the text into the Tag's output directly.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
   using System;
   using System.Drawing;
   using System.ComponentModel;
   using System.Resources;
   using System.Windows.Forms;

   using Calbelia.Diagnostics.Log;
   using Calbelia.Runtime.Remoting;

   using Calbelia.StreamPoint.Core;
   using Calbelia.StreamPoint.IO;
   using Calbelia.StreamPoint.Source.Engine;
   using IAudioOutput = Calbelia.StreamPoint.Source.Engine.IAudioOutput;

   internal class ReceiverSetupView : HardwareSetupView   
   {
      
      [NonSerialized] static Log Log           = new Log();
      
      protected System.Windows.Forms.Label     m_nameLabel;
      protected System.Windows.Forms.TextBox   m_nameTextBox;

      private   System.Windows.Forms.Button    btnTroubleshoot;
      protected System.Windows.Forms.Label     m_message2Label;

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      private ISoundController m_soundController;
      private bool             m_connected;
      private IDevice          m_device;
   
      /// <summary>
      /// Next is allowed from the start, so the page does not block the wizard while no device is
      /// connected.
      /// </summary>
      public ReceiverSetupView( ISoundController soundController ) 
      {
         InitializeComponent();
         m_commandPanel.CanGoNext = true;
         m_soundController = soundController;
         m_connected  = false;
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

            // EventReceiver.Close receives this view, which is the same object given as the last
            // argument of the per-device subscriptions in OnDeviceSubscribe.
            EventReceiver.Close(this);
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
         ResourceManager resources = new System.Resources.ResourceManager(typeof(ReceiverSetupView));
         this.m_nameLabel = new System.Windows.Forms.Label();
         this.m_nameTextBox = new System.Windows.Forms.TextBox();
         this.btnTroubleshoot = new System.Windows.Forms.Button();
         this.m_message2Label = new System.Windows.Forms.Label();
         this.m_statusGroupBox.SuspendLayout();
         this.m_commandPanelGroupBox.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_message3Label
         // 
         this.m_message3Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message3Label.Location")));
         this.m_message3Label.Name = "m_message3Label";
         this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
         this.m_message3Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message3Label.Size")));
         this.m_message3Label.TabIndex = ((int)(resources.GetObject("m_message3Label.TabIndex")));
         this.m_message3Label.Text = resources.GetString("m_message3Label.Text");
         // 
         // m_statusPictureBox
         // 
         this.m_statusPictureBox.Name = "m_statusPictureBox";
         this.helpProvider.SetShowHelp(this.m_statusPictureBox, ((bool)(resources.GetObject("m_statusPictureBox.ShowHelp"))));
         // 
         // m_statusMessageLabel
         // 
         this.m_statusMessageLabel.Name = "m_statusMessageLabel";
         this.helpProvider.SetShowHelp(this.m_statusMessageLabel, ((bool)(resources.GetObject("m_statusMessageLabel.ShowHelp"))));
         // 
         // m_statusGroupBox
         // 
         this.m_statusGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.m_nameLabel,
                                                                                       this.m_nameTextBox});
         this.m_statusGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_statusGroupBox.Location")));
         this.m_statusGroupBox.Name = "m_statusGroupBox";
         this.helpProvider.SetShowHelp(this.m_statusGroupBox, ((bool)(resources.GetObject("m_statusGroupBox.ShowHelp"))));
         this.m_statusGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_statusGroupBox.Size")));
         this.m_statusGroupBox.Controls.SetChildIndex(this.m_statusPictureBox, 0);
         this.m_statusGroupBox.Controls.SetChildIndex(this.m_statusMessageLabel, 0);
         this.m_statusGroupBox.Controls.SetChildIndex(this.m_nameTextBox, 0);
         this.m_statusGroupBox.Controls.SetChildIndex(this.m_nameLabel, 0);
         // 
         // m_messageLabel
         // 
         this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
         this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
         this.m_messageLabel.Name = "m_messageLabel";
         this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
         this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
         this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
         // 
         // m_wizardPictureBox
         // 
         this.m_wizardPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.Image")));
         this.m_wizardPictureBox.Name = "m_wizardPictureBox";
         this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
         // 
         // m_titleLabel
         // 
         this.m_titleLabel.Name = "m_titleLabel";
         this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
         this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
         // 
         // m_commandPanelGroupBox
         // 
         this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
         this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
         // 
         // m_commandPanel
         // 
         this.m_commandPanel.Name = "m_commandPanel";
         this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
         // 
         // m_nameLabel
         // 
         this.m_nameLabel.AccessibleDescription = resources.GetString("m_nameLabel.AccessibleDescription");
         this.m_nameLabel.AccessibleName = resources.GetString("m_nameLabel.AccessibleName");
         this.m_nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_nameLabel.Anchor")));
         this.m_nameLabel.AutoSize = ((bool)(resources.GetObject("m_nameLabel.AutoSize")));
         this.m_nameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_nameLabel.Dock")));
         this.m_nameLabel.Enabled = ((bool)(resources.GetObject("m_nameLabel.Enabled")));
         this.m_nameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_nameLabel.Font")));
         this.helpProvider.SetHelpKeyword(this.m_nameLabel, resources.GetString("m_nameLabel.HelpKeyword"));
         this.helpProvider.SetHelpNavigator(this.m_nameLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_nameLabel.HelpNavigator"))));
         this.helpProvider.SetHelpString(this.m_nameLabel, resources.GetString("m_nameLabel.HelpString"));
         this.m_nameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_nameLabel.Image")));
         this.m_nameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nameLabel.ImageAlign")));
         this.m_nameLabel.ImageIndex = ((int)(resources.GetObject("m_nameLabel.ImageIndex")));
         this.m_nameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_nameLabel.ImeMode")));
         this.m_nameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_nameLabel.Location")));
         this.m_nameLabel.Name = "m_nameLabel";
         this.m_nameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_nameLabel.RightToLeft")));
         this.helpProvider.SetShowHelp(this.m_nameLabel, ((bool)(resources.GetObject("m_nameLabel.ShowHelp"))));
         this.m_nameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_nameLabel.Size")));
         this.m_nameLabel.TabIndex = ((int)(resources.GetObject("m_nameLabel.TabIndex")));
         this.m_nameLabel.Text = resources.GetString("m_nameLabel.Text");
         this.m_nameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nameLabel.TextAlign")));
         this.m_nameLabel.Visible = ((bool)(resources.GetObject("m_nameLabel.Visible")));
         // 
         // m_nameTextBox
         // 
         this.m_nameTextBox.AccessibleDescription = resources.GetString("m_nameTextBox.AccessibleDescription");
         this.m_nameTextBox.AccessibleName = resources.GetString("m_nameTextBox.AccessibleName");
         this.m_nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_nameTextBox.Anchor")));
         this.m_nameTextBox.AutoSize = ((bool)(resources.GetObject("m_nameTextBox.AutoSize")));
         this.m_nameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_nameTextBox.BackgroundImage")));
         this.m_nameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_nameTextBox.Dock")));
         this.m_nameTextBox.Enabled = ((bool)(resources.GetObject("m_nameTextBox.Enabled")));
         this.m_nameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_nameTextBox.Font")));
         this.helpProvider.SetHelpKeyword(this.m_nameTextBox, resources.GetString("m_nameTextBox.HelpKeyword"));
         this.helpProvider.SetHelpNavigator(this.m_nameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_nameTextBox.HelpNavigator"))));
         this.helpProvider.SetHelpString(this.m_nameTextBox, resources.GetString("m_nameTextBox.HelpString"));
         this.m_nameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_nameTextBox.ImeMode")));
         this.m_nameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_nameTextBox.Location")));
         this.m_nameTextBox.MaxLength = ((int)(resources.GetObject("m_nameTextBox.MaxLength")));
         this.m_nameTextBox.Multiline = ((bool)(resources.GetObject("m_nameTextBox.Multiline")));
         this.m_nameTextBox.Name = "m_nameTextBox";
         this.m_nameTextBox.PasswordChar = ((char)(resources.GetObject("m_nameTextBox.PasswordChar")));
         this.m_nameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_nameTextBox.RightToLeft")));
         this.m_nameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_nameTextBox.ScrollBars")));
         this.helpProvider.SetShowHelp(this.m_nameTextBox, ((bool)(resources.GetObject("m_nameTextBox.ShowHelp"))));
         this.m_nameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_nameTextBox.Size")));
         this.m_nameTextBox.TabIndex = ((int)(resources.GetObject("m_nameTextBox.TabIndex")));
         this.m_nameTextBox.Text = resources.GetString("m_nameTextBox.Text");
         this.m_nameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_nameTextBox.TextAlign")));
         this.m_nameTextBox.Visible = ((bool)(resources.GetObject("m_nameTextBox.Visible")));
         this.m_nameTextBox.WordWrap = ((bool)(resources.GetObject("m_nameTextBox.WordWrap")));
         this.m_nameTextBox.Validated += new EventHandler( this.OnRoomRenamed );
         // 
         // btnTroubleshoot
         // 
         this.btnTroubleshoot.AccessibleDescription = resources.GetString("btnTroubleshoot.AccessibleDescription");
         this.btnTroubleshoot.AccessibleName = resources.GetString("btnTroubleshoot.AccessibleName");
         this.btnTroubleshoot.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnTroubleshoot.Anchor")));
         this.btnTroubleshoot.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTroubleshoot.BackgroundImage")));
         this.btnTroubleshoot.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnTroubleshoot.Dock")));
         this.btnTroubleshoot.Enabled = ((bool)(resources.GetObject("btnTroubleshoot.Enabled")));
         this.btnTroubleshoot.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnTroubleshoot.FlatStyle")));
         this.btnTroubleshoot.Font = ((System.Drawing.Font)(resources.GetObject("btnTroubleshoot.Font")));
         this.helpProvider.SetHelpKeyword(this.btnTroubleshoot, resources.GetString("btnTroubleshoot.HelpKeyword"));
         this.helpProvider.SetHelpNavigator(this.btnTroubleshoot, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnTroubleshoot.HelpNavigator"))));
         this.helpProvider.SetHelpString(this.btnTroubleshoot, resources.GetString("btnTroubleshoot.HelpString"));
         this.btnTroubleshoot.Image = ((System.Drawing.Image)(resources.GetObject("btnTroubleshoot.Image")));
         this.btnTroubleshoot.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnTroubleshoot.ImageAlign")));
         this.btnTroubleshoot.ImageIndex = ((int)(resources.GetObject("btnTroubleshoot.ImageIndex")));
         this.btnTroubleshoot.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnTroubleshoot.ImeMode")));
         this.btnTroubleshoot.Location = ((System.Drawing.Point)(resources.GetObject("btnTroubleshoot.Location")));
         this.btnTroubleshoot.Name = "btnTroubleshoot";
         this.btnTroubleshoot.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnTroubleshoot.RightToLeft")));
         this.helpProvider.SetShowHelp(this.btnTroubleshoot, ((bool)(resources.GetObject("btnTroubleshoot.ShowHelp"))));
         this.btnTroubleshoot.Size = ((System.Drawing.Size)(resources.GetObject("btnTroubleshoot.Size")));
         this.btnTroubleshoot.TabIndex = ((int)(resources.GetObject("btnTroubleshoot.TabIndex")));
         this.btnTroubleshoot.Text = resources.GetString("btnTroubleshoot.Text");
         this.btnTroubleshoot.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnTroubleshoot.TextAlign")));
         this.btnTroubleshoot.Visible = ((bool)(resources.GetObject("btnTroubleshoot.Visible")));
         this.btnTroubleshoot.Click += new EventHandler( this.OnClickTroubleshootConnection );
         // 
         // m_message2Label
         // 
         this.m_message2Label.AccessibleDescription = resources.GetString("m_message2Label.AccessibleDescription");
         this.m_message2Label.AccessibleName = resources.GetString("m_message2Label.AccessibleName");
         this.m_message2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message2Label.Anchor")));
         this.m_message2Label.AutoSize = ((bool)(resources.GetObject("m_message2Label.AutoSize")));
         this.m_message2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message2Label.Dock")));
         this.m_message2Label.Enabled = ((bool)(resources.GetObject("m_message2Label.Enabled")));
         this.m_message2Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message2Label.Font")));
         this.helpProvider.SetHelpKeyword(this.m_message2Label, resources.GetString("m_message2Label.HelpKeyword"));
         this.helpProvider.SetHelpNavigator(this.m_message2Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message2Label.HelpNavigator"))));
         this.helpProvider.SetHelpString(this.m_message2Label, resources.GetString("m_message2Label.HelpString"));
         this.m_message2Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message2Label.Image")));
         this.m_message2Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message2Label.ImageAlign")));
         this.m_message2Label.ImageIndex = ((int)(resources.GetObject("m_message2Label.ImageIndex")));
         this.m_message2Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message2Label.ImeMode")));
         this.m_message2Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message2Label.Location")));
         this.m_message2Label.Name = "m_message2Label";
         this.m_message2Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message2Label.RightToLeft")));
         this.helpProvider.SetShowHelp(this.m_message2Label, ((bool)(resources.GetObject("m_message2Label.ShowHelp"))));
         this.m_message2Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message2Label.Size")));
         this.m_message2Label.TabIndex = ((int)(resources.GetObject("m_message2Label.TabIndex")));
         this.m_message2Label.Text = resources.GetString("m_message2Label.Text");
         this.m_message2Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message2Label.TextAlign")));
         this.m_message2Label.Visible = ((bool)(resources.GetObject("m_message2Label.Visible")));
         // 
         // ReceiverSetupView
         // 
         this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
         this.AccessibleName = resources.GetString("$this.AccessibleName");
         this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
         this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
         this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
         this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
         this.Controls.Add(this.m_message2Label);
         this.Controls.Add(this.btnTroubleshoot);
         this.DockPadding.All = 4;
         this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
         this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
         this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
         this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
         this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
         this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
         this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
         this.Name = "ReceiverSetupView";
         this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
         this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
         this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
         this.Load += new EventHandler(this.OnLoad);
         this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
         this.Controls.SetChildIndex(this.m_statusGroupBox, 0);
         this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
         this.Controls.SetChildIndex(this.m_titleLabel, 0);
         this.Controls.SetChildIndex(this.m_message3Label, 0);
         this.Controls.SetChildIndex(this.m_messageLabel, 0);
         this.Controls.SetChildIndex(this.btnTroubleshoot, 0);
         this.Controls.SetChildIndex(this.m_message2Label, 0);
         this.m_statusGroupBox.ResumeLayout(false);
         this.m_commandPanelGroupBox.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      public override void OnEnter()
      {
         base.OnEnter();
         UpdateUi();
      }

      public override void OnLeave()
      {
         base.OnLeave();  
    
         // Tag is set only by GetNewName, so leaving the page before any connection writes
         // nothing. Here the name goes into the output without the NotifyAudioOutputRenamed call
         // that NotifyRoomRenamed makes.
         if ( m_nameTextBox.Tag != null )
         {
            IAudioOutput el = m_nameTextBox.Tag as IAudioOutput;
            el.LocationName = m_nameTextBox.Text;
         }
      }

      private void UpdateUi()
      {
         Log.LogMethodEntry( m_connected.ToString() );                 
                  
         // Both branches use m_device as the last connect or disconnect handler stored it.
         if ( m_connected  )
         {
            UpdateStatus( Resources.ReceiverDetected , HardwareSetupView.HardwareStatus.Connected );
            GetNewName(m_device);
         }
         else
         {
            UpdateStatus( Resources.ReceiverNotDetected, HardwareSetupView.HardwareStatus.NotConnected );        
            HideRoomNameFields();
         }

         // Troubleshooting is offered only while disconnected.
         btnTroubleshoot.Enabled = !m_connected;     
      }

      private void HideRoomNameFields()
      {
         // Moves both fields to a Top past the group box's own height, for example 105 for a
         // 100-pixel box, so as children of that box they sit below its visible area.
         m_nameTextBox.Top = m_statusGroupBox.Height + 5;
         m_nameLabel.Top = m_statusGroupBox.Height + 5;      
      }

      private void GetNewName(IDevice device)
      {
         // A DeviceNotAvailableException is swallowed, so whatever steps finished before it stay
         // in effect.
         try
         {
            if (device == null)
               return;

            if (device.IsDisconnected)
               return; 

            // Places the name fields 8 pixels under the status message, replacing the offset set
            // by HideRoomNameFields.
            m_nameTextBox.Top = m_statusMessageLabel.Top + m_statusMessageLabel.Height + 8;                     
            m_nameLabel.Top = m_statusMessageLabel.Top + m_statusMessageLabel.Height + 8;                     
      
            IAudioOutput el = m_soundController.AudioOutputs.Find(device);
            // Keeps the found output on the text box so OnLeave can write the edited name back.
            m_nameTextBox.Tag = el;      
            m_nameTextBox.Text = el.LocationName;            
         }
         catch (Calbelia.IO.DeviceNotAvailableException)
         {
         }
      }

      private void NotifyRoomRenamed(IDevice device)
      {
         try
         {
            if (device == null)
               return;

             if (device.IsDisconnected)
               return; 

            IAudioOutput el = m_soundController.AudioOutputs.Find(device);

            // Returns without notifying when the text matches the stored name, so validation
            // without an edit causes no rename.
            if ( m_nameTextBox.Text == el.LocationName)
               return;

            el.LocationName = m_nameTextBox.Text;
            m_soundController.NotifyAudioOutputRenamed(el);            
         }
         catch (Calbelia.IO.DeviceNotAvailableException)
         {
         }
         
      }

      private void OnLoad(object sender, EventArgs e)
      {                  
         // Only registers with the device manager here; the NewDevice subscription is made later,
         // in OnDeviceManagerSubscribe.
         EventReceiver.Get( ((IDeviceEngine)StreamPointEngine.Instance).DeviceManager ).Subscribe( new EventHandler( OnDeviceManagerSubscribe ) );      
      }

      private void OnClickTroubleshootConnection(object sender, EventArgs e)
      {
         new AddGatewayDialog().Discover();
      }

      private void OnRoomRenamed(object sender, EventArgs e)
      {
         NotifyRoomRenamed(m_device);         
      }

      private void OnDeviceManagerSubscribe(object sender, EventArgs args)
      {
         IDeviceManager deviceManager = sender as IDeviceManager;      
         EventReceiver er = EventReceiver.Get( deviceManager );
         er.SubscribeEvent( (int)DeviceManagerEvent.NewDevice , new EventHandler( OnNewDevice ) );      
      }

      private void OnNewDevice(object sender, EventArgs args)
      {
         IDevice device = (args as NewDeviceArgs).Device;

         // Only gateways get the Paired, Connected and Disconnected handlers; other new devices
         // are ignored.
         if (device is IGateway )  
         {
            EventReceiver er = EventReceiver.Get( device );
            er.Subscribe(new EventHandler(OnDeviceSubscribe));
         }
      }
      private void OnDeviceSubscribe(object sender, EventArgs args)
      {
         IDevice device = sender as IDevice;
         EventReceiver er = EventReceiver.Get(device);
         er.SubscribeEvent((int)BluetoothEvent.Paired, new EventHandler(OnDevicePaired), true, this);
         er.SubscribeEvent((int)DeviceEvent.Connected, new EventHandler(OnDeviceConnected), true, this);
         er.SubscribeEvent((int)DeviceEvent.Disconnected, new EventHandler(OnDeviceDisconnected), true, this);
      }

      private void OnDevicePaired(object sender, EventArgs args)
      {
         Log.LogMethodEntry();

         IBluetoothSlave slave = sender as IBluetoothSlave;
         slave.Master.Link(slave);

         Log.LogMethodExit();
      }

      private void OnDeviceConnected(object sender, EventArgs args)
      {
         Log.LogMethodEntry();
    
         // The sender becomes the device that UpdateUi, GetNewName and the rename path work on.
         m_device = sender as IDevice;
         m_connected  = true;
         UpdateUi();

         Log.LogMethodExit();
      }

      private void OnDeviceDisconnected(object sender, EventArgs args)
      {
         Log.LogMethodEntry();
    
         m_device = sender as IDevice;        
         m_connected  = false;
         UpdateUi();

         Log.LogMethodExit();
      }
   }
}

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Xml;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Monitor.CustomUI;
using Calbelia.UI.Extensions;

namespace Calbelia.StreamPoint.Monitor {
    /// <summary>
    /// Lets an operator build a prompt for one media remote device, show it, and log the outcome in
    /// responseCollection.
    /// </summary>
    public class PromptBuilderForm : FormBase {

        #region controls
        private System.Windows.Forms.GroupBox gbPrompt;
        private System.Windows.Forms.Label lblFormIds;
        private System.Windows.Forms.Label m_messageLabel;
        private Calbelia.UI.Extensions.SortableListView responseCollection;
        private System.Windows.Forms.ListBox lstFormIds;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Button btnShow;
        private ColumnHeader chTrace;
        private RadioButton rbThisDevice;
        private RadioButton rbAllDevices;
        private Label lblTarget;
        private Label lblTimeout;
        private CheckBox chckInterruptible;
        private NumericUpDown numTimeout;
        private Label lblDevName;
        private Label lblDvName;
        private TextBox txtTitle;
        private Label m_label1;
        #endregion

        #region instance variables
        private IDevice m_device;
        private Calbelia.StreamPoint.Device.MediaRemote.Component m_mediaremote;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region public methods
        /// <summary>
        /// Constructor
        /// </summary>
        protected PromptBuilderForm() {
            InitializeComponent();
        }
        public PromptBuilderForm(IStreamPoint streamPoint, IDevice device)
            : base(streamPoint) {
            InitializeComponent();
            m_streamPoint = streamPoint;
            m_device = device;
            try
            {
                lblDvName.Text = m_device.FriendlyName;
                // The as cast yields null when the client layer is not a media remote device.
                m_mediaremote = m_device.ClientLayer as Calbelia.StreamPoint.Device.MediaRemote.Component;
                ConfigurationBase config = m_mediaremote.Configuration;
                if (config == null)
                {
                    this.Text = "<null>";
                }
                else
                {
                    // The form title is built from the configuration's runtime type name.
                    this.Text = config.GetType().Name + " Prompt Builder";
                    // Setup the available form types
                    PopulatePromptIds(config);

                }
            }
            catch (Calbelia.IO.DeviceNotAvailableException) { } // Just display no info.
        }

        /// <summary>
        /// Dispose the form
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // components is only disposed when it was created and Dispose is called explicitly.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private methods
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PromptBuilderForm));
            this.gbPrompt = new System.Windows.Forms.GroupBox();
            this.m_label1 = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.chckInterruptible = new System.Windows.Forms.CheckBox();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.lblTarget = new System.Windows.Forms.Label();
            this.rbAllDevices = new System.Windows.Forms.RadioButton();
            this.rbThisDevice = new System.Windows.Forms.RadioButton();
            this.lstFormIds = new System.Windows.Forms.ListBox();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.lblFormIds = new System.Windows.Forms.Label();
            this.responseCollection = new Calbelia.UI.Extensions.SortableListView();
            this.chTrace = new System.Windows.Forms.ColumnHeader();
            this.btnShow = new System.Windows.Forms.Button();
            this.lblDevName = new System.Windows.Forms.Label();
            this.lblDvName = new System.Windows.Forms.Label();
            this.gbPrompt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // gbPrompt
            // 
            this.gbPrompt.AccessibleDescription = resources.GetString("gbPrompt.AccessibleDescription");
            this.gbPrompt.AccessibleName = resources.GetString("gbPrompt.AccessibleName");
            this.gbPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbPrompt.Anchor")));
            this.gbPrompt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbPrompt.BackgroundImage")));
            this.gbPrompt.Controls.Add(this.m_label1);
            this.gbPrompt.Controls.Add(this.txtTitle);
            this.gbPrompt.Controls.Add(this.numTimeout);
            this.gbPrompt.Controls.Add(this.chckInterruptible);
            this.gbPrompt.Controls.Add(this.lblTimeout);
            this.gbPrompt.Controls.Add(this.lblTarget);
            this.gbPrompt.Controls.Add(this.rbAllDevices);
            this.gbPrompt.Controls.Add(this.rbThisDevice);
            this.gbPrompt.Controls.Add(this.lstFormIds);
            this.gbPrompt.Controls.Add(this.txtMessage);
            this.gbPrompt.Controls.Add(this.m_messageLabel);
            this.gbPrompt.Controls.Add(this.lblFormIds);
            this.gbPrompt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbPrompt.Dock")));
            this.gbPrompt.Enabled = ((bool)(resources.GetObject("gbPrompt.Enabled")));
            this.gbPrompt.Font = ((System.Drawing.Font)(resources.GetObject("gbPrompt.Font")));
            this.gbPrompt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbPrompt.ImeMode")));
            this.gbPrompt.Location = ((System.Drawing.Point)(resources.GetObject("gbPrompt.Location")));
            this.gbPrompt.Name = "gbPrompt";
            this.gbPrompt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbPrompt.RightToLeft")));
            this.gbPrompt.Size = ((System.Drawing.Size)(resources.GetObject("gbPrompt.Size")));
            this.gbPrompt.TabIndex = ((int)(resources.GetObject("gbPrompt.TabIndex")));
            this.gbPrompt.TabStop = false;
            this.gbPrompt.Text = resources.GetString("gbPrompt.Text");
            this.gbPrompt.Visible = ((bool)(resources.GetObject("gbPrompt.Visible")));
            // 
            // m_label1
            // 
            this.m_label1.AccessibleDescription = resources.GetString("m_label1.AccessibleDescription");
            this.m_label1.AccessibleName = resources.GetString("m_label1.AccessibleName");
            this.m_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_label1.Anchor")));
            this.m_label1.AutoSize = ((bool)(resources.GetObject("m_label1.AutoSize")));
            this.m_label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_label1.Dock")));
            this.m_label1.Enabled = ((bool)(resources.GetObject("m_label1.Enabled")));
            this.m_label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_label1.Font = ((System.Drawing.Font)(resources.GetObject("m_label1.Font")));
            this.m_label1.Image = ((System.Drawing.Image)(resources.GetObject("m_label1.Image")));
            this.m_label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_label1.ImageAlign")));
            this.m_label1.ImageIndex = ((int)(resources.GetObject("m_label1.ImageIndex")));
            this.m_label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_label1.ImeMode")));
            this.m_label1.Location = ((System.Drawing.Point)(resources.GetObject("m_label1.Location")));
            this.m_label1.Name = "m_label1";
            this.m_label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_label1.RightToLeft")));
            this.m_label1.Size = ((System.Drawing.Size)(resources.GetObject("m_label1.Size")));
            this.m_label1.TabIndex = ((int)(resources.GetObject("m_label1.TabIndex")));
            this.m_label1.Text = resources.GetString("m_label1.Text");
            this.m_label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_label1.TextAlign")));
            this.m_label1.Visible = ((bool)(resources.GetObject("m_label1.Visible")));
            // 
            // txtTitle
            // 
            this.txtTitle.AccessibleDescription = resources.GetString("txtTitle.AccessibleDescription");
            this.txtTitle.AccessibleName = resources.GetString("txtTitle.AccessibleName");
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtTitle.Anchor")));
            this.txtTitle.AutoSize = ((bool)(resources.GetObject("txtTitle.AutoSize")));
            this.txtTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtTitle.BackgroundImage")));
            this.txtTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtTitle.Dock")));
            this.txtTitle.Enabled = ((bool)(resources.GetObject("txtTitle.Enabled")));
            this.txtTitle.Font = ((System.Drawing.Font)(resources.GetObject("txtTitle.Font")));
            this.txtTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtTitle.ImeMode")));
            this.txtTitle.Location = ((System.Drawing.Point)(resources.GetObject("txtTitle.Location")));
            this.txtTitle.MaxLength = ((int)(resources.GetObject("txtTitle.MaxLength")));
            this.txtTitle.Multiline = ((bool)(resources.GetObject("txtTitle.Multiline")));
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.PasswordChar = ((char)(resources.GetObject("txtTitle.PasswordChar")));
            this.txtTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtTitle.RightToLeft")));
            this.txtTitle.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtTitle.ScrollBars")));
            this.txtTitle.Size = ((System.Drawing.Size)(resources.GetObject("txtTitle.Size")));
            this.txtTitle.TabIndex = ((int)(resources.GetObject("txtTitle.TabIndex")));
            this.txtTitle.Text = resources.GetString("txtTitle.Text");
            this.txtTitle.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtTitle.TextAlign")));
            this.txtTitle.Visible = ((bool)(resources.GetObject("txtTitle.Visible")));
            this.txtTitle.WordWrap = ((bool)(resources.GetObject("txtTitle.WordWrap")));
            // 
            // numTimeout
            // 
            this.numTimeout.AccessibleDescription = resources.GetString("numTimeout.AccessibleDescription");
            this.numTimeout.AccessibleName = resources.GetString("numTimeout.AccessibleName");
            this.numTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numTimeout.Anchor")));
            this.numTimeout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numTimeout.Dock")));
            this.numTimeout.Enabled = ((bool)(resources.GetObject("numTimeout.Enabled")));
            this.numTimeout.Font = ((System.Drawing.Font)(resources.GetObject("numTimeout.Font")));
            this.numTimeout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numTimeout.ImeMode")));
            this.numTimeout.Location = ((System.Drawing.Point)(resources.GetObject("numTimeout.Location")));
            this.numTimeout.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numTimeout.RightToLeft")));
            this.numTimeout.Size = ((System.Drawing.Size)(resources.GetObject("numTimeout.Size")));
            this.numTimeout.TabIndex = ((int)(resources.GetObject("numTimeout.TabIndex")));
            this.numTimeout.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numTimeout.TextAlign")));
            this.numTimeout.ThousandsSeparator = ((bool)(resources.GetObject("numTimeout.ThousandsSeparator")));
            this.numTimeout.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numTimeout.UpDownAlign")));
            this.numTimeout.Visible = ((bool)(resources.GetObject("numTimeout.Visible")));
            // 
            // chckInterruptible
            // 
            this.chckInterruptible.AccessibleDescription = resources.GetString("chckInterruptible.AccessibleDescription");
            this.chckInterruptible.AccessibleName = resources.GetString("chckInterruptible.AccessibleName");
            this.chckInterruptible.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chckInterruptible.Anchor")));
            this.chckInterruptible.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chckInterruptible.Appearance")));
            this.chckInterruptible.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chckInterruptible.BackgroundImage")));
            this.chckInterruptible.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chckInterruptible.CheckAlign")));
            this.chckInterruptible.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chckInterruptible.Dock")));
            this.chckInterruptible.Enabled = ((bool)(resources.GetObject("chckInterruptible.Enabled")));
            this.chckInterruptible.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chckInterruptible.FlatStyle")));
            this.chckInterruptible.Font = ((System.Drawing.Font)(resources.GetObject("chckInterruptible.Font")));
            this.chckInterruptible.Image = ((System.Drawing.Image)(resources.GetObject("chckInterruptible.Image")));
            this.chckInterruptible.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chckInterruptible.ImageAlign")));
            this.chckInterruptible.ImageIndex = ((int)(resources.GetObject("chckInterruptible.ImageIndex")));
            this.chckInterruptible.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chckInterruptible.ImeMode")));
            this.chckInterruptible.Location = ((System.Drawing.Point)(resources.GetObject("chckInterruptible.Location")));
            this.chckInterruptible.Name = "chckInterruptible";
            this.chckInterruptible.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chckInterruptible.RightToLeft")));
            this.chckInterruptible.Size = ((System.Drawing.Size)(resources.GetObject("chckInterruptible.Size")));
            this.chckInterruptible.TabIndex = ((int)(resources.GetObject("chckInterruptible.TabIndex")));
            this.chckInterruptible.Text = resources.GetString("chckInterruptible.Text");
            this.chckInterruptible.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chckInterruptible.TextAlign")));
            this.chckInterruptible.Visible = ((bool)(resources.GetObject("chckInterruptible.Visible")));
            // 
            // lblTimeout
            // 
            this.lblTimeout.AccessibleDescription = resources.GetString("lblTimeout.AccessibleDescription");
            this.lblTimeout.AccessibleName = resources.GetString("lblTimeout.AccessibleName");
            this.lblTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTimeout.Anchor")));
            this.lblTimeout.AutoSize = ((bool)(resources.GetObject("lblTimeout.AutoSize")));
            this.lblTimeout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTimeout.Dock")));
            this.lblTimeout.Enabled = ((bool)(resources.GetObject("lblTimeout.Enabled")));
            this.lblTimeout.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTimeout.Font = ((System.Drawing.Font)(resources.GetObject("lblTimeout.Font")));
            this.lblTimeout.Image = ((System.Drawing.Image)(resources.GetObject("lblTimeout.Image")));
            this.lblTimeout.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTimeout.ImageAlign")));
            this.lblTimeout.ImageIndex = ((int)(resources.GetObject("lblTimeout.ImageIndex")));
            this.lblTimeout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTimeout.ImeMode")));
            this.lblTimeout.Location = ((System.Drawing.Point)(resources.GetObject("lblTimeout.Location")));
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTimeout.RightToLeft")));
            this.lblTimeout.Size = ((System.Drawing.Size)(resources.GetObject("lblTimeout.Size")));
            this.lblTimeout.TabIndex = ((int)(resources.GetObject("lblTimeout.TabIndex")));
            this.lblTimeout.Text = resources.GetString("lblTimeout.Text");
            this.lblTimeout.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTimeout.TextAlign")));
            this.lblTimeout.Visible = ((bool)(resources.GetObject("lblTimeout.Visible")));
            // 
            // lblTarget
            // 
            this.lblTarget.AccessibleDescription = resources.GetString("lblTarget.AccessibleDescription");
            this.lblTarget.AccessibleName = resources.GetString("lblTarget.AccessibleName");
            this.lblTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTarget.Anchor")));
            this.lblTarget.AutoSize = ((bool)(resources.GetObject("lblTarget.AutoSize")));
            this.lblTarget.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTarget.Dock")));
            this.lblTarget.Enabled = ((bool)(resources.GetObject("lblTarget.Enabled")));
            this.lblTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTarget.Font = ((System.Drawing.Font)(resources.GetObject("lblTarget.Font")));
            this.lblTarget.Image = ((System.Drawing.Image)(resources.GetObject("lblTarget.Image")));
            this.lblTarget.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTarget.ImageAlign")));
            this.lblTarget.ImageIndex = ((int)(resources.GetObject("lblTarget.ImageIndex")));
            this.lblTarget.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTarget.ImeMode")));
            this.lblTarget.Location = ((System.Drawing.Point)(resources.GetObject("lblTarget.Location")));
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTarget.RightToLeft")));
            this.lblTarget.Size = ((System.Drawing.Size)(resources.GetObject("lblTarget.Size")));
            this.lblTarget.TabIndex = ((int)(resources.GetObject("lblTarget.TabIndex")));
            this.lblTarget.Text = resources.GetString("lblTarget.Text");
            this.lblTarget.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTarget.TextAlign")));
            this.lblTarget.Visible = ((bool)(resources.GetObject("lblTarget.Visible")));
            // 
            // rbAllDevices
            // 
            this.rbAllDevices.AccessibleDescription = resources.GetString("rbAllDevices.AccessibleDescription");
            this.rbAllDevices.AccessibleName = resources.GetString("rbAllDevices.AccessibleName");
            this.rbAllDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbAllDevices.Anchor")));
            this.rbAllDevices.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbAllDevices.Appearance")));
            this.rbAllDevices.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbAllDevices.BackgroundImage")));
            this.rbAllDevices.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbAllDevices.CheckAlign")));
            this.rbAllDevices.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbAllDevices.Dock")));
            this.rbAllDevices.Enabled = ((bool)(resources.GetObject("rbAllDevices.Enabled")));
            this.rbAllDevices.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbAllDevices.FlatStyle")));
            this.rbAllDevices.Font = ((System.Drawing.Font)(resources.GetObject("rbAllDevices.Font")));
            this.rbAllDevices.Image = ((System.Drawing.Image)(resources.GetObject("rbAllDevices.Image")));
            this.rbAllDevices.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbAllDevices.ImageAlign")));
            this.rbAllDevices.ImageIndex = ((int)(resources.GetObject("rbAllDevices.ImageIndex")));
            this.rbAllDevices.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbAllDevices.ImeMode")));
            this.rbAllDevices.Location = ((System.Drawing.Point)(resources.GetObject("rbAllDevices.Location")));
            this.rbAllDevices.Name = "rbAllDevices";
            this.rbAllDevices.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbAllDevices.RightToLeft")));
            this.rbAllDevices.Size = ((System.Drawing.Size)(resources.GetObject("rbAllDevices.Size")));
            this.rbAllDevices.TabIndex = ((int)(resources.GetObject("rbAllDevices.TabIndex")));
            this.rbAllDevices.Text = resources.GetString("rbAllDevices.Text");
            this.rbAllDevices.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbAllDevices.TextAlign")));
            this.rbAllDevices.Visible = ((bool)(resources.GetObject("rbAllDevices.Visible")));
            this.rbAllDevices.CheckedChanged += new System.EventHandler(this.rbAllDevices_CheckedChanged);
            // 
            // rbThisDevice
            // 
            this.rbThisDevice.AccessibleDescription = resources.GetString("rbThisDevice.AccessibleDescription");
            this.rbThisDevice.AccessibleName = resources.GetString("rbThisDevice.AccessibleName");
            this.rbThisDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbThisDevice.Anchor")));
            this.rbThisDevice.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbThisDevice.Appearance")));
            this.rbThisDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbThisDevice.BackgroundImage")));
            this.rbThisDevice.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbThisDevice.CheckAlign")));
            this.rbThisDevice.Checked = true;
            this.rbThisDevice.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbThisDevice.Dock")));
            this.rbThisDevice.Enabled = ((bool)(resources.GetObject("rbThisDevice.Enabled")));
            this.rbThisDevice.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbThisDevice.FlatStyle")));
            this.rbThisDevice.Font = ((System.Drawing.Font)(resources.GetObject("rbThisDevice.Font")));
            this.rbThisDevice.Image = ((System.Drawing.Image)(resources.GetObject("rbThisDevice.Image")));
            this.rbThisDevice.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbThisDevice.ImageAlign")));
            this.rbThisDevice.ImageIndex = ((int)(resources.GetObject("rbThisDevice.ImageIndex")));
            this.rbThisDevice.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbThisDevice.ImeMode")));
            this.rbThisDevice.Location = ((System.Drawing.Point)(resources.GetObject("rbThisDevice.Location")));
            this.rbThisDevice.Name = "rbThisDevice";
            this.rbThisDevice.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbThisDevice.RightToLeft")));
            this.rbThisDevice.Size = ((System.Drawing.Size)(resources.GetObject("rbThisDevice.Size")));
            this.rbThisDevice.TabIndex = ((int)(resources.GetObject("rbThisDevice.TabIndex")));
            this.rbThisDevice.TabStop = true;
            this.rbThisDevice.Text = resources.GetString("rbThisDevice.Text");
            this.rbThisDevice.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbThisDevice.TextAlign")));
            this.rbThisDevice.Visible = ((bool)(resources.GetObject("rbThisDevice.Visible")));
            this.rbThisDevice.CheckedChanged += new System.EventHandler(this.rbThisDevice_CheckedChanged);
            // 
            // lstFormIds
            // 
            this.lstFormIds.AccessibleDescription = resources.GetString("lstFormIds.AccessibleDescription");
            this.lstFormIds.AccessibleName = resources.GetString("lstFormIds.AccessibleName");
            this.lstFormIds.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lstFormIds.Anchor")));
            this.lstFormIds.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lstFormIds.BackgroundImage")));
            this.lstFormIds.ColumnWidth = ((int)(resources.GetObject("lstFormIds.ColumnWidth")));
            this.lstFormIds.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lstFormIds.Dock")));
            this.lstFormIds.Enabled = ((bool)(resources.GetObject("lstFormIds.Enabled")));
            this.lstFormIds.Font = ((System.Drawing.Font)(resources.GetObject("lstFormIds.Font")));
            this.lstFormIds.HorizontalExtent = ((int)(resources.GetObject("lstFormIds.HorizontalExtent")));
            this.lstFormIds.HorizontalScrollbar = ((bool)(resources.GetObject("lstFormIds.HorizontalScrollbar")));
            this.lstFormIds.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lstFormIds.ImeMode")));
            this.lstFormIds.IntegralHeight = ((bool)(resources.GetObject("lstFormIds.IntegralHeight")));
            this.lstFormIds.ItemHeight = ((int)(resources.GetObject("lstFormIds.ItemHeight")));
            this.lstFormIds.Location = ((System.Drawing.Point)(resources.GetObject("lstFormIds.Location")));
            this.lstFormIds.Name = "lstFormIds";
            this.lstFormIds.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lstFormIds.RightToLeft")));
            this.lstFormIds.ScrollAlwaysVisible = ((bool)(resources.GetObject("lstFormIds.ScrollAlwaysVisible")));
            this.lstFormIds.Size = ((System.Drawing.Size)(resources.GetObject("lstFormIds.Size")));
            this.lstFormIds.TabIndex = ((int)(resources.GetObject("lstFormIds.TabIndex")));
            this.lstFormIds.Visible = ((bool)(resources.GetObject("lstFormIds.Visible")));
            this.lstFormIds.SelectedIndexChanged += new System.EventHandler(this.lstFormIds_SelectedIndexChanged);
            // 
            // txtMessage
            // 
            this.txtMessage.AccessibleDescription = resources.GetString("txtMessage.AccessibleDescription");
            this.txtMessage.AccessibleName = resources.GetString("txtMessage.AccessibleName");
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtMessage.Anchor")));
            this.txtMessage.AutoSize = ((bool)(resources.GetObject("txtMessage.AutoSize")));
            this.txtMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtMessage.BackgroundImage")));
            this.txtMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtMessage.Dock")));
            this.txtMessage.Enabled = ((bool)(resources.GetObject("txtMessage.Enabled")));
            this.txtMessage.Font = ((System.Drawing.Font)(resources.GetObject("txtMessage.Font")));
            this.txtMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtMessage.ImeMode")));
            this.txtMessage.Location = ((System.Drawing.Point)(resources.GetObject("txtMessage.Location")));
            this.txtMessage.MaxLength = ((int)(resources.GetObject("txtMessage.MaxLength")));
            this.txtMessage.Multiline = ((bool)(resources.GetObject("txtMessage.Multiline")));
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.PasswordChar = ((char)(resources.GetObject("txtMessage.PasswordChar")));
            this.txtMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtMessage.RightToLeft")));
            this.txtMessage.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtMessage.ScrollBars")));
            this.txtMessage.Size = ((System.Drawing.Size)(resources.GetObject("txtMessage.Size")));
            this.txtMessage.TabIndex = ((int)(resources.GetObject("txtMessage.TabIndex")));
            this.txtMessage.Text = resources.GetString("txtMessage.Text");
            this.txtMessage.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtMessage.TextAlign")));
            this.txtMessage.Visible = ((bool)(resources.GetObject("txtMessage.Visible")));
            this.txtMessage.WordWrap = ((bool)(resources.GetObject("txtMessage.WordWrap")));
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.AccessibleDescription = resources.GetString("m_messageLabel.AccessibleDescription");
            this.m_messageLabel.AccessibleName = resources.GetString("m_messageLabel.AccessibleName");
            this.m_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_messageLabel.Anchor")));
            this.m_messageLabel.AutoSize = ((bool)(resources.GetObject("m_messageLabel.AutoSize")));
            this.m_messageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_messageLabel.Dock")));
            this.m_messageLabel.Enabled = ((bool)(resources.GetObject("m_messageLabel.Enabled")));
            this.m_messageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
            this.m_messageLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_messageLabel.Image")));
            this.m_messageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.ImageAlign")));
            this.m_messageLabel.ImageIndex = ((int)(resources.GetObject("m_messageLabel.ImageIndex")));
            this.m_messageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_messageLabel.ImeMode")));
            this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_messageLabel.RightToLeft")));
            this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
            this.m_messageLabel.TabIndex = ((int)(resources.GetObject("m_messageLabel.TabIndex")));
            this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
            this.m_messageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.TextAlign")));
            this.m_messageLabel.Visible = ((bool)(resources.GetObject("m_messageLabel.Visible")));
            // 
            // lblFormIds
            // 
            this.lblFormIds.AccessibleDescription = resources.GetString("lblFormIds.AccessibleDescription");
            this.lblFormIds.AccessibleName = resources.GetString("lblFormIds.AccessibleName");
            this.lblFormIds.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFormIds.Anchor")));
            this.lblFormIds.AutoSize = ((bool)(resources.GetObject("lblFormIds.AutoSize")));
            this.lblFormIds.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFormIds.Dock")));
            this.lblFormIds.Enabled = ((bool)(resources.GetObject("lblFormIds.Enabled")));
            this.lblFormIds.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblFormIds.Font = ((System.Drawing.Font)(resources.GetObject("lblFormIds.Font")));
            this.lblFormIds.Image = ((System.Drawing.Image)(resources.GetObject("lblFormIds.Image")));
            this.lblFormIds.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFormIds.ImageAlign")));
            this.lblFormIds.ImageIndex = ((int)(resources.GetObject("lblFormIds.ImageIndex")));
            this.lblFormIds.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFormIds.ImeMode")));
            this.lblFormIds.Location = ((System.Drawing.Point)(resources.GetObject("lblFormIds.Location")));
            this.lblFormIds.Name = "lblFormIds";
            this.lblFormIds.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFormIds.RightToLeft")));
            this.lblFormIds.Size = ((System.Drawing.Size)(resources.GetObject("lblFormIds.Size")));
            this.lblFormIds.TabIndex = ((int)(resources.GetObject("lblFormIds.TabIndex")));
            this.lblFormIds.Text = resources.GetString("lblFormIds.Text");
            this.lblFormIds.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFormIds.TextAlign")));
            this.lblFormIds.Visible = ((bool)(resources.GetObject("lblFormIds.Visible")));
            // 
            // responseCollection
            // 
            this.responseCollection.AccessibleDescription = resources.GetString("responseCollection.AccessibleDescription");
            this.responseCollection.AccessibleName = resources.GetString("responseCollection.AccessibleName");
            this.responseCollection.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("responseCollection.Alignment")));
            this.responseCollection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("responseCollection.Anchor")));
            this.responseCollection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("responseCollection.BackgroundImage")));
            this.responseCollection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTrace});
            this.responseCollection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("responseCollection.Dock")));
            this.responseCollection.Enabled = ((bool)(resources.GetObject("responseCollection.Enabled")));
            this.responseCollection.Font = ((System.Drawing.Font)(resources.GetObject("responseCollection.Font")));
            this.responseCollection.FullRowSelect = true;
            this.responseCollection.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.responseCollection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("responseCollection.ImeMode")));
            this.responseCollection.LabelWrap = ((bool)(resources.GetObject("responseCollection.LabelWrap")));
            this.responseCollection.Location = ((System.Drawing.Point)(resources.GetObject("responseCollection.Location")));
            this.responseCollection.MultiSelect = false;
            this.responseCollection.Name = "responseCollection";
            this.responseCollection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("responseCollection.RightToLeft")));
            this.responseCollection.Size = ((System.Drawing.Size)(resources.GetObject("responseCollection.Size")));
            this.responseCollection.TabIndex = ((int)(resources.GetObject("responseCollection.TabIndex")));
            this.responseCollection.Text = resources.GetString("responseCollection.Text");
            this.responseCollection.View = System.Windows.Forms.View.Details;
            this.responseCollection.Visible = ((bool)(resources.GetObject("responseCollection.Visible")));
            // 
            // chTrace
            // 
            this.chTrace.Text = resources.GetString("chTrace.Text");
            this.chTrace.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("chTrace.TextAlign")));
            this.chTrace.Width = ((int)(resources.GetObject("chTrace.Width")));
            // 
            // btnShow
            // 
            this.btnShow.AccessibleDescription = resources.GetString("btnShow.AccessibleDescription");
            this.btnShow.AccessibleName = resources.GetString("btnShow.AccessibleName");
            this.btnShow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnShow.Anchor")));
            this.btnShow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnShow.BackgroundImage")));
            this.btnShow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnShow.Dock")));
            this.btnShow.Enabled = ((bool)(resources.GetObject("btnShow.Enabled")));
            this.btnShow.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnShow.FlatStyle")));
            this.btnShow.Font = ((System.Drawing.Font)(resources.GetObject("btnShow.Font")));
            this.btnShow.Image = ((System.Drawing.Image)(resources.GetObject("btnShow.Image")));
            this.btnShow.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnShow.ImageAlign")));
            this.btnShow.ImageIndex = ((int)(resources.GetObject("btnShow.ImageIndex")));
            this.btnShow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnShow.ImeMode")));
            this.btnShow.Location = ((System.Drawing.Point)(resources.GetObject("btnShow.Location")));
            this.btnShow.Name = "btnShow";
            this.btnShow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnShow.RightToLeft")));
            this.btnShow.Size = ((System.Drawing.Size)(resources.GetObject("btnShow.Size")));
            this.btnShow.TabIndex = ((int)(resources.GetObject("btnShow.TabIndex")));
            this.btnShow.Text = resources.GetString("btnShow.Text");
            this.btnShow.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnShow.TextAlign")));
            this.btnShow.Visible = ((bool)(resources.GetObject("btnShow.Visible")));
            this.btnShow.Click += new System.EventHandler(this.OnShowPrompt);
            // 
            // lblDevName
            // 
            this.lblDevName.AccessibleDescription = resources.GetString("lblDevName.AccessibleDescription");
            this.lblDevName.AccessibleName = resources.GetString("lblDevName.AccessibleName");
            this.lblDevName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDevName.Anchor")));
            this.lblDevName.AutoSize = ((bool)(resources.GetObject("lblDevName.AutoSize")));
            this.lblDevName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDevName.Dock")));
            this.lblDevName.Enabled = ((bool)(resources.GetObject("lblDevName.Enabled")));
            this.lblDevName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDevName.Font = ((System.Drawing.Font)(resources.GetObject("lblDevName.Font")));
            this.lblDevName.Image = ((System.Drawing.Image)(resources.GetObject("lblDevName.Image")));
            this.lblDevName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDevName.ImageAlign")));
            this.lblDevName.ImageIndex = ((int)(resources.GetObject("lblDevName.ImageIndex")));
            this.lblDevName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDevName.ImeMode")));
            this.lblDevName.Location = ((System.Drawing.Point)(resources.GetObject("lblDevName.Location")));
            this.lblDevName.Name = "lblDevName";
            this.lblDevName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDevName.RightToLeft")));
            this.lblDevName.Size = ((System.Drawing.Size)(resources.GetObject("lblDevName.Size")));
            this.lblDevName.TabIndex = ((int)(resources.GetObject("lblDevName.TabIndex")));
            this.lblDevName.Text = resources.GetString("lblDevName.Text");
            this.lblDevName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDevName.TextAlign")));
            this.lblDevName.Visible = ((bool)(resources.GetObject("lblDevName.Visible")));
            // 
            // lblDvName
            // 
            this.lblDvName.AccessibleDescription = resources.GetString("lblDvName.AccessibleDescription");
            this.lblDvName.AccessibleName = resources.GetString("lblDvName.AccessibleName");
            this.lblDvName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDvName.Anchor")));
            this.lblDvName.AutoSize = ((bool)(resources.GetObject("lblDvName.AutoSize")));
            this.lblDvName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDvName.Dock")));
            this.lblDvName.Enabled = ((bool)(resources.GetObject("lblDvName.Enabled")));
            this.lblDvName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDvName.Font = ((System.Drawing.Font)(resources.GetObject("lblDvName.Font")));
            this.lblDvName.Image = ((System.Drawing.Image)(resources.GetObject("lblDvName.Image")));
            this.lblDvName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDvName.ImageAlign")));
            this.lblDvName.ImageIndex = ((int)(resources.GetObject("lblDvName.ImageIndex")));
            this.lblDvName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDvName.ImeMode")));
            this.lblDvName.Location = ((System.Drawing.Point)(resources.GetObject("lblDvName.Location")));
            this.lblDvName.Name = "lblDvName";
            this.lblDvName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDvName.RightToLeft")));
            this.lblDvName.Size = ((System.Drawing.Size)(resources.GetObject("lblDvName.Size")));
            this.lblDvName.TabIndex = ((int)(resources.GetObject("lblDvName.TabIndex")));
            this.lblDvName.Text = resources.GetString("lblDvName.Text");
            this.lblDvName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDvName.TextAlign")));
            this.lblDvName.Visible = ((bool)(resources.GetObject("lblDvName.Visible")));
            // 
            // PromptBuilderForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.lblDvName);
            this.Controls.Add(this.lblDevName);
            this.Controls.Add(this.responseCollection);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.gbPrompt);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "PromptBuilderForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.gbPrompt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.ResumeLayout(false);

        }

        private void PopulatePromptIds(ConfigurationBase configuration) {
            // Get the Prompt nodes
            ArrayList promptNodeList = configuration.Root.SelectNodes("//Prompts/Prompt");
            // Loop through the Prompt nodes in order to pull the attribute values
            string sPromptType;
            foreach (XmlVarNode node in promptNodeList) {
                foreach (XmlAttribute attr in node.Xml.Attributes) {
                    if (attr.Name == "id") {
                        // Ids ending in Full, FirstPage or MiddlePages, and the FreeformEdit id,
                        // are left out of the list.
                        if (!attr.Value.EndsWith("Full")			// Skip these 'duplicate' prompts
                            && attr.Value != PromptType.FreeformEdit.ToString()
                            && !attr.Value.EndsWith("FirstPage")
                            && !attr.Value.EndsWith("MiddlePages")) {
                            sPromptType = string.Empty;
                            if (attr.Value.StartsWith("Prompt")){
                                // An id such as "PromptX" is listed as "X". The listed text is
                                // what ShowPromptBox later compares and parses.
                                sPromptType = attr.Value.Substring("Prompt".Length); // Remove the "Prompt" at the front.
                            }
                            else{
                                sPromptType = attr.Value;
                            }
                            lstFormIds.Items.Add(sPromptType);
                        }
                    }
                }
            }
        }

        private void OnShowPrompt(object sender, System.EventArgs e) {
            // The title, message and a selected type are all required before a prompt is sent. The
            // first missing one gets the focus.
            if (lstFormIds.SelectedIndex < 0) {
                MessageBox.Show("Select prompt type");
                lstFormIds.Focus();
                return;
            }

            if (txtTitle.Text.Length < 1)
            {
                MessageBox.Show("Enter a title");
                txtTitle.Focus();
                return;
            }
    
            if (txtMessage.Text.Length < 1) {
                MessageBox.Show("Enter a message");
                txtMessage.Focus();
                return;
            }
            // Now perform the appropriate action based on the prompt type. The controls are read
            // here, on the form's thread, and the worker gets their values.
            string promptType = lstFormIds.SelectedItem.ToString();
            string title = txtTitle.Text;
            string promptText = txtMessage.Text;
            bool thisDevice = rbThisDevice.Checked;
            int timeout = (int)numTimeout.Value;
            bool interruptible = chckInterruptible.Checked;
            ThreadStart job = delegate { ShowPromptBox(promptType, title, promptText, thisDevice, timeout, interruptible); };
            Thread thread = new Thread(job);
            // A separate thread is used because Show() on a prompt waits for the user's answer.
            // Running it here would freeze the form until then.
            thread.Start();
            // Clearing the selection makes the operator pick a type again before the next Show.
            // lstFormIds_SelectedIndexChanged ignores -1, so the timeout controls keep their
            // current state.
            lstFormIds.SelectedIndex = -1;
        }

        /// <summary>
        /// Runs on the worker thread that OnShowPrompt starts. Every result is passed to
        /// responseCollection through BeginInvoke, so DisplayAnswer adds it on the thread that owns
        /// the list view. If m_mediaremote is null, nothing is shown and nothing is logged.
        /// </summary>
        private void ShowPromptBox(string promptType, string title, string promptText, bool thisDevice, int timeout, bool interruptible)
        {
            if (m_mediaremote == null) return;
            IPromptBox promptBox;
            ListViewItem responseLvi = null;
            object[] parameters;

            if (promptType == PromptType.Waiting.ToString())
            {
                if (thisDevice)
                {
                    // The timeout is entered in seconds and passed in milliseconds. For example,
                    // the maximum of 10 becomes 10000. Zero selects the overload that takes no
                    // timeout.
                    if (timeout != 0)
                    {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText,
                                timeout * 1000, true);
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText,
                                timeout * 1000, false);
                        }
                    }
                    else
                    {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText, true);
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText, false);
                        }
                    }
                }
                else
                {
                    if (timeout != 0)
                    {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText,
                                timeout * 1000, true);
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText,
                                timeout * 1000, false);
                        }
                    }
                    else
                    {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText, true);
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateWaiting(title, promptText);
                        }
                    }
                }
                // The value returned by Show() is not read for Waiting prompts, so the log only
                // records that the prompt was displayed.
                promptBox.Show();

                responseLvi = new ListViewItem(new string[] {"Waiting Displayed - Non blocking"});
                // Each lock only covers queuing the BeginInvoke call on responseCollection.
                lock (responseCollection)
                {
                    parameters = new object[] {responseLvi};
                    responseCollection.BeginInvoke(new DisplayAnswerHandler(DisplayAnswer), parameters);
                }
            } else if (promptType == PromptType.Notification.ToString()) {
                if (thisDevice)
                {
                    // A zero timeout uses the overload without a timeout; any other value is
                    // multiplied by 1000, so 5 becomes 5000 ms.
                    if (timeout != 0) {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText,
                                timeout * 1000, true );
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText,
                                timeout * 1000, false);
                        }
                    } 
                    else 
                    {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText, true);
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText, false);
                        }
                    }
                }
                else
                {
                    if (timeout != 0) {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText,
                                timeout * 1000, true );
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText,
                                timeout * 1000, false);
                        }
                    } 
                    else 
                    {
                        if (interruptible)
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText, true);
                        }
                        else
                        {
                            promptBox = m_mediaremote.CreateNotification(title, promptText);
                        }
                    }
                }
                // The value returned by Show() is not read for Notification prompts, so the log
                // only records that the prompt was displayed.
                promptBox.Show();

                responseLvi = new ListViewItem(new string[] {"Notification Displayed - Non blocking"});
                lock (responseCollection)
                {
                    parameters = new object[] {responseLvi};
                    responseCollection.BeginInvoke(new DisplayAnswerHandler(DisplayAnswer), parameters);
                }
            }
            else if (promptType.StartsWith(PromptType.PCControlMode.ToString()))
            {
                promptBox = m_mediaremote.CreatePCControlMode();
                // Show() waits here for the user's answer, so the log line is only added after the
                // prompt closes.
                PromptAnswer promptAnswer = promptBox.Show();

                responseLvi = new ListViewItem(new string[] {"The user has answered " +
                                                                 promptAnswer.ToString() +
                                                                 " to the prompt"});
                lock (responseCollection)
                {
                    parameters = new object[] { responseLvi };
                    responseCollection.BeginInvoke(new DisplayAnswerHandler(DisplayAnswer), parameters);
                }
            }
            else 
            {
                // The list text must exactly match a PromptSubType member name once any "Prompt"
                // prefix is stripped. Enum.Parse throws ArgumentException for a name that does not
                // match.
                PromptSubType promptSubType = (PromptSubType)Enum.Parse(typeof(PromptSubType), promptType);
                if (thisDevice)
                {
                    promptBox = m_mediaremote.CreatePrompt(title, promptText, promptSubType);
                }
                else
                {
                    promptBox = m_mediaremote.CreatePrompt(title, promptText, promptSubType);
                }
                // Show() returns the user's answer only once the prompt is closed on the device.
                PromptAnswer promptAnswer = promptBox.Show();

                responseLvi = new ListViewItem(new string[] {"The user has answered " +
                                                                 promptAnswer.ToString() +
                                                                 " to the prompt"});
                lock (responseCollection)
                {
                    parameters = new object[] { responseLvi };
                    responseCollection.BeginInvoke(new DisplayAnswerHandler(DisplayAnswer), parameters);
                }
            }
        }

        /// <summary>
        /// Used with BeginInvoke so that adding a log row runs on the list view's own thread.
        /// </summary>
        private delegate void DisplayAnswerHandler(ListViewItem responseLvi);
        private void DisplayAnswer(ListViewItem responseLvi)
        {
            responseCollection.Items.Add( responseLvi );
        }

        private void lstFormIds_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (lstFormIds.SelectedIndex != -1) {
                // Timeout and interruptible settings are only used for Waiting and Notification,
                // so for other types they are hidden and disabled.
                if ((lstFormIds.SelectedItem.ToString() == PromptType.Waiting.ToString()) ||
                     (lstFormIds.SelectedItem.ToString() == PromptType.Notification.ToString())) {
                    lblTimeout.Visible = true;
                    chckInterruptible.Enabled = true;
                    chckInterruptible.Visible = true;
                    numTimeout.Enabled = true;
                    numTimeout.Visible = true;
                }
                else {
                    lblTimeout.Visible = false;
                    chckInterruptible.Enabled = false;
                    chckInterruptible.Visible = false;
                    numTimeout.Enabled = false;
                    numTimeout.Visible = false;
                }
            }
        }

        /// <summary>
        /// This keeps the two target buttons exclusive. Setting the other button's Checked fires
        /// its handler. That handler finds the pair already consistent, and setting Checked to its
        /// current value raises no further event, so the calls stop.
        /// </summary>
        private void rbThisDevice_CheckedChanged(object sender, EventArgs e)
        {
            if (rbThisDevice.Checked)
            {
                rbAllDevices.Checked = false;
            }
            else
            {
                rbAllDevices.Checked = true;
            }
        }

        /// <summary>
        /// This mirrors rbThisDevice_CheckedChanged so that exactly one target is always checked.
        /// </summary>
        private void rbAllDevices_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAllDevices.Checked)
            {
                rbThisDevice.Checked = false;
            }
            else
            {
                rbThisDevice.Checked = true;
            }
        }
        #endregion
    }
}

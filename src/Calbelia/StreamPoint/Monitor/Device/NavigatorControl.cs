/*
 * A Windows Forms test panel that drives one IAtlantaMediaRemote device and keeps two text logs.
 * Each button issues one device call (reset, ping, read data, address lookups, get or set a global
 * parameter, send an event, prompt, page transfer) and appends the call and its result to the
 * commands box. OnLoad subscribes through EventReceiver, so connect and disconnect re-run
 * UpdateUi, which enables the device buttons only while connected. Incoming events, page faults
 * and power-on notices are logged only if their name passes m_filterTable, which FilterForm edits.
 * The device must come in through the constructor before load, and Dispose releases the receiver
 * registration.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Calbelia.Collections;
using Calbelia.IO;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Summary description for NavigatorControl.
	/// </summary>
	public class NavigatorControl : BaseControl
	{
		#region Constant - (Private or Internal)

		private const Int32 ReadDataTimeout = 30000; // 30 seconds

		#endregion
		#region Fields
		/// <summary>
		/// Refreshed from m_device on every UpdateUi call, alongside the firmware version box.
		/// </summary>
		private DeviceIdControl m_deviceId;
        /// <summary>
        /// Number of ping packets sent per click, limited to 1 to 1000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_nudPingNumber;
        /// <summary>
        /// Ping payload length in bytes, shown in hexadecimal and limited to 1 through 16383.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_nudPingDataLength;
		/// <summary>
		/// Number of invalidate/write/validate cycles for the page 0 transfer, from 1 to 1000.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_nudTransferCount;
		private System.Windows.Forms.GroupBox m_groupBox;
		private System.Windows.Forms.TextBox m_firmwareVersionTextBox;
		private System.Windows.Forms.Button m_btnReadData;
        private System.Windows.Forms.Button m_btnPing;
		private System.Windows.Forms.Button m_btnReset;
		private System.Windows.Forms.Button m_btnGetVMCapabilities;
		private System.Windows.Forms.Button m_btnInvalidateAllPages;
		private System.Windows.Forms.Button m_btnGetVirtualBaseAddress;
		private System.Windows.Forms.Button m_btnGetDeviceCapabilities;
		private System.Windows.Forms.Button m_btnGetPhysicalBaseAddress;
		private System.Windows.Forms.Button m_btnClearSagaCommands;
		private System.Windows.Forms.Button m_btnClearPosition;
		private System.Windows.Forms.Button m_simulatePoweringOffButton;
        private System.Windows.Forms.Button m_transferPage0InLoopButton;
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label m_firmwareVersionLabel;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Maps a token name to an int, where 1 means events of that kind are logged. OnLoad builds
        /// it, the filter dialog replaces it, and the three event handlers read it.
        /// </summary>
        private System.Collections.Hashtable m_filterTable;
        /// <summary>
        /// Created on the first Prompt click and then reused, so the dialog's entries carry over
        /// from one click to the next.
        /// </summary>
        private PromptForm m_promptForm;
		private System.Windows.Forms.ComboBox comboBoxGlobalParam;
		/// <summary>
		/// Byte value for SetGlobalParameter, shown in hexadecimal and limited to 0 through FF.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownGlobalParam;
		private System.Windows.Forms.Button buttonGetGlobalParam;
		private System.Windows.Forms.Button buttonSetGlobalParam;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonSendEvent;
		private System.Windows.Forms.ComboBox comboBoxSendEvent;
		/// <summary>
		/// The five event byte boxes each hold 0 to FF; the token's range decides how many are
		/// enabled and sent.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownEventByte2;
		private System.Windows.Forms.NumericUpDown numericUpDownEventByte1;
		private System.Windows.Forms.NumericUpDown numericUpDownEventByte3;
		private System.Windows.Forms.NumericUpDown numericUpDownEventByte4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox textBoxCommands;
		private System.Windows.Forms.TextBox textBoxEvents;
		/// <summary>
		/// Starts checked; while unchecked, LogEvent drops events instead of keeping them for
		/// later.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxCapture;
		private System.Windows.Forms.Button buttonFilter;
		private System.Windows.Forms.Button buttonPrompt;
		private System.Windows.Forms.NumericUpDown numericUpDownEventByte5;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        #endregion
        #region Declaration - IAtlantaMediaRemote
        /// <summary>
        /// Stays null when the parameterless constructor is used; every handler and OnLoad
        /// dereference it.
        /// </summary>
        private IAtlantaMediaRemote m_device;
        #endregion
		/// <summary>
		/// Builds the controls only; m_device is left unset.
		/// </summary>
		public NavigatorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
		/// <summary>
		/// Chains to the parameterless constructor so the controls exist before the device is
		/// stored.
		/// </summary>
		public NavigatorControl( IAtlantaMediaRemote device ) : this ()
		{
			m_device = device;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The managed cleanup also closes the EventReceiver registration, which pairs with
			// OnDeviceSubscribe passing this as the owner.
			if( disposing )
			{
				if( components != null ) 
				{
					components.Dispose();
				}

                EventReceiver.Close( this );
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
			this.m_deviceId = new Calbelia.StreamPoint.Monitor.Device.DeviceIdControl();
			this.textBoxCommands = new System.Windows.Forms.TextBox();
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.buttonFilter = new System.Windows.Forms.Button();
			this.checkBoxCapture = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_nudPingDataLength = new System.Windows.Forms.NumericUpDown();
			this.m_btnPing = new System.Windows.Forms.Button();
			this.m_nudPingNumber = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.numericUpDownGlobalParam = new System.Windows.Forms.NumericUpDown();
			this.buttonSetGlobalParam = new System.Windows.Forms.Button();
			this.buttonGetGlobalParam = new System.Windows.Forms.Button();
			this.comboBoxGlobalParam = new System.Windows.Forms.ComboBox();
			this.m_nudTransferCount = new System.Windows.Forms.NumericUpDown();
			this.m_transferPage0InLoopButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.m_btnClearPosition = new System.Windows.Forms.Button();
			this.textBoxEvents = new System.Windows.Forms.TextBox();
			this.m_label1 = new System.Windows.Forms.Label();
			this.m_btnGetPhysicalBaseAddress = new System.Windows.Forms.Button();
			this.m_btnGetVirtualBaseAddress = new System.Windows.Forms.Button();
			this.m_btnReadData = new System.Windows.Forms.Button();
			this.m_btnInvalidateAllPages = new System.Windows.Forms.Button();
			this.m_btnClearSagaCommands = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonSendEvent = new System.Windows.Forms.Button();
			this.comboBoxSendEvent = new System.Windows.Forms.ComboBox();
			this.numericUpDownEventByte2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownEventByte1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownEventByte3 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownEventByte4 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownEventByte5 = new System.Windows.Forms.NumericUpDown();
			this.m_firmwareVersionTextBox = new System.Windows.Forms.TextBox();
			this.m_firmwareVersionLabel = new System.Windows.Forms.Label();
			this.m_btnGetDeviceCapabilities = new System.Windows.Forms.Button();
			this.m_btnGetVMCapabilities = new System.Windows.Forms.Button();
			this.m_btnReset = new System.Windows.Forms.Button();
			this.m_simulatePoweringOffButton = new System.Windows.Forms.Button();
			this.buttonPrompt = new System.Windows.Forms.Button();
			this.m_groupBox.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_nudPingDataLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nudPingNumber)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGlobalParam)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nudTransferCount)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte5)).BeginInit();
			this.SuspendLayout();
			// 
			// m_deviceId
			// 
			this.m_deviceId.Location = new System.Drawing.Point(8, 14);
			this.m_deviceId.Name = "m_deviceId";
			this.m_deviceId.Size = new System.Drawing.Size(218, 46);
			this.m_deviceId.TabIndex = 0;
			// 
			// textBoxCommands
			// 
			this.textBoxCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCommands.Location = new System.Drawing.Point(4, 240);
			this.textBoxCommands.Multiline = true;
			this.textBoxCommands.Name = "textBoxCommands";
			this.textBoxCommands.ReadOnly = true;
			this.textBoxCommands.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxCommands.Size = new System.Drawing.Size(944, 130);
			this.textBoxCommands.TabIndex = 15;
			this.textBoxCommands.Text = "";
			// 
			// m_groupBox
			// 
			this.m_groupBox.Controls.Add(this.buttonPrompt);
			this.m_groupBox.Controls.Add(this.buttonFilter);
			this.m_groupBox.Controls.Add(this.checkBoxCapture);
			this.m_groupBox.Controls.Add(this.groupBox3);
			this.m_groupBox.Controls.Add(this.groupBox1);
			this.m_groupBox.Controls.Add(this.m_nudTransferCount);
			this.m_groupBox.Controls.Add(this.m_transferPage0InLoopButton);
			this.m_groupBox.Controls.Add(this.label2);
			this.m_groupBox.Controls.Add(this.m_btnClearPosition);
			this.m_groupBox.Controls.Add(this.textBoxEvents);
			this.m_groupBox.Controls.Add(this.m_label1);
			this.m_groupBox.Controls.Add(this.m_btnGetPhysicalBaseAddress);
			this.m_groupBox.Controls.Add(this.m_btnGetVirtualBaseAddress);
			this.m_groupBox.Controls.Add(this.m_btnReadData);
			this.m_groupBox.Controls.Add(this.m_btnInvalidateAllPages);
			this.m_groupBox.Controls.Add(this.textBoxCommands);
			this.m_groupBox.Controls.Add(this.m_btnClearSagaCommands);
			this.m_groupBox.Controls.Add(this.groupBox2);
			this.m_groupBox.Controls.Add(this.m_deviceId);
			this.m_groupBox.Controls.Add(this.m_firmwareVersionTextBox);
			this.m_groupBox.Controls.Add(this.m_firmwareVersionLabel);
			this.m_groupBox.Controls.Add(this.m_btnGetDeviceCapabilities);
			this.m_groupBox.Controls.Add(this.m_btnGetVMCapabilities);
			this.m_groupBox.Controls.Add(this.m_btnReset);
			this.m_groupBox.Controls.Add(this.m_simulatePoweringOffButton);
			this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.m_groupBox.Location = new System.Drawing.Point(0, 0);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(960, 528);
			this.m_groupBox.TabIndex = 6;
			this.m_groupBox.TabStop = false;
			// 
			// buttonFilter
			// 
			this.buttonFilter.Location = new System.Drawing.Point(62, 374);
			this.buttonFilter.Name = "buttonFilter";
			this.buttonFilter.Size = new System.Drawing.Size(86, 23);
			this.buttonFilter.TabIndex = 31;
			this.buttonFilter.Text = "Filter Events...";
			this.buttonFilter.Click += new System.EventHandler(this.OnButtonFilterClick);
			// 
			// checkBoxCapture
			// 
			this.checkBoxCapture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxCapture.Checked = true;
			this.checkBoxCapture.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCapture.Location = new System.Drawing.Point(766, 374);
			this.checkBoxCapture.Name = "checkBoxCapture";
			this.checkBoxCapture.TabIndex = 30;
			this.checkBoxCapture.Text = "Capture";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.m_nudPingDataLength);
			this.groupBox3.Controls.Add(this.m_btnPing);
			this.groupBox3.Controls.Add(this.m_nudPingNumber);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Location = new System.Drawing.Point(460, 86);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(116, 90);
			this.groupBox3.TabIndex = 29;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Ping";
			// 
			// m_nudPingDataLength
			// 
			this.m_nudPingDataLength.Hexadecimal = true;
			this.m_nudPingDataLength.Location = new System.Drawing.Point(76, 22);
			this.m_nudPingDataLength.Maximum = new System.Decimal(new int[] {
																				16383,
																				0,
																				0,
																				0});
			this.m_nudPingDataLength.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.m_nudPingDataLength.Name = "m_nudPingDataLength";
			this.m_nudPingDataLength.Size = new System.Drawing.Size(36, 20);
			this.m_nudPingDataLength.TabIndex = 5;
			this.m_nudPingDataLength.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			// 
			// m_btnPing
			// 
			this.m_btnPing.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnPing.Location = new System.Drawing.Point(10, 20);
			this.m_btnPing.Name = "m_btnPing";
			this.m_btnPing.Size = new System.Drawing.Size(32, 24);
			this.m_btnPing.TabIndex = 3;
			this.m_btnPing.Text = "Ping";
			this.m_btnPing.Click += new System.EventHandler(this.OnPing);
			// 
			// m_nudPingNumber
			// 
			this.m_nudPingNumber.Location = new System.Drawing.Point(76, 54);
			this.m_nudPingNumber.Maximum = new System.Decimal(new int[] {
																			1000,
																			0,
																			0,
																			0});
			this.m_nudPingNumber.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.m_nudPingNumber.Name = "m_nudPingNumber";
			this.m_nudPingNumber.Size = new System.Drawing.Size(36, 20);
			this.m_nudPingNumber.TabIndex = 7;
			this.m_nudPingNumber.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(35, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(39, 14);
			this.label5.TabIndex = 6;
			this.label5.Text = "Count:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(44, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(30, 14);
			this.label4.TabIndex = 4;
			this.label4.Text = "Size:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.numericUpDownGlobalParam);
			this.groupBox1.Controls.Add(this.buttonSetGlobalParam);
			this.groupBox1.Controls.Add(this.buttonGetGlobalParam);
			this.groupBox1.Controls.Add(this.comboBoxGlobalParam);
			this.groupBox1.Location = new System.Drawing.Point(232, 86);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(220, 90);
			this.groupBox1.TabIndex = 28;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Global Parameter";
			// 
			// numericUpDownGlobalParam
			// 
			this.numericUpDownGlobalParam.Hexadecimal = true;
			this.numericUpDownGlobalParam.Location = new System.Drawing.Point(156, 52);
			this.numericUpDownGlobalParam.Maximum = new System.Decimal(new int[] {
																					 255,
																					 0,
																					 0,
																					 0});
			this.numericUpDownGlobalParam.Name = "numericUpDownGlobalParam";
			this.numericUpDownGlobalParam.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownGlobalParam.TabIndex = 13;
			// 
			// buttonSetGlobalParam
			// 
			this.buttonSetGlobalParam.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetGlobalParam.Location = new System.Drawing.Point(116, 48);
			this.buttonSetGlobalParam.Name = "buttonSetGlobalParam";
			this.buttonSetGlobalParam.Size = new System.Drawing.Size(92, 28);
			this.buttonSetGlobalParam.TabIndex = 3;
			this.buttonSetGlobalParam.Text = "Set";
			this.buttonSetGlobalParam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonSetGlobalParam.Click += new System.EventHandler(this.OnButtonSetGlobalParamClick);
			// 
			// buttonGetGlobalParam
			// 
			this.buttonGetGlobalParam.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonGetGlobalParam.Location = new System.Drawing.Point(10, 48);
			this.buttonGetGlobalParam.Name = "buttonGetGlobalParam";
			this.buttonGetGlobalParam.Size = new System.Drawing.Size(46, 28);
			this.buttonGetGlobalParam.TabIndex = 3;
			this.buttonGetGlobalParam.Text = "Get";
			this.buttonGetGlobalParam.Click += new System.EventHandler(this.OnButtonGetGlobalParamClick);
			// 
			// comboBoxGlobalParam
			// 
			this.comboBoxGlobalParam.Location = new System.Drawing.Point(10, 18);
			this.comboBoxGlobalParam.Name = "comboBoxGlobalParam";
			this.comboBoxGlobalParam.Size = new System.Drawing.Size(200, 21);
			this.comboBoxGlobalParam.TabIndex = 27;
			// 
			// m_nudTransferCount
			// 
			this.m_nudTransferCount.Location = new System.Drawing.Point(116, 188);
			this.m_nudTransferCount.Maximum = new System.Decimal(new int[] {
																			   1000,
																			   0,
																			   0,
																			   0});
			this.m_nudTransferCount.Minimum = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.m_nudTransferCount.Name = "m_nudTransferCount";
			this.m_nudTransferCount.Size = new System.Drawing.Size(36, 20);
			this.m_nudTransferCount.TabIndex = 24;
			this.m_nudTransferCount.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			// 
			// m_transferPage0InLoopButton
			// 
			this.m_transferPage0InLoopButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_transferPage0InLoopButton.Location = new System.Drawing.Point(12, 182);
			this.m_transferPage0InLoopButton.Name = "m_transferPage0InLoopButton";
			this.m_transferPage0InLoopButton.Size = new System.Drawing.Size(206, 30);
			this.m_transferPage0InLoopButton.TabIndex = 22;
			this.m_transferPage0InLoopButton.Text = "Transfer Page 0 In                 Loops";
			this.m_transferPage0InLoopButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_transferPage0InLoopButton.Click += new System.EventHandler(this.OnTransferPage0InLoop);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(6, 382);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 14);
			this.label2.TabIndex = 17;
			this.label2.Text = "Events :";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_btnClearPosition
			// 
			this.m_btnClearPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnClearPosition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnClearPosition.Location = new System.Drawing.Point(872, 372);
			this.m_btnClearPosition.Name = "m_btnClearPosition";
			this.m_btnClearPosition.Size = new System.Drawing.Size(75, 25);
			this.m_btnClearPosition.TabIndex = 21;
			this.m_btnClearPosition.Text = "Clear";
			this.m_btnClearPosition.Click += new System.EventHandler(this.OnClearPosition);
			// 
			// textBoxEvents
			// 
			this.textBoxEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxEvents.Location = new System.Drawing.Point(4, 400);
			this.textBoxEvents.Multiline = true;
			this.textBoxEvents.Name = "textBoxEvents";
			this.textBoxEvents.ReadOnly = true;
			this.textBoxEvents.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxEvents.Size = new System.Drawing.Size(944, 120);
			this.textBoxEvents.TabIndex = 18;
			this.textBoxEvents.Text = "";
			// 
			// m_label1
			// 
			this.m_label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_label1.Location = new System.Drawing.Point(6, 222);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(72, 15);
			this.m_label1.TabIndex = 14;
			this.m_label1.Text = "Commands:";
			this.m_label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_btnGetPhysicalBaseAddress
			// 
			this.m_btnGetPhysicalBaseAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnGetPhysicalBaseAddress.Location = new System.Drawing.Point(490, 50);
			this.m_btnGetPhysicalBaseAddress.Name = "m_btnGetPhysicalBaseAddress";
			this.m_btnGetPhysicalBaseAddress.Size = new System.Drawing.Size(86, 30);
			this.m_btnGetPhysicalBaseAddress.TabIndex = 11;
			this.m_btnGetPhysicalBaseAddress.Text = "Get Physical Base Address";
			this.m_btnGetPhysicalBaseAddress.Click += new System.EventHandler(this.OnGetPhysicalBaseAddress);
			// 
			// m_btnGetVirtualBaseAddress
			// 
			this.m_btnGetVirtualBaseAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnGetVirtualBaseAddress.Location = new System.Drawing.Point(404, 50);
			this.m_btnGetVirtualBaseAddress.Name = "m_btnGetVirtualBaseAddress";
			this.m_btnGetVirtualBaseAddress.Size = new System.Drawing.Size(86, 30);
			this.m_btnGetVirtualBaseAddress.TabIndex = 10;
			this.m_btnGetVirtualBaseAddress.Text = "Get Virtual Base Address";
			this.m_btnGetVirtualBaseAddress.Click += new System.EventHandler(this.OnGetVirtualBaseAddress);
			// 
			// m_btnReadData
			// 
			this.m_btnReadData.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnReadData.Location = new System.Drawing.Point(404, 20);
			this.m_btnReadData.Name = "m_btnReadData";
			this.m_btnReadData.Size = new System.Drawing.Size(86, 30);
			this.m_btnReadData.TabIndex = 8;
			this.m_btnReadData.Text = "Read Data";
			this.m_btnReadData.Click += new System.EventHandler(this.OnReadData);
			// 
			// m_btnInvalidateAllPages
			// 
			this.m_btnInvalidateAllPages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnInvalidateAllPages.Location = new System.Drawing.Point(490, 20);
			this.m_btnInvalidateAllPages.Name = "m_btnInvalidateAllPages";
			this.m_btnInvalidateAllPages.Size = new System.Drawing.Size(86, 30);
			this.m_btnInvalidateAllPages.TabIndex = 9;
			this.m_btnInvalidateAllPages.Text = "Invalidate All Pages";
			this.m_btnInvalidateAllPages.Click += new System.EventHandler(this.OnInvalidateAllPages);
			// 
			// m_btnClearSagaCommands
			// 
			this.m_btnClearSagaCommands.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnClearSagaCommands.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnClearSagaCommands.Location = new System.Drawing.Point(872, 214);
			this.m_btnClearSagaCommands.Name = "m_btnClearSagaCommands";
			this.m_btnClearSagaCommands.Size = new System.Drawing.Size(75, 25);
			this.m_btnClearSagaCommands.TabIndex = 16;
			this.m_btnClearSagaCommands.Text = "Clear";
			this.m_btnClearSagaCommands.Click += new System.EventHandler(this.OnClearSagaCommands);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonSendEvent);
			this.groupBox2.Controls.Add(this.comboBoxSendEvent);
			this.groupBox2.Controls.Add(this.numericUpDownEventByte2);
			this.groupBox2.Controls.Add(this.numericUpDownEventByte1);
			this.groupBox2.Controls.Add(this.numericUpDownEventByte3);
			this.groupBox2.Controls.Add(this.numericUpDownEventByte4);
			this.groupBox2.Controls.Add(this.numericUpDownEventByte5);
			this.groupBox2.Location = new System.Drawing.Point(10, 86);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(210, 90);
			this.groupBox2.TabIndex = 28;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Send Event";
			// 
			// buttonSendEvent
			// 
			this.buttonSendEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSendEvent.Location = new System.Drawing.Point(166, 16);
			this.buttonSendEvent.Name = "buttonSendEvent";
			this.buttonSendEvent.Size = new System.Drawing.Size(38, 28);
			this.buttonSendEvent.TabIndex = 3;
			this.buttonSendEvent.Text = "Send";
			this.buttonSendEvent.Click += new System.EventHandler(this.OnButtonSendEventClick);
			// 
			// comboBoxSendEvent
			// 
			this.comboBoxSendEvent.Location = new System.Drawing.Point(10, 18);
			this.comboBoxSendEvent.Name = "comboBoxSendEvent";
			this.comboBoxSendEvent.Size = new System.Drawing.Size(150, 21);
			this.comboBoxSendEvent.TabIndex = 27;
			this.comboBoxSendEvent.TextChanged += new System.EventHandler(this.OnComboBoxSendEventTextChanged);
			// 
			// numericUpDownEventByte2
			// 
			this.numericUpDownEventByte2.Hexadecimal = true;
			this.numericUpDownEventByte2.Location = new System.Drawing.Point(49, 56);
			this.numericUpDownEventByte2.Maximum = new System.Decimal(new int[] {
																					255,
																					0,
																					0,
																					0});
			this.numericUpDownEventByte2.Name = "numericUpDownEventByte2";
			this.numericUpDownEventByte2.Size = new System.Drawing.Size(38, 20);
			this.numericUpDownEventByte2.TabIndex = 13;
			// 
			// numericUpDownEventByte1
			// 
			this.numericUpDownEventByte1.Hexadecimal = true;
			this.numericUpDownEventByte1.Location = new System.Drawing.Point(10, 56);
			this.numericUpDownEventByte1.Maximum = new System.Decimal(new int[] {
																					255,
																					0,
																					0,
																					0});
			this.numericUpDownEventByte1.Name = "numericUpDownEventByte1";
			this.numericUpDownEventByte1.Size = new System.Drawing.Size(38, 20);
			this.numericUpDownEventByte1.TabIndex = 13;
			// 
			// numericUpDownEventByte3
			// 
			this.numericUpDownEventByte3.Hexadecimal = true;
			this.numericUpDownEventByte3.Location = new System.Drawing.Point(88, 56);
			this.numericUpDownEventByte3.Maximum = new System.Decimal(new int[] {
																					255,
																					0,
																					0,
																					0});
			this.numericUpDownEventByte3.Name = "numericUpDownEventByte3";
			this.numericUpDownEventByte3.Size = new System.Drawing.Size(38, 20);
			this.numericUpDownEventByte3.TabIndex = 13;
			// 
			// numericUpDownEventByte4
			// 
			this.numericUpDownEventByte4.Hexadecimal = true;
			this.numericUpDownEventByte4.Location = new System.Drawing.Point(127, 56);
			this.numericUpDownEventByte4.Maximum = new System.Decimal(new int[] {
																					255,
																					0,
																					0,
																					0});
			this.numericUpDownEventByte4.Name = "numericUpDownEventByte4";
			this.numericUpDownEventByte4.Size = new System.Drawing.Size(38, 20);
			this.numericUpDownEventByte4.TabIndex = 13;
			// 
			// numericUpDownEventByte5
			// 
			this.numericUpDownEventByte5.Hexadecimal = true;
			this.numericUpDownEventByte5.Location = new System.Drawing.Point(166, 56);
			this.numericUpDownEventByte5.Maximum = new System.Decimal(new int[] {
																					255,
																					0,
																					0,
																					0});
			this.numericUpDownEventByte5.Name = "numericUpDownEventByte5";
			this.numericUpDownEventByte5.Size = new System.Drawing.Size(38, 20);
			this.numericUpDownEventByte5.TabIndex = 13;
			// 
			// m_firmwareVersionTextBox
			// 
			this.m_firmwareVersionTextBox.Location = new System.Drawing.Point(112, 60);
			this.m_firmwareVersionTextBox.Name = "m_firmwareVersionTextBox";
			this.m_firmwareVersionTextBox.ReadOnly = true;
			this.m_firmwareVersionTextBox.Size = new System.Drawing.Size(108, 20);
			this.m_firmwareVersionTextBox.TabIndex = 2;
			this.m_firmwareVersionTextBox.Text = "";
			// 
			// m_firmwareVersionLabel
			// 
			this.m_firmwareVersionLabel.Location = new System.Drawing.Point(10, 62);
			this.m_firmwareVersionLabel.Name = "m_firmwareVersionLabel";
			this.m_firmwareVersionLabel.Size = new System.Drawing.Size(94, 14);
			this.m_firmwareVersionLabel.TabIndex = 1;
			this.m_firmwareVersionLabel.Text = "Firmware Ver.:";
			// 
			// m_btnGetDeviceCapabilities
			// 
			this.m_btnGetDeviceCapabilities.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnGetDeviceCapabilities.Location = new System.Drawing.Point(232, 50);
			this.m_btnGetDeviceCapabilities.Name = "m_btnGetDeviceCapabilities";
			this.m_btnGetDeviceCapabilities.Size = new System.Drawing.Size(86, 30);
			this.m_btnGetDeviceCapabilities.TabIndex = 0;
			this.m_btnGetDeviceCapabilities.Text = "Get Device Capabilities";
			this.m_btnGetDeviceCapabilities.Click += new System.EventHandler(this.OnGetDeviceCapabilities);
			// 
			// m_btnGetVMCapabilities
			// 
			this.m_btnGetVMCapabilities.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnGetVMCapabilities.Location = new System.Drawing.Point(308, 50);
			this.m_btnGetVMCapabilities.Name = "m_btnGetVMCapabilities";
			this.m_btnGetVMCapabilities.Size = new System.Drawing.Size(96, 30);
			this.m_btnGetVMCapabilities.TabIndex = 1;
			this.m_btnGetVMCapabilities.Text = "Get VM Capabilities";
			this.m_btnGetVMCapabilities.Click += new System.EventHandler(this.OnGetVMCapabilities);
			// 
			// m_btnReset
			// 
			this.m_btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnReset.Location = new System.Drawing.Point(318, 20);
			this.m_btnReset.Name = "m_btnReset";
			this.m_btnReset.Size = new System.Drawing.Size(86, 30);
			this.m_btnReset.TabIndex = 2;
			this.m_btnReset.Text = "Reset";
			this.m_btnReset.Click += new System.EventHandler(this.OnReset);
			// 
			// m_simulatePoweringOffButton
			// 
			this.m_simulatePoweringOffButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_simulatePoweringOffButton.Location = new System.Drawing.Point(232, 20);
			this.m_simulatePoweringOffButton.Name = "m_simulatePoweringOffButton";
			this.m_simulatePoweringOffButton.Size = new System.Drawing.Size(86, 30);
			this.m_simulatePoweringOffButton.TabIndex = 5;
			this.m_simulatePoweringOffButton.Text = "Request Powering Off";
			this.m_simulatePoweringOffButton.Click += new System.EventHandler(this.OnSimulatePoweringOff);
			// 
			// buttonPrompt
			// 
			this.buttonPrompt.Location = new System.Drawing.Point(234, 182);
			this.buttonPrompt.Name = "buttonPrompt";
			this.buttonPrompt.Size = new System.Drawing.Size(75, 30);
			this.buttonPrompt.TabIndex = 32;
			this.buttonPrompt.Text = "Prompt...";
			this.buttonPrompt.Click += new System.EventHandler(this.OnButtonPromptClick);
			// 
			// NavigatorControl
			// 
			this.Controls.Add(this.m_groupBox);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.Name = "NavigatorControl";
			this.Size = new System.Drawing.Size(960, 528);
			this.m_groupBox.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_nudPingDataLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nudPingNumber)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGlobalParam)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_nudTransferCount)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventByte5)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Overrides
		/// <summary>
		/// Reads the device id, firmware version and connection state. If any read throws
		/// DeviceNotAvailableException, connected stays false and every device button below is
		/// disabled.
		/// </summary>
		public override void UpdateUi()
		{
			Boolean connected = false;

			try
			{
				m_deviceId.UpdateUi( m_device );
				m_firmwareVersionTextBox.Text = m_device.FirmwareVersion.ToString();
				connected = m_device.IsConnected;
			}
			catch ( DeviceNotAvailableException )
			{
			} 

			// Send, Prompt, Filter and both Clear buttons are not in this list, so they stay
			// enabled whatever the connection state.
			m_simulatePoweringOffButton.Enabled		= connected;
			m_btnReset.Enabled						= connected;
			m_btnGetDeviceCapabilities.Enabled		= connected;
			m_btnGetVMCapabilities.Enabled			= connected;
			m_btnReadData.Enabled					= connected;
			m_btnInvalidateAllPages.Enabled			= connected;
			buttonGetGlobalParam.Enabled			= connected;
			m_btnPing.Enabled						= connected;
			m_btnGetVirtualBaseAddress.Enabled		= connected;
			m_btnGetPhysicalBaseAddress.Enabled		= connected;
			buttonSetGlobalParam.Enabled			= connected;
			m_transferPage0InLoopButton.Enabled		= connected;
			m_btnGetVirtualBaseAddress.Enabled		= connected;
		}

		/// <summary>
		/// Runs the base load, then subscribes to device events, then fills both combo boxes and
		/// builds the default filter table.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			OnDeviceSubscribe();

			// The combo items are enum names, which the get and set handlers turn back into values
			// with Enum.Parse.
			System.String[] arrayNames = Enum.GetNames(typeof(GlobalParameterId));
			comboBoxGlobalParam.Items.AddRange(arrayNames);

			// Set ComboBox Items
			foreach (SendEventToken sendEvent in Enum.GetValues(typeof(SendEventToken)))
			{
				// Only tokens below NotifyParam1 (the commands) are offered in the send list. Typed
				// hexadecimal values can still reach any token.
				if ((Byte)sendEvent < (Byte)SendEventToken.NotifyParam1)
					comboBoxSendEvent.Items.Add(sendEvent);			
			}

			// Each load starts a fresh table, so filter choices from the dialog do not survive a
			// reload.
			m_filterTable = new Hashtable();
			foreach (SendEventToken sendEvent in Enum.GetValues(typeof(SendEventToken)))
			{
				// Tokens at or above NotifyParam1 are the incoming event kinds, so the filter
				// table starts out with each of them enabled (value 1).
				if ((Byte)sendEvent >= (Byte)SendEventToken.NotifyParam1)
					m_filterTable.Add(sendEvent.ToString(), 1);
			}
			// These two keys are the ones OnPoweredOn and OnPageFault check; both start enabled.
			m_filterTable.Add(SagaToken.PoweredOn.ToString(), 1);
			m_filterTable.Add(SagaToken.PageFault.ToString(), 1);
		}

		#endregion // Overrides

		#region Private - Methods
		/// <summary>
		/// Reads the first 256 bytes of page 0 once, then queues invalidate, write-back and
		/// validate for each counted cycle. It calls no Flush, writes no log, and ignores
		/// DeviceNotAvailableException.
		/// </summary>
		private void DoTransferPage0InLoop()
		{
			try
			{
				Byte[] data = m_device.ReadData( 0, 0, 256 );
				for ( Int32 i = 0; i < Convert.ToInt32( m_nudTransferCount.Value ); ++i)
				{
					m_device.BeginInvalidatePhysicalPage( 0 );
					m_device.BeginWriteData( 0, 0, data );
					m_device.BeginValidatePhysicalPage( 0, 0 );
				}
			}
			catch ( DeviceNotAvailableException )
			{
			}
		}

        /// <summary>
        /// Always appends, whatever the Capture box says. Each entry ends with CRLF so it sits on
        /// its own line in the multiline box.
        /// </summary>
        private void LogCommand( String info)
        {

            textBoxCommands.AppendText( info + "\r\n" );
        }
		private void LogEvent( String info )
		{
			if ( this.checkBoxCapture.Checked )
				this.textBoxEvents.AppendText( info + "\r\n" );
		}

        /// <summary>
        /// The command is logged before the call so the attempt is shown even when the device is
        /// unavailable.
        /// </summary>
        private void OnSimulatePoweringOff( Object sender, EventArgs e )
        {
            try
            {
                LogCommand( "RequestPowerOff" );
                (m_device.ClientLayer as IMediaRemoteDevice).RequestPowerOff();
            }
            catch ( DeviceNotAvailableException )
            {
                LogCommand( "Device not available!" );
            }
        }
		private void OnGetDeviceCapabilities( Object sender, EventArgs e )
		{
			try
			{
				DeviceCapabilities deviceCapabilities = m_device.GetDeviceCapabilities();
				LogCommand( deviceCapabilities.ToString() );
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}

		}
		private void OnGetVMCapabilities( Object sender, EventArgs e )
		{
			try
			{
				VmCapabilities vmCapabilities = m_device.GetVmCapabilities();
				LogCommand( vmCapabilities.ToString() );
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}

		}
		/// <summary>
		/// The Reset button's only device call is StartNotifications.
		/// </summary>
		private void OnReset( Object sender, EventArgs e )
		{
			try
			{
				LogCommand( "Reset" );
				m_device.StartNotifications();
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}
		}
        private void OnClearSagaCommands( Object sender, EventArgs e )
        {
            textBoxCommands.Clear();
        }
		private void OnClearPosition( Object sender, EventArgs e )
		{
			textBoxEvents.Clear();
		}
        private void OnInvalidateAllPages( Object sender, EventArgs e )
        {
            try
            {
                LogCommand( "InvalidateAllPhysicalPages");
                m_device.InvalidateAllPhysicalPages();
            }
            catch ( DeviceNotAvailableException )
            {
                LogCommand( "Device not available!" );
            }
        }
		/// <summary>
		/// Reads 256 bytes at offset 0 of physical page 0 once, then writes those same bytes back
		/// on each cycle. For example, a count of 3 gives three invalidate, write, validate and
		/// Flush sequences. The loop bound re-reads the control on every pass.
		/// </summary>
		private void OnTransferPage0InLoop( Object sender, EventArgs e )
		{
			try
			{
                LogCommand( String.Format( "TransferPage0InLoop ({0})", m_nudTransferCount.Value ) );
				Byte[] data = m_device.ReadData( 0, 0, 256 );
				for ( Int32 i = 0; i < Convert.ToInt32( m_nudTransferCount.Value ); ++i)
				{
					m_device.BeginInvalidatePhysicalPage( 0 );
					m_device.BeginWriteData( 0, 0, data );
					m_device.BeginValidatePhysicalPage( 0, 0 );
                    // Unlike DoTransferPage0InLoop, this flushes after every cycle.
                    m_device.Flush();
				}
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}
		}
		/// <summary>
		/// Sends the chosen number of packets one at a time. Packet j has every byte set to j &amp;
		/// 0xFF, so packet 300 (0x12C) is filled with 0x2C. A failed packet is logged and the loop
		/// goes on to the next one.
		/// </summary>
		private void OnPing( Object sender, EventArgs e )
		{
			Int32 packetNumber = Convert.ToInt32( m_nudPingNumber.Value );

			for ( Int32 j = 0; j < packetNumber; j++ )
			{
				Byte[] data = new Byte[ Convert.ToInt32( m_nudPingDataLength.Value ) ];
				for ( Int32 k = 0; k < data.Length; k++ )
					data[k] = Convert.ToByte( j & 0xFF );	

				// Only the Ping call falls inside the timed span; the logging happens after the
				// elapsed time is taken.
				DateTime before = DateTime.Now;
				try
				{
					Byte[] dataPung = m_device.Ping( data );
					TimeSpan elapse = DateTime.Now - before;

					LogCommand( String.Format( "Ping ( {0} )", ArrayServices.ToString( data ) ) );
					LogCommand( String.Format( "       = {0}", ArrayServices.ToString( dataPung ) ) );
					LogCommand( String.Format( "       ElapseTime ={0} ms", elapse.TotalMilliseconds ) );
				}
				catch ( DeviceNotAvailableException )
				{
					LogCommand( "Device not available!" );
				}
			}
		}
		/// <summary>
		/// A cancelled dialog sends nothing. The log shows the address returned and its validity
		/// flag.
		/// </summary>
		private void OnGetVirtualBaseAddress( Object sender, EventArgs e )
		{
			GetVirtualBaseAddressForm queryForm = new GetVirtualBaseAddressForm();
			if ( DialogResult.OK == queryForm.ShowDialog() )
			{
				try
				{
					VirtualBaseAddress virtualBaseAddress = m_device.GetVirtualBaseAddress( queryForm.PhysicalBaseAddress );
					LogCommand( String.Format( "GetVirtualBaseAddress ({0}) = {1} ({2})", 
						queryForm.PhysicalBaseAddress, 
						virtualBaseAddress.Value, 
						( virtualBaseAddress.IsValid ? "Valid" : "Invalid" ) ) );
				}
				catch ( DeviceNotAvailableException )
				{
					LogCommand( "Device not available!" );
				}
			}
		}
		private void OnGetPhysicalBaseAddress( Object sender, EventArgs e )
		{
			GetPhysicalBaseAddressForm queryForm = new GetPhysicalBaseAddressForm();
			if ( DialogResult.OK == queryForm.ShowDialog() )
			{
				try
				{
					PhysicalBaseAddress physicalBaseAddress = m_device.GetPhysicalBaseAddress( queryForm.VirtualBaseAddress );
					LogCommand( String.Format( "GetPhysicalBaseAddress ({0}) = {1} ({2})", 
						queryForm.VirtualBaseAddress, 
						physicalBaseAddress.Value, 
						( physicalBaseAddress.IsValid ? "Valid" : "Invalid" ) ) );
				}
				catch ( DeviceNotAvailableException )
				{
					LogCommand( "Device not available!" );
				}
			}
		}
		/// <summary>
		/// The physical base address, offset and length all come from the dialog, and nothing is
		/// read unless it closes with OK.
		/// </summary>
		private void OnReadData( Object sender, EventArgs e )
		{
			ReadDataForm readDataForm = new ReadDataForm();
			if ( DialogResult.OK == readDataForm.ShowDialog() )
			{
				try
				{
					Byte[] data = m_device.ReadData( readDataForm.PhysicalBaseAddress, readDataForm.Offset, readDataForm.Length );
					LogCommand( String.Format( "ReadData ({0}, {1}, {2}) = {3}", 
						readDataForm.PhysicalBaseAddress, 
						readDataForm.Offset, 
						readDataForm.Length,
						ArrayServices.ToString( data ) ) );
				}
				catch ( DeviceNotAvailableException )
				{
					LogCommand( "Device not available!" );
				}
			}
		}
		/// <summary>
		/// Empty text returns without logging. The text is first parsed as a GlobalParameterId
		/// name, and Enum.Parse also accepts plain digits as a decimal value, so "10" gives 10.
		/// Only text it rejects is read as hex, so "1A" gives 26. Text that is neither raises
		/// FormatException, which logs "Invalid Argument!".
		/// </summary>
		private void OnButtonGetGlobalParamClick(object sender, System.EventArgs e)
		{
			try
			{
				if ( comboBoxGlobalParam.Text.Length == 0 ) return;

				int nParam = 0;
				try
				{
					nParam = (byte)(GlobalParameterId)Enum.Parse( typeof(GlobalParameterId), comboBoxGlobalParam.Text );
				}
				catch ( System.ArgumentException )
				{
					nParam = Convert.ToInt32(comboBoxGlobalParam.Text, 16 );
				}

				Byte[] data = m_device.GetGlobalParameter( nParam );
				LogCommand( String.Format( "GetGlobalParameter ({0}) = {1}", comboBoxGlobalParam.Text, ArrayServices.ToString( data ) ) );
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}
			catch ( System.FormatException )
			{
				this.LogCommand( "Invalid Argument!" );
			}
		}

		private void OnButtonSetGlobalParamClick(object sender, System.EventArgs e)
		{
			try
			{
				if ( comboBoxGlobalParam.Text.Length == 0 ) return;

				int nParam = 0;
				try
				{
					nParam = (byte)(GlobalParameterId)Enum.Parse( typeof(GlobalParameterId), comboBoxGlobalParam.Text );
				}
				catch ( System.ArgumentException )
				{
					nParam = Convert.ToInt32(comboBoxGlobalParam.Text, 16 );
				}

				// The value control is limited to 0 to FF, so Convert.ToByte always gets a value
				// that fits.
				m_device.SetGlobalParameter( nParam, Convert.ToByte( numericUpDownGlobalParam.Value ) );
				LogCommand( String.Format("SetGlobalParameter ({0}, {1:X2})", comboBoxGlobalParam.Text, Convert.ToByte( numericUpDownGlobalParam.Value ) ) );
			}
			catch ( System.FormatException )
			{
				this.LogCommand( "Invalid Argument!" );
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}
		}

		/// <summary>
		/// The token is resolved like a global parameter: first as a SendEventToken name, then as
		/// hex. Its range picks how many payload bytes are sent: none below 0x20, one for 0x20 to
		/// 0x2F, and one more for each further 0x10 step up to five below 0x70. For example, 0x35
		/// sends bytes 1 and 2. At 0x70 or above no branch matches, and nothing is sent or logged.
		/// </summary>
		private void OnButtonSendEventClick(object sender, System.EventArgs e)
		{
			try
			{
				if ( comboBoxSendEvent.Text.Length == 0 ) return;

				int nParam = 0;
				try
				{
					nParam = (byte)(SendEventToken)Enum.Parse( typeof(SendEventToken), comboBoxSendEvent.Text );
				}
				catch ( System.ArgumentException )
				{
					nParam = Convert.ToInt32(comboBoxSendEvent.Text, 16 );
				}

				if ( nParam < 0x20 )
				{
					m_device.SendEvent( nParam );
					LogCommand( String.Format("SendEvent ({0})", comboBoxSendEvent.Text) );
				}
				else if ( nParam < 0x30 )
				{
					m_device.SendEvent( nParam, Convert.ToByte( numericUpDownEventByte1.Value ) );
					LogCommand( String.Format("SendEvent ({0}, {1:X2})", comboBoxSendEvent.Text, Convert.ToByte( numericUpDownEventByte1.Value ) ) );
				}
				else if ( nParam < 0x40 )
				{
					m_device.SendEvent( nParam, Convert.ToByte( numericUpDownEventByte1.Value ), Convert.ToByte( numericUpDownEventByte2.Value ) );
					LogCommand( String.Format("SendEvent ({0}, {1:X2}, {2:X2})", comboBoxSendEvent.Text, Convert.ToByte( numericUpDownEventByte1.Value ), Convert.ToByte( numericUpDownEventByte2.Value ) ) );
				}
				else if ( nParam < 0x50 )
				{
					// From three bytes upward the payload goes as an array, not as separate
					// arguments.
					m_device.SendEvent( nParam, new Byte[] {
													Convert.ToByte( numericUpDownEventByte1.Value ),
													Convert.ToByte( numericUpDownEventByte2.Value ),
													Convert.ToByte( numericUpDownEventByte3.Value ) } );
					LogCommand( string.Format( "SendEvent ({0}, {1:X2}, {2:X2}, {3:X2})", 
						comboBoxSendEvent.Text,
						Convert.ToByte( numericUpDownEventByte1.Value ),
						Convert.ToByte( numericUpDownEventByte2.Value ),
						Convert.ToByte( numericUpDownEventByte3.Value ) ) );
				}
				else if ( nParam < 0x60 )
				{
					m_device.SendEvent( nParam, new Byte[] {
													Convert.ToByte( numericUpDownEventByte1.Value ),
													Convert.ToByte( numericUpDownEventByte2.Value ),
													Convert.ToByte( numericUpDownEventByte3.Value ),
													Convert.ToByte( numericUpDownEventByte4.Value ) } );
					LogCommand( string.Format( "SendEvent ({0}, {1:X2}, {2:X2}, {3:X2}, {4:X2})", 
						comboBoxSendEvent.Text,
						Convert.ToByte( numericUpDownEventByte1.Value ),
						Convert.ToByte( numericUpDownEventByte2.Value ),
						Convert.ToByte( numericUpDownEventByte3.Value ),
						Convert.ToByte( numericUpDownEventByte4.Value ) ) );
				}
				else if ( nParam < 0x70 )
				{
					m_device.SendEvent( nParam, new Byte[] {
													Convert.ToByte( numericUpDownEventByte1.Value ),
													Convert.ToByte( numericUpDownEventByte2.Value ),
													Convert.ToByte( numericUpDownEventByte3.Value ),
													Convert.ToByte( numericUpDownEventByte4.Value ),
													Convert.ToByte( numericUpDownEventByte5.Value ) } );
					LogCommand( string.Format( "SendEvent ({0}, {1:X2}, {2:X2}, {3:X2}, {4:X2}, {5:X2})", 
						comboBoxSendEvent.Text,
						Convert.ToByte( numericUpDownEventByte1.Value ),
						Convert.ToByte( numericUpDownEventByte2.Value ),
						Convert.ToByte( numericUpDownEventByte3.Value ),
						Convert.ToByte( numericUpDownEventByte4.Value ),
						Convert.ToByte( numericUpDownEventByte5.Value ) ) );
				}
			}
			catch ( System.FormatException )
			{
				this.LogCommand( "Invalid Argument!" );
			}
			catch ( DeviceNotAvailableException )
			{
				LogCommand( "Device not available!" );
			}
			catch ( Exception exception )
			{
				// Any other failure, including an overflow from the casts, is logged with its
				// message instead of being thrown.
				this.LogCommand( "Invalid SendEvent Command : " + exception.Message);
			}
		}

		/// <summary>
		/// Fires on every edit of the text. It first disables all five byte boxes, then enables
		/// them in steps using the same thresholds as the send handler; for example, 0x45 enables
		/// bytes 1 to 3. Partly typed text that is neither a name nor hex logs "Invalid Argument!".
		/// </summary>
		private void OnComboBoxSendEventTextChanged(object sender, System.EventArgs e)
		{
			numericUpDownEventByte1.Enabled = false;
			numericUpDownEventByte2.Enabled = false;
			numericUpDownEventByte3.Enabled = false;
			numericUpDownEventByte4.Enabled = false;
			numericUpDownEventByte5.Enabled = false;

			if ( comboBoxSendEvent.Text.Length == 0 ) return;

			try
			{
				int nParam = 0;
				try
				{
					nParam = (byte)(SendEventToken)Enum.Parse( typeof(SendEventToken), comboBoxSendEvent.Text );
				}
				catch ( System.ArgumentException )
				{
					nParam = Convert.ToInt32(comboBoxSendEvent.Text, 16 );
				}

				if ( nParam >= 0x20 )
					numericUpDownEventByte1.Enabled = true;
				if ( nParam >= 0x30 )
					numericUpDownEventByte2.Enabled = true;
				if ( nParam >= 0x40 )
					numericUpDownEventByte3.Enabled = true;
				if ( nParam >= 0x50 )
					numericUpDownEventByte4.Enabled = true;
				if ( nParam >= 0x60 )
					numericUpDownEventByte5.Enabled = true;
			}
			catch ( System.FormatException )
			{
				this.LogCommand( "Invalid Argument!" );
			}
		}

		/// <summary>
		/// The dialog's FilterTable replaces the field however the dialog closes.
		/// </summary>
		private void OnButtonFilterClick(object sender, System.EventArgs e)
		{
			FilterForm filterForm = new FilterForm( m_filterTable );
			filterForm.ShowDialog( this );
			m_filterTable = filterForm.FilterTable;
		}

        /// <summary>
        /// The log line reads TextItems[0] through [2], so the form must supply at least three
        /// entries. The command is logged before the device call.
        /// </summary>
        private void OnButtonPromptClick( Object sender, EventArgs e )
        {
            if ( null == m_promptForm )
                m_promptForm = new PromptForm();

            if ( DialogResult.OK == m_promptForm.ShowDialog( this ) )
            {
                try
                {
                    LogCommand( String.Format( "Prompt ({0}, {1}, {2})", m_promptForm.TextItems[0],  m_promptForm.TextItems[1],  m_promptForm.TextItems[2] ) );

                    m_device.Prompt( m_promptForm.TextItems );
                }
                catch ( DeviceNotAvailableException )
                {
                    LogCommand( "Device not available!" );
                }
            }
        }

		#region Private - Control Events
		/// <summary>
		/// Connect and disconnect use SubscribeEvent, and the three event kinds use AddEvent, each
		/// with this as the owner.
		/// </summary>
		private void OnDeviceSubscribe()
		{
			EventReceiver receiver = EventReceiver.Get( m_device );
			receiver.SubscribeEvent( 0, OnDeviceConnect, true, this );
			receiver.SubscribeEvent( 1, OnDeviceDisconnect, true, this );
			receiver.AddEvent( 23, OnEventReceived, true, this );
			receiver.AddEvent( 22, OnPageFault, true, this );
			receiver.AddEvent( 21, OnPoweredOn, true, this );
		}
		private void OnDeviceConnect( Object sender, EventArgs args )
		{
			UpdateUi();
		}
		private void OnDeviceDisconnect( Object sender, EventArgs args )
		{
			UpdateUi();
		}
		/// <summary>
		/// Returns early once disposed, because receiver callbacks can still arrive after the
		/// control has been disposed.
		/// </summary>
		private void OnEventReceived( Object sender, EventArgs args )
		{
			if (IsDisposed)
				return;
			
			EventReceivedArgs eventArgs = args as EventReceivedArgs;
			// The first packet byte is the token, and the rest is the payload. For example, a
			// packet {token, 01, 02} logs the bytes 01 and 02.
			SendEventToken token = (SendEventToken)eventArgs.Packet[0];

			// A token missing from the filter table is logged; one present is logged only while
			// its value is 1. OnLoad fills the table with every token from NotifyParam1 upward,
			// plus the powered-on and page-fault tokens, all set to 1, so every event starts out
			// visible until the filter dialog changes a value.
			if ( false == m_filterTable.ContainsKey(token.ToString()) || 
					1 == (int)(m_filterTable[token.ToString()]))
				LogEvent( string.Format("Event Received {0} : {1}",
					token, ArrayServices.ToString(eventArgs.Packet, 1, eventArgs.Packet.Length - 1 ) ) );
		}
		private void OnPageFault( Object sender, EventArgs args )
		{
			if (IsDisposed)
				return;
			// The virtual address is logged in hexadecimal, subject to the PageFault filter entry.
			PageFaultArgs eventArgs = args as PageFaultArgs; 
            if ( false == m_filterTable.ContainsKey(SagaToken.PageFault.ToString()) || 
					1 == (int)(m_filterTable[SagaToken.PageFault.ToString()]))
                LogEvent( String.Format( "PageFault : 0x{0:X}", eventArgs.VirtualAddress ) );
		}
		private void OnPoweredOn( Object sender, EventArgs args )
		{
			if (IsDisposed)
				return;
            if ( false == m_filterTable.ContainsKey(SagaToken.PoweredOn.ToString()) || 
					1 == (int)(m_filterTable[SagaToken.PoweredOn.ToString()]))
                LogEvent( "Powered On" );
		}
		#endregion
		#endregion //  Private - Methods
    }
}

/*
 * Shows a tree of devices under one "Devices" root node, with a properties pane that displays a
 * control for whichever node is selected. OnLoad adds the root node and subscribes to the device
 * manager through EventReceiver. Each new device then gets its own subscription to pairing and
 * connection events, and those events add, remove or re-icon child nodes of the root. Every node's
 * Tag holds a TagData that pairs the device with its control, so the same control instance is
 * reused each time its node is selected.
 */
namespace Calbelia.StreamPoint.Monitor.Device {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Calbelia.IO;
    using Calbelia.StreamPoint.Core;
    using Calbelia.StreamPoint.IO;
    using Calbelia.Runtime.Remoting;

    using Calbelia.StreamPoint.Monitor.CustomUI;

    public class DevicesForm : FormBase {
        private System.Windows.Forms.ImageList m_deviceImages;
        private System.Windows.Forms.Panel m_contentPanel;
        private System.Windows.Forms.Label m_lblMessage;
        private System.Windows.Forms.GroupBox m_propertiesGroupBox;
        private System.Windows.Forms.Panel m_propertiesPanel;
        private System.Windows.Forms.TreeView m_devicesTreeView;
        private System.Windows.Forms.Splitter m_splitter;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The enum values 0, 1 and 2 are used directly as positions in m_deviceImages, so
        /// reordering members changes which icon each node shows.
        /// </summary>
        private enum ImageIndex {
            Folder, NotConnected, Connected
        }

        protected DevicesForm() {
            InitializeComponent();
        }

        /// <summary>
        /// The stream point goes to FormBase, and OnLoad later hands m_streamPoint to the root
        /// node's RootControl.
        /// </summary>
        public DevicesForm(IStreamPoint streamPoint) : base(streamPoint) {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Every SubscribeEvent call in this form passes the form as its last argument, and
                // Close is called with that same form before the designer components are disposed.
                EventReceiver.Close(this);
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DevicesForm));
            this.m_deviceImages = new System.Windows.Forms.ImageList(this.components);
            this.m_devicesTreeView = new System.Windows.Forms.TreeView();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_contentPanel = new System.Windows.Forms.Panel();
            this.m_lblMessage = new System.Windows.Forms.Label();
            this.m_propertiesGroupBox = new System.Windows.Forms.GroupBox();
            this.m_propertiesPanel = new System.Windows.Forms.Panel();
            this.m_contentPanel.SuspendLayout();
            this.m_propertiesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_deviceImages
            // 
            this.m_deviceImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_deviceImages.ImageSize")));
            this.m_deviceImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_deviceImages.ImageStream")));
            this.m_deviceImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_devicesTreeView
            // 
            this.m_devicesTreeView.AccessibleDescription = resources.GetString("m_devicesTreeView.AccessibleDescription");
            this.m_devicesTreeView.AccessibleName = resources.GetString("m_devicesTreeView.AccessibleName");
            this.m_devicesTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_devicesTreeView.Anchor")));
            this.m_devicesTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_devicesTreeView.BackgroundImage")));
            this.m_devicesTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_devicesTreeView.Dock")));
            this.m_devicesTreeView.Enabled = ((bool)(resources.GetObject("m_devicesTreeView.Enabled")));
            this.m_devicesTreeView.Font = ((System.Drawing.Font)(resources.GetObject("m_devicesTreeView.Font")));
            this.m_devicesTreeView.FullRowSelect = true;
            this.m_devicesTreeView.ImageIndex = ((int)(resources.GetObject("m_devicesTreeView.ImageIndex")));
            this.m_devicesTreeView.ImageList = this.m_deviceImages;
            this.m_devicesTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_devicesTreeView.ImeMode")));
            this.m_devicesTreeView.Indent = ((int)(resources.GetObject("m_devicesTreeView.Indent")));
            this.m_devicesTreeView.ItemHeight = ((int)(resources.GetObject("m_devicesTreeView.ItemHeight")));
            this.m_devicesTreeView.Location = ((System.Drawing.Point)(resources.GetObject("m_devicesTreeView.Location")));
            this.m_devicesTreeView.Name = "m_devicesTreeView";
            this.m_devicesTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_devicesTreeView.RightToLeft")));
            this.m_devicesTreeView.SelectedImageIndex = ((int)(resources.GetObject("m_devicesTreeView.SelectedImageIndex")));
            this.m_devicesTreeView.Size = ((System.Drawing.Size)(resources.GetObject("m_devicesTreeView.Size")));
            this.m_devicesTreeView.TabIndex = ((int)(resources.GetObject("m_devicesTreeView.TabIndex")));
            this.m_devicesTreeView.Text = resources.GetString("m_devicesTreeView.Text");
            this.m_devicesTreeView.Visible = ((bool)(resources.GetObject("m_devicesTreeView.Visible")));
            this.m_devicesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnTryDevicesAfterSelect);
            // 
            // m_splitter
            // 
            this.m_splitter.AccessibleDescription = resources.GetString("m_splitter.AccessibleDescription");
            this.m_splitter.AccessibleName = resources.GetString("m_splitter.AccessibleName");
            this.m_splitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter.Anchor")));
            this.m_splitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter.BackgroundImage")));
            this.m_splitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter.Dock")));
            this.m_splitter.Enabled = ((bool)(resources.GetObject("m_splitter.Enabled")));
            this.m_splitter.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter.Font")));
            this.m_splitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter.ImeMode")));
            this.m_splitter.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter.Location")));
            this.m_splitter.MinExtra = ((int)(resources.GetObject("m_splitter.MinExtra")));
            this.m_splitter.MinSize = ((int)(resources.GetObject("m_splitter.MinSize")));
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter.RightToLeft")));
            this.m_splitter.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter.Size")));
            this.m_splitter.TabIndex = ((int)(resources.GetObject("m_splitter.TabIndex")));
            this.m_splitter.TabStop = false;
            this.m_splitter.Visible = ((bool)(resources.GetObject("m_splitter.Visible")));
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.AccessibleDescription = resources.GetString("m_contentPanel.AccessibleDescription");
            this.m_contentPanel.AccessibleName = resources.GetString("m_contentPanel.AccessibleName");
            this.m_contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_contentPanel.Anchor")));
            this.m_contentPanel.AutoScroll = ((bool)(resources.GetObject("m_contentPanel.AutoScroll")));
            this.m_contentPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_contentPanel.AutoScrollMargin")));
            this.m_contentPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_contentPanel.AutoScrollMinSize")));
            this.m_contentPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_contentPanel.BackgroundImage")));
            this.m_contentPanel.Controls.Add(this.m_lblMessage);
            this.m_contentPanel.Controls.Add(this.m_propertiesGroupBox);
            this.m_contentPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_contentPanel.Dock")));
            this.m_contentPanel.DockPadding.Left = 4;
            this.m_contentPanel.Enabled = ((bool)(resources.GetObject("m_contentPanel.Enabled")));
            this.m_contentPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_contentPanel.Font")));
            this.m_contentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_contentPanel.ImeMode")));
            this.m_contentPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_contentPanel.Location")));
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_contentPanel.RightToLeft")));
            this.m_contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_contentPanel.Size")));
            this.m_contentPanel.TabIndex = ((int)(resources.GetObject("m_contentPanel.TabIndex")));
            this.m_contentPanel.Text = resources.GetString("m_contentPanel.Text");
            this.m_contentPanel.Visible = ((bool)(resources.GetObject("m_contentPanel.Visible")));
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.AccessibleDescription = resources.GetString("m_lblMessage.AccessibleDescription");
            this.m_lblMessage.AccessibleName = resources.GetString("m_lblMessage.AccessibleName");
            this.m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblMessage.Anchor")));
            this.m_lblMessage.AutoSize = ((bool)(resources.GetObject("m_lblMessage.AutoSize")));
            this.m_lblMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblMessage.Dock")));
            this.m_lblMessage.Enabled = ((bool)(resources.GetObject("m_lblMessage.Enabled")));
            this.m_lblMessage.Font = ((System.Drawing.Font)(resources.GetObject("m_lblMessage.Font")));
            this.m_lblMessage.Image = ((System.Drawing.Image)(resources.GetObject("m_lblMessage.Image")));
            this.m_lblMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMessage.ImageAlign")));
            this.m_lblMessage.ImageIndex = ((int)(resources.GetObject("m_lblMessage.ImageIndex")));
            this.m_lblMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblMessage.ImeMode")));
            this.m_lblMessage.Location = ((System.Drawing.Point)(resources.GetObject("m_lblMessage.Location")));
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblMessage.RightToLeft")));
            this.m_lblMessage.Size = ((System.Drawing.Size)(resources.GetObject("m_lblMessage.Size")));
            this.m_lblMessage.TabIndex = ((int)(resources.GetObject("m_lblMessage.TabIndex")));
            this.m_lblMessage.Text = resources.GetString("m_lblMessage.Text");
            this.m_lblMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMessage.TextAlign")));
            this.m_lblMessage.Visible = ((bool)(resources.GetObject("m_lblMessage.Visible")));
            // 
            // m_propertiesGroupBox
            // 
            this.m_propertiesGroupBox.AccessibleDescription = resources.GetString("m_propertiesGroupBox.AccessibleDescription");
            this.m_propertiesGroupBox.AccessibleName = resources.GetString("m_propertiesGroupBox.AccessibleName");
            this.m_propertiesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertiesGroupBox.Anchor")));
            this.m_propertiesGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertiesGroupBox.BackgroundImage")));
            this.m_propertiesGroupBox.Controls.Add(this.m_propertiesPanel);
            this.m_propertiesGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertiesGroupBox.Dock")));
            this.m_propertiesGroupBox.Enabled = ((bool)(resources.GetObject("m_propertiesGroupBox.Enabled")));
            this.m_propertiesGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_propertiesGroupBox.Font")));
            this.m_propertiesGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertiesGroupBox.ImeMode")));
            this.m_propertiesGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_propertiesGroupBox.Location")));
            this.m_propertiesGroupBox.Name = "m_propertiesGroupBox";
            this.m_propertiesGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertiesGroupBox.RightToLeft")));
            this.m_propertiesGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_propertiesGroupBox.Size")));
            this.m_propertiesGroupBox.TabIndex = ((int)(resources.GetObject("m_propertiesGroupBox.TabIndex")));
            this.m_propertiesGroupBox.TabStop = false;
            this.m_propertiesGroupBox.Text = resources.GetString("m_propertiesGroupBox.Text");
            this.m_propertiesGroupBox.Visible = ((bool)(resources.GetObject("m_propertiesGroupBox.Visible")));
            // 
            // m_propertiesPanel
            // 
            this.m_propertiesPanel.AccessibleDescription = resources.GetString("m_propertiesPanel.AccessibleDescription");
            this.m_propertiesPanel.AccessibleName = resources.GetString("m_propertiesPanel.AccessibleName");
            this.m_propertiesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertiesPanel.Anchor")));
            this.m_propertiesPanel.AutoScroll = ((bool)(resources.GetObject("m_propertiesPanel.AutoScroll")));
            this.m_propertiesPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_propertiesPanel.AutoScrollMargin")));
            this.m_propertiesPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_propertiesPanel.AutoScrollMinSize")));
            this.m_propertiesPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertiesPanel.BackgroundImage")));
            this.m_propertiesPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertiesPanel.Dock")));
            this.m_propertiesPanel.Enabled = ((bool)(resources.GetObject("m_propertiesPanel.Enabled")));
            this.m_propertiesPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_propertiesPanel.Font")));
            this.m_propertiesPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertiesPanel.ImeMode")));
            this.m_propertiesPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_propertiesPanel.Location")));
            this.m_propertiesPanel.Name = "m_propertiesPanel";
            this.m_propertiesPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertiesPanel.RightToLeft")));
            this.m_propertiesPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_propertiesPanel.Size")));
            this.m_propertiesPanel.TabIndex = ((int)(resources.GetObject("m_propertiesPanel.TabIndex")));
            this.m_propertiesPanel.Text = resources.GetString("m_propertiesPanel.Text");
            this.m_propertiesPanel.Visible = ((bool)(resources.GetObject("m_propertiesPanel.Visible")));
            // 
            // DevicesForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_contentPanel);
            this.Controls.Add(this.m_splitter);
            this.Controls.Add(this.m_devicesTreeView);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "DevicesForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.m_contentPanel.ResumeLayout(false);
            this.m_propertiesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// Stored boxed in TreeNode.Tag and unboxed with a cast, so changing a copy never changes
        /// the value held by the node. The root node's entry has a null device.
        /// </summary>
        private struct TagData {
            public IDevice device;
            public BaseControl baseControl;

            public TagData(IDevice pDevice, BaseControl pBaseControl) {
                device = pDevice;
                baseControl = pBaseControl;
            }
        }

        /// <summary>
        /// Does a linear search of the root's direct children only and returns the first whose
        /// device Equals the argument. Returns null when nothing matches or when reading a device
        /// throws DeviceNotAvailableException. It needs the root node added in OnLoad, because it
        /// indexes Nodes[0].
        /// </summary>
        private TreeNode Find(IDevice device) {
            try {
                foreach (TreeNode child in m_devicesTreeView.Nodes[0].Nodes) {
                    IDevice deviceOfChild = ((TagData)child.Tag).device;
                    if (deviceOfChild != null && deviceOfChild.Equals(device)) {
                        return child;
                    }
                }
            }
            catch (DeviceNotAvailableException) {
                //bt device has already gone away 
                //just catch rather than return null
            }
            return null;
        }

        /// <summary>
        /// Picks the control from the first interface that matches, in this order:
        /// IBluetoothMaster, IGateway, INavigator, then a plain BaseControl. For example, a device
        /// that is both IBluetoothMaster and IGateway gets a DongleControl. There is no duplicate
        /// check here, so callers that must not add a node twice call Find first.
        /// </summary>
        private void AddDeviceToTree(IDevice device) {
            try {
                // FriendlyName is read before anything is added, so if it throws
                // DeviceNotAvailableException the tree is left unchanged.
                TreeNode newNode = new TreeNode(device.FriendlyName);
                //Create nodes with device and control
                if (device is IBluetoothMaster) {
                    newNode.Tag = new TagData(device, new DongleControl(device as IDongle));
                }
                else if (device is IGateway) {
                    newNode.Tag = new TagData(device, new GatewayControl((IGateway)device));
                }
                else if (device is INavigator) {
                    newNode.Tag = new TagData(device, new NavigatorControl(device as IAtlantaMediaRemote));
                }
                else {
                    newNode.Tag = new TagData(device, new BaseControl());
                }
                // Master devices start with the Connected icon. Every other device starts
                // NotConnected until a Connected event updates it.
                if (device is IBluetoothMaster) {
                    newNode.ImageIndex = (int)ImageIndex.Connected;
                    newNode.SelectedImageIndex = (int)ImageIndex.Connected;
                }
                else {
                    newNode.ImageIndex = (int)ImageIndex.NotConnected;
                    newNode.SelectedImageIndex = (int)ImageIndex.NotConnected;
                }
                m_devicesTreeView.Nodes[0].Nodes.Add(newNode);
                // Expanding keeps the new child visible under the root.
                m_devicesTreeView.ExpandAll();
            }
            catch (DeviceNotAvailableException) {
                //device has already gone away
                //just catch rather than invalid node
            }
        }

        /// <summary>
        /// Does nothing when the device has no node.
        /// </summary>
        private void RemoveDeviceFromTree(IDevice device) {
            try {
                TreeNode node = Find(device);
                if (node != null) {
                    node.Remove();
                }
            }
            catch (DeviceNotAvailableException) {
                //device has already gone away before you could remove it 
                //just catch rather than invalid node
            }
        }

        private void UpdateOnPairing(IDevice device, bool paired) {
            try {
                if (paired) {
                    AddDeviceToTree(device);
                }
                else {
                    RemoveDeviceFromTree(device);
                }
            }
            catch (DeviceNotAvailableException) {
                //device has already gone away on pair 
                //just catch rather than throw
            }
        }

        /// <summary>
        /// Slave devices keep their node and only switch icons, so a connect event for a slave with
        /// no node does nothing. Other devices are added on connect (only if Find returns null) and
        /// removed on disconnect. Example: a gateway connects, Find returns null and a node is
        /// added. It then disconnects and that node is removed.
        /// </summary>
        private void UpdateOnConnection(IDevice device, bool connected) {
            try {
                if (connected) {
                    TreeNode node = Find(device);
                    if (device is IBluetoothSlave) {
                        if (node != null) {
                            node.ImageIndex = (int)ImageIndex.Connected;
                            node.SelectedImageIndex = (int)ImageIndex.Connected;
                        }
                    }
                    else if (node == null) {
                        AddDeviceToTree(device);
                    }
                }
                else {
                    TreeNode node = Find(device);
                    if (device is IBluetoothSlave) {
                        if (node != null) {
                            node.ImageIndex = (int)ImageIndex.NotConnected;
                            node.SelectedImageIndex = (int)ImageIndex.NotConnected;
                        }
                    }
                    else {
                        RemoveDeviceFromTree(device);
                    }
                }
            }
            catch (DeviceNotAvailableException) {
                //device is no longer available to get info from 
                //just catch rather than return false state (show device)
            }
        }


        #endregion

        #region Event Handlers
        /// <summary>
        /// Called once the Subscribe made in OnLoad completes, with the device manager as sender.
        /// Only then is the NewDevice event hooked.
        /// </summary>
        private void OnDeviceManagerSubscribe(object sender, EventArgs args) {
            IDeviceManager deviceManager = sender as IDeviceManager;

            EventReceiver receiver = EventReceiver.Get(deviceManager);

            receiver.SubscribeEvent((int)DeviceManagerEvent.NewDevice,
                                    new EventHandler(OnNewDevice),
                                    true, this);
        }

        /// <summary>
        /// Uses the same two steps as the device manager: subscribe to the device first, then
        /// attach its event handlers in the callback. The args must be NewDeviceArgs.
        /// </summary>
        private void OnNewDevice(object sender, EventArgs args) {
            IDevice device = (args as NewDeviceArgs).Device;

            EventReceiver receiver = EventReceiver.Get(device);

            receiver.Subscribe(new EventHandler(OnDeviceSubscribe));
        }

        /// <summary>
        /// Hooks pairing and connection events. Each handler below only casts the sender and
        /// forwards it to UpdateOnPairing or UpdateOnConnection.
        /// </summary>
        private void OnDeviceSubscribe(object sender, EventArgs args) {
            IDevice device = sender as IDevice;

            EventReceiver receiver = EventReceiver.Get(device);

            receiver.SubscribeEvent((int)BluetoothEvent.Paired,
                                    new EventHandler(OnDevicePaired),
                                    true, this);

            receiver.SubscribeEvent((int)BluetoothEvent.Unpaired,
                                    new EventHandler(OnDeviceUnpaired),
                                    true, this);

            receiver.SubscribeEvent((int)DeviceEvent.Connected,
                                    new EventHandler(OnDeviceConnected),
                                    true, this);

            receiver.SubscribeEvent((int)DeviceEvent.Disconnected,
                                    new EventHandler(OnDeviceDisconnected),
                                    true, this);
        }

        private void OnDevicePaired(object sender, EventArgs args) {
            IDevice device = sender as IDevice;

            UpdateOnPairing(device, true);
        }

        private void OnDeviceUnpaired(object sender, EventArgs args) {
            IDevice device = sender as IDevice;

            UpdateOnPairing(device, false);
        }

        private void OnDeviceConnected(object sender, EventArgs args) {
            IDevice device = sender as IDevice;

            UpdateOnConnection(device, true);
        }

        private void OnDeviceDisconnected(object sender, EventArgs args) {
            IDevice device = sender as IDevice;

            UpdateOnConnection(device, false);
        }

        #endregion

        /// <summary>
        /// AddRootNode, DeviceManager event handling in OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            //adding the root node to tree

            TreeNode rootNode = new TreeNode("Devices");
            rootNode.ImageIndex = (int)ImageIndex.Folder;
            rootNode.SelectedImageIndex = (int)ImageIndex.Folder;
            // The root has no device, only a RootControl, so selecting it shows stream-point level
            // information.
            rootNode.Tag = new TagData(null, new RootControl(m_streamPoint));
            // The root must exist before subscribing, because every handler that adds or finds
            // nodes works on Nodes[0].
            m_devicesTreeView.Nodes.Add(rootNode);

            // The engine singleton is cast to IDeviceEngine to reach its device manager, and the
            // subscription's completion triggers OnDeviceManagerSubscribe.
            EventReceiver.Get(
                ((IDeviceEngine)StreamPointEngine.Instance).DeviceManager).Subscribe(
                                                    new EventHandler(OnDeviceManagerSubscribe));

        }

        /// <summary>
        /// Hides every control already in the panel, then shows the selected node's control. A
        /// control is added and docked only the first time its node is selected, and later
        /// selections reuse it.
        /// </summary>
        private void OnTryDevicesAfterSelect(object sender, TreeViewEventArgs e) {
            foreach (Control ctrl in m_propertiesPanel.Controls) {
                ctrl.Hide();
            }

            BaseControl deviceControl = ((TagData)m_devicesTreeView.SelectedNode.Tag).baseControl;
            if (!m_propertiesPanel.Contains(deviceControl)) {
                m_propertiesPanel.Controls.Add(deviceControl);
                deviceControl.Dock = DockStyle.Fill;
            }

            // Refreshes the control's contents on every selection, not only when it is first
            // added.
            deviceControl.UpdateUi();

            // All added controls are docked Fill, so bringing this one to the front makes it the
            // one laid out on top.
            deviceControl.BringToFront();
            deviceControl.Show();
        }
    }
}

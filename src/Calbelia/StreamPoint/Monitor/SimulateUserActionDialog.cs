/*
 * Lists the key bindings of one leaf menu item and replays a chosen binding's actions against the
 * device, as if a user had pressed that key. The constructor walks the item's bindings and labels
 * each one with its hardware event code and the name found in the device configuration. Selecting
 * a binding fills the action list, with each action's check state showing whether it can run on
 * the PC. Execute builds one command buffer per action and starts a thread for it, which wraps the
 * buffer in a packet and raises it as a received event.
 */
namespace Calbelia.StreamPoint.Monitor
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Calbelia.IO;
	using Calbelia.StreamPoint.Text;
	using Calbelia.StreamPoint.Device;
	using Calbelia.StreamPoint.Device.Core;
	using Calbelia.StreamPoint.Device.Vmm;
	using Calbelia.StreamPoint.Device.MediaRemote;
	using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
	using Calbelia.StreamPoint.Monitor.CustomUI;


	using Action = Calbelia.StreamPoint.Device.MediaRemote.Action;

	public class SimulateUserActionDialog : DialogBase
	{
		private ILeafMenuItemMemoryObject m_leafMenuItemMemoryObject;
		private Component m_device;
		private byte[] m_commandBuffer;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.ListBox lstBindings;
		private System.Windows.Forms.Button btnExecute;
		private System.Windows.Forms.GroupBox m_groupBox1;
		private System.Windows.Forms.CheckedListBox chkActions;

		public SimulateUserActionDialog(ILeafMenuItemMemoryObject leafMenuItemMemoryObject, Component device) : this()
		{
			m_leafMenuItemMemoryObject = leafMenuItemMemoryObject;
			m_device = device;
			// Bindings form a linked list ended by a null NextMemoryObject, so an item with no
			// bindings leaves the list empty.
			for( IBindingMemoryObject bindingMemoryObject = leafMenuItemMemoryObject.FirstBindingMemoryObject; bindingMemoryObject != null; bindingMemoryObject = bindingMemoryObject.NextMemoryObject)
			{
				byte hardwareEvent = bindingMemoryObject.Binding.HardwareEvent;
				// For event 10 the code is "0x0A"; the XPath returns the id of the HardwareEvents
				// entry whose text equals that code, or "undefined" when no entry matches.
				string hexIndex = "0x" + hardwareEvent.ToString("X02");
				string xpathExpr = "//Dictionary[@id='HardwareEvents']/Entry[.='" + hexIndex + "']/@id";
				string name = m_device.Configuration.Root.GetVariable(xpathExpr, "undefined");

				BindingCustom binding = new BindingCustom(hexIndex + ": " + name, bindingMemoryObject);

				lstBindings.Items.Add(binding);
			}
		}

		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			// Does nothing when no binding is selected.
			BindingCustom bindingCustom = (BindingCustom) lstBindings.SelectedItem;
			if( bindingCustom == null ) return;

			IBinding binding = bindingCustom.BindingMemoryObject.Binding;
			foreach( IAction iaction in binding.Actions )
			{
				Action action = (Action) iaction;

				// Each action that cannot run on the PC needs its own confirmation, and answering
				// No skips only that action.
				bool execute = action.IsExecutableOnPC;
				if( !execute )
				{
					execute = MessageBox.Show("This action is not executable on the PC. Do you wish to continue attemting execution onthe PC with unpredictable results ?", "StreamPoint Monitor", MessageBoxButtons.YesNo) == DialogResult.Yes;
				}

				if( execute )
				{
					// The buffer holds a lead byte, the parameters, then three address bytes; with
					// 2 parameters it is 6 bytes: [0]=0xD3, [1..2]=parameters, [3]=bits 16-23 and
					// [4]=bits 8-15 of VirtualAddress, [5]=low byte of Offset.
					m_commandBuffer = new byte[1 + action.Parameters.Length + 3];
					m_commandBuffer[0] = System.Convert.ToByte("0xD3", 16);

					int commandIndex = 0;
					for( ; commandIndex < action.Parameters.Length; commandIndex++)
					{
						m_commandBuffer[commandIndex + 1] = action.Parameters[commandIndex];
					}
						
					int address = m_leafMenuItemMemoryObject.VirtualAddress;
					m_commandBuffer[commandIndex + 1] = (byte) (address >> 16);
					m_commandBuffer[commandIndex + 2] = (byte) (address >> 8);
					m_commandBuffer[commandIndex + 3] = (byte) (m_leafMenuItemMemoryObject.Offset);

					// Each executable action starts its own thread that is handed this action's
					// own buffer, so a later action in the same loop cannot change its bytes.
					System.Threading.ParameterizedThreadStart executeThread = new System.Threading.ParameterizedThreadStart(LaunchAction);
					System.Threading.Thread thread = new System.Threading.Thread(executeThread);
					thread.Start(m_commandBuffer);
				}
			}
		}

		private void LaunchAction(object state)
		{
			byte[] commandBuffer = (byte[]) state;
			// On the worker thread, the first byte becomes the packet's first argument and the
			// remaining bytes its payload.
			int len = commandBuffer.Length - 1;
			byte[] cmd = new byte[len];
			Array.Copy(commandBuffer, 1, cmd, 0, len);
			SagaPacket packet = new SagaPacket(commandBuffer[0], cmd);

			m_device.AtlantaMediaRemote.BeginRaiseEventReceived(packet);
		}

		private void lstBindings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			chkActions.Items.Clear();

			BindingCustom binding = (BindingCustom) lstBindings.SelectedItem;
			if( binding == null ) return;
			IBinding ibinding = binding.BindingMemoryObject.Binding;

			foreach( IAction iaction in ibinding.Actions )
			{
				Action action = (Action) iaction;
				// The text is the action code as two hex digits, followed by the parameters.
				chkActions.Items.Add("0x" + action.Code.ToString("X2") + " " + TextUtils.Str(action.Parameters), action.IsExecutableOnPC);
			}
		}

		/// <summary>
		/// Only builds the controls; the public constructor chains to it so that lstBindings exists
		/// before it is filled.
		/// </summary>
		private SimulateUserActionDialog()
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
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_label1 = new System.Windows.Forms.Label();
			this.lstBindings = new System.Windows.Forms.ListBox();
			this.btnExecute = new System.Windows.Forms.Button();
			this.m_groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkActions = new System.Windows.Forms.CheckedListBox();
			this.m_groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_label1
			// 
			this.m_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.m_label1.Location = new System.Drawing.Point(8, 0);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(384, 28);
			this.m_label1.TabIndex = 1;
			this.m_label1.Text = "Select the hardware key you the user is pushing in this given node of the navigati" +
				"on menu";
			// 
			// lstBindings
			// 
			this.lstBindings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstBindings.Location = new System.Drawing.Point(8, 32);
			this.lstBindings.Name = "lstBindings";
			this.lstBindings.Size = new System.Drawing.Size(208, 238);
			this.lstBindings.TabIndex = 2;
			this.lstBindings.SelectedIndexChanged += new System.EventHandler(this.lstBindings_SelectedIndexChanged);
			// 
			// btnExecute
			// 
			this.btnExecute.Location = new System.Drawing.Point(317, 168);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.TabIndex = 3;
			this.btnExecute.Text = "&Execute";
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// m_groupBox1
			// 
			this.m_groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.chkActions});
			this.m_groupBox1.Location = new System.Drawing.Point(224, 32);
			this.m_groupBox1.Name = "m_groupBox1";
			this.m_groupBox1.Size = new System.Drawing.Size(168, 132);
			this.m_groupBox1.TabIndex = 4;
			this.m_groupBox1.TabStop = false;
			this.m_groupBox1.Text = "Actions";
			// 
			// chkActions
			// 
			this.chkActions.Location = new System.Drawing.Point(8, 16);
			this.chkActions.Name = "chkActions";
			this.chkActions.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.chkActions.Size = new System.Drawing.Size(152, 109);
			this.chkActions.TabIndex = 0;
			// 
			// SimulateUserActionDialog
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_groupBox1,
																		  this.btnExecute,
																		  this.lstBindings,
																		  this.m_label1});
			this.Name = "SimulateUserActionDialog";
			this.m_groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

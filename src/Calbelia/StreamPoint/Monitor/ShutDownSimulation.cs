/*
 * Shows a dialog with one button, which InitializeComponent wires to OnShutDown. The streamPoint
 * constructor calls this() to build the controls and then keeps its argument in m_streamPoint. The
 * form opens centred on its parent and is kept off the taskbar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.Core;

namespace Calbelia.StreamPoint.Monitor
{
	public class ShutDownSimulation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnShutDown;

		#region Private instance's member

		/// <summary>
		/// This field stays null when the parameterless constructor is used.
		/// </summary>
		private Calbelia.StreamPoint.Core.IStreamPoint m_streamPoint;

		#endregion


		public ShutDownSimulation(Calbelia.StreamPoint.Core.IStreamPoint streamPoint) : this()
		{
			m_streamPoint = streamPoint;
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ShutDownSimulation()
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
			// Components are disposed only when disposing is true; the base form always runs
			// afterwards.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.btnShutDown = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnShutDown
			// 
			this.btnShutDown.Location = new System.Drawing.Point(16, 32);
			this.btnShutDown.Name = "btnShutDown";
			this.btnShutDown.Size = new System.Drawing.Size(168, 48);
			this.btnShutDown.TabIndex = 0;
			this.btnShutDown.Text = "Shutdown Main.Engine";
			this.btnShutDown.Click += new System.EventHandler(this.OnShutDown);
			// 
			// ShutDownSimulation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 230);
			this.Controls.Add(this.btnShutDown);
			this.Name = "ShutDownSimulation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ShutDownSimulation";
			this.ResumeLayout(false);

		}
		#endregion

		#region Events Handlers

		private void OnShutDown(object sender, System.EventArgs e)
		{
		}
        #endregion

	}
}

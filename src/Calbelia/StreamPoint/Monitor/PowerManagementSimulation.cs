/*
 * Shows a dialog of eight buttons, one for each power or session event: log off and on, entering
 * and leaving standby and hibernate, and fast user switching out and in. InitializeComponent wires
 * each button to its own click handler. The streamPoint constructor runs the parameterless
 * constructor first, so the controls exist before it stores its argument in m_streamPoint. The
 * form opens centred on its parent and is kept off the taskbar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
	public class PowerManagementSimulation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnLogOff;
		private System.Windows.Forms.Button btnLogOn;
		private System.Windows.Forms.Button btnEnterStandBy;
		private System.Windows.Forms.Button btnExitStandBy;
		private System.Windows.Forms.Button btnEnterHibernate;
		private System.Windows.Forms.Button btnExitHibernate;
		private System.Windows.Forms.Button btnFastSwitchIn;
		private System.Windows.Forms.Button FbtnFastSwitchOut;


		#region Private instance's member

		/// <summary>
		/// This field stays null when the form is built with the parameterless constructor.
		/// </summary>
		private Calbelia.StreamPoint.Core.IStreamPoint m_streamPoint;

		#endregion


		public PowerManagementSimulation(Calbelia.StreamPoint.Core.IStreamPoint streamPoint) : this()
		{
			m_streamPoint = streamPoint;
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public PowerManagementSimulation()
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
			// Owned components are released only on explicit disposal; the finalizer path leaves
			// cleanup to the base form.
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

		/// <summary>
		/// The left column sits at x 8 and the right at x 192, with buttons 168 by 48 and rows at y
		/// 8, 64, 120 and 176, so the last row ends at 224, inside the 368 by 230 client area.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnLogOff = new System.Windows.Forms.Button();
			this.btnLogOn = new System.Windows.Forms.Button();
			this.btnExitStandBy = new System.Windows.Forms.Button();
			this.btnEnterStandBy = new System.Windows.Forms.Button();
			this.btnExitHibernate = new System.Windows.Forms.Button();
			this.btnEnterHibernate = new System.Windows.Forms.Button();
			this.btnFastSwitchIn = new System.Windows.Forms.Button();
			this.FbtnFastSwitchOut = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnLogOff
			// 
			this.btnLogOff.Location = new System.Drawing.Point(8, 8);
			this.btnLogOff.Name = "btnLogOff";
			this.btnLogOff.Size = new System.Drawing.Size(168, 48);
			this.btnLogOff.TabIndex = 0;
			this.btnLogOff.Text = "Test Log Off";
			this.btnLogOff.Click += new System.EventHandler(this.OnLogOff);
			// 
			// btnLogOn
			// 
			this.btnLogOn.Location = new System.Drawing.Point(192, 8);
			this.btnLogOn.Name = "btnLogOn";
			this.btnLogOn.Size = new System.Drawing.Size(168, 48);
			this.btnLogOn.TabIndex = 1;
			this.btnLogOn.Text = "Test Log On";
			this.btnLogOn.Click += new System.EventHandler(this.OnLogon);
			// 
			// btnExitStandBy
			// 
			this.btnExitStandBy.Location = new System.Drawing.Point(192, 64);
			this.btnExitStandBy.Name = "btnExitStandBy";
			this.btnExitStandBy.Size = new System.Drawing.Size(168, 48);
			this.btnExitStandBy.TabIndex = 3;
			this.btnExitStandBy.Text = "Test Exit StandBy";
			this.btnExitStandBy.Click += new System.EventHandler(this.OnExitStandBy);
			// 
			// btnEnterStandBy
			// 
			this.btnEnterStandBy.Location = new System.Drawing.Point(8, 64);
			this.btnEnterStandBy.Name = "btnEnterStandBy";
			this.btnEnterStandBy.Size = new System.Drawing.Size(168, 48);
			this.btnEnterStandBy.TabIndex = 2;
			this.btnEnterStandBy.Text = "Test Enter StandBy";
			this.btnEnterStandBy.Click += new System.EventHandler(this.OnEnterStandBy);
			// 
			// btnExitHibernate
			// 
			this.btnExitHibernate.Location = new System.Drawing.Point(192, 120);
			this.btnExitHibernate.Name = "btnExitHibernate";
			this.btnExitHibernate.Size = new System.Drawing.Size(168, 48);
			this.btnExitHibernate.TabIndex = 5;
			this.btnExitHibernate.Text = "Test Exit Hibernate";
			this.btnExitHibernate.Click += new System.EventHandler(this.OnExitHibernate);
			// 
			// btnEnterHibernate
			// 
			this.btnEnterHibernate.Location = new System.Drawing.Point(8, 120);
			this.btnEnterHibernate.Name = "btnEnterHibernate";
			this.btnEnterHibernate.Size = new System.Drawing.Size(168, 48);
			this.btnEnterHibernate.TabIndex = 4;
			this.btnEnterHibernate.Text = "Test Enter Hibernate";
			this.btnEnterHibernate.Click += new System.EventHandler(this.OnEnterHibernate);
			// 
			// btnFastSwitchIn
			// 
			this.btnFastSwitchIn.Location = new System.Drawing.Point(192, 176);
			this.btnFastSwitchIn.Name = "btnFastSwitchIn";
			this.btnFastSwitchIn.Size = new System.Drawing.Size(168, 48);
			this.btnFastSwitchIn.TabIndex = 7;
			this.btnFastSwitchIn.Text = "Fats User Switch In";
			this.btnFastSwitchIn.Click += new System.EventHandler(this.OnFastUserSwitchIn);
			// 
			// FbtnFastSwitchOut
			// 
			this.FbtnFastSwitchOut.Location = new System.Drawing.Point(8, 176);
			this.FbtnFastSwitchOut.Name = "FbtnFastSwitchOut";
			this.FbtnFastSwitchOut.Size = new System.Drawing.Size(168, 48);
			this.FbtnFastSwitchOut.TabIndex = 6;
			this.FbtnFastSwitchOut.Text = "Fast User Switch Out";
			this.FbtnFastSwitchOut.Click += new System.EventHandler(this.OnFastUserSwitchOut);
			// 
			// PowerManagementSimulation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 230);
			this.Controls.Add(this.btnFastSwitchIn);
			this.Controls.Add(this.FbtnFastSwitchOut);
			this.Controls.Add(this.btnExitHibernate);
			this.Controls.Add(this.btnEnterHibernate);
			this.Controls.Add(this.btnExitStandBy);
			this.Controls.Add(this.btnEnterStandBy);
			this.Controls.Add(this.btnLogOn);
			this.Controls.Add(this.btnLogOff);
			this.Name = "PowerManagementSimulation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PowerManagementSimulation";
			this.ResumeLayout(false);

		}
		#endregion

		#region Events Handlers

		private void OnLogOff(object sender, System.EventArgs e)
		{

		}

		private void OnLogon(object sender, System.EventArgs e)
		{

		}

		private void OnEnterStandBy(object sender, System.EventArgs e)
		{

		}

		private void OnExitStandBy(object sender, System.EventArgs e)
		{

		}

		private void OnEnterHibernate(object sender, System.EventArgs e)
		{

		}

		private void OnExitHibernate(object sender, System.EventArgs e)
		{

		}

		private void OnFastUserSwitchOut(object sender, System.EventArgs e)
		{

		}

		private void OnFastUserSwitchIn(object sender, System.EventArgs e)
		{

		}

		#endregion

	}
}

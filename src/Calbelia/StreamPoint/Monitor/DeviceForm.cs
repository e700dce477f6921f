using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Monitor.CustomUI;
using Calbelia.StreamPoint.Device.Core;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Summary description for DeviceForm.
	/// </summary>
	public class DeviceForm : FormBase
	{
		protected DeviceForm() : base()
		{
			InitializeComponent();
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
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Use this constructor at runtime; the parameterless one exists for the designer and
		/// derived forms and leaves m_device null.
		/// </summary>
		public DeviceForm(IStreamPoint streamPoint, IDevice device) : base(streamPoint)
		{
			InitializeComponent();
			m_device = device;
		}

		/// <summary>
		/// Set once at construction and never changed here; derived views read it directly.
		/// </summary>
		protected IDevice m_device;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// DeviceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(292, 255);
			this.Name = "DeviceForm";
			this.Text = "DeviceForm";
		}
		#endregion

		private System.ComponentModel.IContainer components = null;
	}
}

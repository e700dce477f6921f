/*
 * A base form that stores a source for derived forms and passes the stream point on to FormBase.
 * LogEvent can be called from any thread. It posts DoLogEvent to the form's UI thread with
 * BeginInvoke and returns without waiting, and DoLogEvent then appends a timestamped row to the
 * given ListView.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Monitor.CustomUI;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Common pattern interface for tesiting Sources
	/// </summary>
	public class SourceForm : FormBase
	{
		#region fields

		/// <summary>
		/// Null when a derived form uses the protected parameterless constructor.
		/// </summary>
		protected StreamPoint.Source.Core.ISource m_source;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		/// <summary>
		/// Has the same signature as DoLogEvent so that method can be wrapped and marshalled
		/// through BeginInvoke.
		/// </summary>
		private delegate void LogEventHandler(object sender, 
			string eventName, string description, ListView listView);

		#region constructor
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SourceForm));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "SourceForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");

		}
		#endregion	

		protected SourceForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public SourceForm(Core.IStreamPoint streamPoint, StreamPoint.Source.Core.ISource source)
			:base(streamPoint)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_source = source;
		}
		#endregion		

		protected void LogEvent
			(object sender, string eventName, string description, ListView listView)
		{
			LogEventHandler logEvent = new LogEventHandler(DoLogEvent);
			// Because the call is asynchronous, the row may appear after LogEvent returns.
			// Control.BeginInvoke also needs the form's window handle to exist.
			this.BeginInvoke(logEvent, 
				new object[] {sender, eventName, description, listView});
		}

		private void DoLogEvent
			(object sender, string eventName, string description, ListView listView)
		{
			// The timestamp is taken when the UI thread runs this method, not when LogEvent was
			// called. Cells follow the order time, sender, event name, description.
			ListViewItem lvi = new ListViewItem
				(
				new string[] 
					{
						DateTime.Now.ToString(), 
						sender.ToString(),
						eventName,
						description
					}
				);
			listView.Items.Add(lvi);
			// Scrolls the list so the newest row stays in view.
			lvi.EnsureVisible();

		}


	}

}

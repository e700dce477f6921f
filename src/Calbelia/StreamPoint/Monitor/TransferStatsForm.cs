/*
 * Shows a window where the user switches a device's transfer-log categories on and off, one
 * checkbox per category. The public constructor reaches the transfer log through the device's
 * client layer and shows the device's friendly name. It then copies the log's seven flags into the
 * checkboxes. After that, each checkbox's CheckedChanged handler writes the box's new state
 * straight back to the matching flag, so the log holds the settings and the form keeps no copy of
 * its own. If the log cannot be obtained, the field holding it stays null and neither the initial
 * copy nor any handler does anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Summary description for TransferStatsForm.
	/// </summary>
	public class TransferStatsForm : CustomUI.FormBase
	{
		/// <summary>
		/// Its text comes only from the resource entry set in InitializeComponent, and no code in
		/// this class changes it afterwards, unlike lblDvName.
		/// </summary>
		private System.Windows.Forms.Label lblDevName;
		/// <summary>
		/// The public constructor overwrites this label's text with the device's FriendlyName. If
		/// that call throws DeviceNotAvailableException, the label keeps the text loaded from the
		/// resources.
		/// </summary>
		private System.Windows.Forms.Label lblDvName;
		private System.Windows.Forms.Splitter m_splitter2;
		/// <summary>
		/// Each checkbox is tied to one boolean flag of the transfer log, this one to
		/// LogPageCreation. The tie exists in three places: a line in InitializeCheckBoxes, a
		/// handler that writes the flag back, and the handler wiring in InitializeComponent. A new
		/// flag needs all three.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxPageCreation;
		private System.Windows.Forms.CheckBox checkBoxPageDeletion;
		private System.Windows.Forms.CheckBox checkBoxPageFault;
		private System.Windows.Forms.CheckBox checkBoxPageTransfer;
		/// <summary>
		/// label1 through label4 show resource text only and are not referenced anywhere after
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Tied to the log's LogMenuPosition flag through InitializeCheckBoxes and
		/// checkBoxMenuPosition_CheckedChanged.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxMenuPosition;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Tied to the log's LogDataSent flag through InitializeCheckBoxes and
		/// checkBoxDataSent_CheckedChanged.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxDataSent;
		/// <summary>
		/// Declared last but created third in InitializeComponent; declaration order has no effect
		/// on layout, tab order or the order of handler calls.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxPageValidation;

		/// <summary>
		/// The device passed to the public constructor. In this class it is read only inside that
		/// constructor, to reach its client layer and its friendly name. It stays null when the
		/// protected constructor is used.
		/// </summary>
		private StreamPoint.IO.IDevice m_device = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The log whose flags the checkboxes edit. It is set at most once, in the public
		/// constructor. Null means no log is available, either because the device threw
		/// DeviceNotAvailableException or because the protected constructor was used. Every reader
		/// and writer of it in this class checks for null first.
		/// </summary>
		StreamPoint.Device.MediaRemote.ITransferLog m_transferLog = null;

		/// <summary>
		/// Builds the controls only. m_device and m_transferLog stay null, so the checkboxes show
		/// their resource defaults and toggling them changes nothing outside the form.
		/// </summary>
		protected TransferStatsForm ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent ();
		}
		

		/// <summary>
		/// Order matters here. InitializeComponent must run first so that the checkboxes exist and
		/// their handlers are wired. Then the log is looked up, and only after that are the
		/// checkboxes filled from it.
		/// </summary>
		public TransferStatsForm (Core.IStreamPoint streamPoint, StreamPoint.IO.IDevice device)
			: base (streamPoint)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent ();
			// Stores the stream point in the inherited m_streamPoint field, in addition to passing
			// it to the base constructor above.
			m_streamPoint = streamPoint;
			m_device = device;
			// Only DeviceNotAvailableException is caught, and it is swallowed. The form still
			// opens, showing whatever the statements before the throw managed to set. Any other
			// exception leaves the constructor.
			try 
			{
				// Reaches the log by viewing the device's ClientLayer as IMediaRemoteDevice. It is
				// assigned before the label is filled, so if FriendlyName is the call that throws,
				// the log is already stored and the checkboxes still work.
				m_transferLog = (m_device.ClientLayer as StreamPoint.Device.MediaRemote.IMediaRemoteDevice).TransferLog;
				// Runs only if the log lookup above did not throw. When it is skipped, lblDvName
				// keeps its resource text.
				lblDvName.Text = m_device.FriendlyName;
			}
			catch (Calbelia.IO.DeviceNotAvailableException) {}

			// Initialize checkboxes, based on the (possibly persisted) values in the transfer log
			InitializeCheckBoxes ();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// disposing is true when called through Dispose() and false from the finalizer. Only
			// in the first case may other managed objects such as the container be touched.
			if (disposing)
			{
				// InitializeComponent as shown never assigns components, so it can still be null
				// here; the check avoids calling Dispose on null.
				if (components != null) 
				{
					components.Dispose ();
				}
			}
			// Always reached, whatever disposing is, so the base form releases its own window and
			// child controls in both paths.
			base.Dispose (disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			// The ResourceManager is keyed by this form's type, so every value below is read from
			// the resource set that belongs to TransferStatsForm. The lookup uses the current UI
			// culture, and this is how texts and layout can change per language.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TransferStatsForm));
			// All controls are constructed first; their properties are set afterwards, inside the
			// SuspendLayout block.
			this.lblDevName = new System.Windows.Forms.Label();
			this.lblDvName = new System.Windows.Forms.Label();
			this.m_splitter2 = new System.Windows.Forms.Splitter();
			this.checkBoxPageCreation = new System.Windows.Forms.CheckBox();
			this.checkBoxPageDeletion = new System.Windows.Forms.CheckBox();
			this.checkBoxPageValidation = new System.Windows.Forms.CheckBox();
			this.checkBoxPageFault = new System.Windows.Forms.CheckBox();
			this.checkBoxPageTransfer = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxMenuPosition = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.checkBoxDataSent = new System.Windows.Forms.CheckBox();
			// Suspends layout until ResumeLayout at the end, so that setting sizes, positions and
			// docking one at a time does not lay out the form after each change.
			this.SuspendLayout();
			// 
			// lblDevName
			// 
			this.lblDevName.AccessibleDescription = resources.GetString("lblDevName.AccessibleDescription");
			// GetString returns the entry as a string, or null if no entry with that key exists;
			// null here just leaves the accessible name unset.
			this.lblDevName.AccessibleName = resources.GetString("lblDevName.AccessibleName");
			// GetObject returns object, so each value is cast to the property's type. The entry
			// must exist and hold that type: unboxing a missing entry into an enum or struct
			// throws NullReferenceException, and an entry of another type throws
			// InvalidCastException. The form then fails to construct.
			this.lblDevName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDevName.Anchor")));
			this.lblDevName.AutoSize = ((bool)(resources.GetObject("lblDevName.AutoSize")));
			this.lblDevName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDevName.Dock")));
			this.lblDevName.Enabled = ((bool)(resources.GetObject("lblDevName.Enabled")));
			this.lblDevName.Font = ((System.Drawing.Font)(resources.GetObject("lblDevName.Font")));
			this.lblDevName.Image = ((System.Drawing.Image)(resources.GetObject("lblDevName.Image")));
			this.lblDevName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDevName.ImageAlign")));
			// ImageIndex comes from the resources as an int; with no ImageList assigned anywhere
			// in this class it selects no image.
			this.lblDevName.ImageIndex = ((int)(resources.GetObject("lblDevName.ImageIndex")));
			this.lblDevName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDevName.ImeMode")));
			this.lblDevName.Location = ((System.Drawing.Point)(resources.GetObject("lblDevName.Location")));
			// Name is a literal, not a resource, so it stays the same across cultures; only the
			// values read through resources vary.
			this.lblDevName.Name = "lblDevName";
			this.lblDevName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDevName.RightToLeft")));
			this.lblDevName.Size = ((System.Drawing.Size)(resources.GetObject("lblDevName.Size")));
			// Tab order comes from the resource TabIndex values, not from the order in which
			// controls are created or added.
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
			// Design-time text only; the public constructor replaces it with the device's
			// FriendlyName unless the lookup throws.
			this.lblDvName.Text = resources.GetString("lblDvName.Text");
			this.lblDvName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDvName.TextAlign")));
			this.lblDvName.Visible = ((bool)(resources.GetObject("lblDvName.Visible")));
			// 
			// m_splitter2
			// 
			this.m_splitter2.AccessibleDescription = resources.GetString("m_splitter2.AccessibleDescription");
			this.m_splitter2.AccessibleName = resources.GetString("m_splitter2.AccessibleName");
			this.m_splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter2.Anchor")));
			// The splitter is configured from resources like every other control; only its Name
			// and TabStop are literals.
			this.m_splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter2.BackgroundImage")));
			this.m_splitter2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter2.Dock")));
			this.m_splitter2.Enabled = ((bool)(resources.GetObject("m_splitter2.Enabled")));
			this.m_splitter2.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter2.Font")));
			this.m_splitter2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter2.ImeMode")));
			this.m_splitter2.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter2.Location")));
			// MinExtra and MinSize bound how far the splitter may be dragged; both come from the
			// resources.
			this.m_splitter2.MinExtra = ((int)(resources.GetObject("m_splitter2.MinExtra")));
			this.m_splitter2.MinSize = ((int)(resources.GetObject("m_splitter2.MinSize")));
			this.m_splitter2.Name = "m_splitter2";
			this.m_splitter2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter2.RightToLeft")));
			this.m_splitter2.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter2.Size")));
			this.m_splitter2.TabIndex = ((int)(resources.GetObject("m_splitter2.TabIndex")));
			// Set as a literal, so the splitter never receives focus through Tab, whatever the
			// resources say.
			this.m_splitter2.TabStop = false;
			this.m_splitter2.Visible = ((bool)(resources.GetObject("m_splitter2.Visible")));
			// 
			// checkBoxPageCreation
			// 
			this.checkBoxPageCreation.AccessibleDescription = resources.GetString("checkBoxPageCreation.AccessibleDescription");
			this.checkBoxPageCreation.AccessibleName = resources.GetString("checkBoxPageCreation.AccessibleName");
			this.checkBoxPageCreation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPageCreation.Anchor")));
			// Appearance, CheckAlign and FlatStyle decide whether the box draws as a normal
			// checkbox or as a button; all three come from resources.
			this.checkBoxPageCreation.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPageCreation.Appearance")));
			this.checkBoxPageCreation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPageCreation.BackgroundImage")));
			this.checkBoxPageCreation.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageCreation.CheckAlign")));
			this.checkBoxPageCreation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPageCreation.Dock")));
			this.checkBoxPageCreation.Enabled = ((bool)(resources.GetObject("checkBoxPageCreation.Enabled")));
			this.checkBoxPageCreation.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPageCreation.FlatStyle")));
			this.checkBoxPageCreation.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPageCreation.Font")));
			this.checkBoxPageCreation.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPageCreation.Image")));
			this.checkBoxPageCreation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageCreation.ImageAlign")));
			this.checkBoxPageCreation.ImageIndex = ((int)(resources.GetObject("checkBoxPageCreation.ImageIndex")));
			this.checkBoxPageCreation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPageCreation.ImeMode")));
			this.checkBoxPageCreation.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPageCreation.Location")));
			this.checkBoxPageCreation.Name = "checkBoxPageCreation";
			this.checkBoxPageCreation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPageCreation.RightToLeft")));
			this.checkBoxPageCreation.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPageCreation.Size")));
			this.checkBoxPageCreation.TabIndex = ((int)(resources.GetObject("checkBoxPageCreation.TabIndex")));
			// The visible caption of each category checkbox comes from resources; the link to a
			// log flag is made only by the handler wired below.
			this.checkBoxPageCreation.Text = resources.GetString("checkBoxPageCreation.Text");
			this.checkBoxPageCreation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageCreation.TextAlign")));
			this.checkBoxPageCreation.Visible = ((bool)(resources.GetObject("checkBoxPageCreation.Visible")));
			// Wired while Checked is still false, so the later assignments in InitializeCheckBoxes
			// will raise this event for every flag that is true.
			this.checkBoxPageCreation.CheckedChanged += new System.EventHandler(this.checkBoxPageCreation_CheckedChanged);
			// 
			// checkBoxPageDeletion
			// 
			this.checkBoxPageDeletion.AccessibleDescription = resources.GetString("checkBoxPageDeletion.AccessibleDescription");
			this.checkBoxPageDeletion.AccessibleName = resources.GetString("checkBoxPageDeletion.AccessibleName");
			this.checkBoxPageDeletion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPageDeletion.Anchor")));
			this.checkBoxPageDeletion.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPageDeletion.Appearance")));
			this.checkBoxPageDeletion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPageDeletion.BackgroundImage")));
			this.checkBoxPageDeletion.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageDeletion.CheckAlign")));
			this.checkBoxPageDeletion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPageDeletion.Dock")));
			this.checkBoxPageDeletion.Enabled = ((bool)(resources.GetObject("checkBoxPageDeletion.Enabled")));
			this.checkBoxPageDeletion.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPageDeletion.FlatStyle")));
			this.checkBoxPageDeletion.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPageDeletion.Font")));
			this.checkBoxPageDeletion.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPageDeletion.Image")));
			this.checkBoxPageDeletion.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageDeletion.ImageAlign")));
			this.checkBoxPageDeletion.ImageIndex = ((int)(resources.GetObject("checkBoxPageDeletion.ImageIndex")));
			this.checkBoxPageDeletion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPageDeletion.ImeMode")));
			this.checkBoxPageDeletion.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPageDeletion.Location")));
			this.checkBoxPageDeletion.Name = "checkBoxPageDeletion";
			this.checkBoxPageDeletion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPageDeletion.RightToLeft")));
			this.checkBoxPageDeletion.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPageDeletion.Size")));
			this.checkBoxPageDeletion.TabIndex = ((int)(resources.GetObject("checkBoxPageDeletion.TabIndex")));
			this.checkBoxPageDeletion.Text = resources.GetString("checkBoxPageDeletion.Text");
			this.checkBoxPageDeletion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageDeletion.TextAlign")));
			this.checkBoxPageDeletion.Visible = ((bool)(resources.GetObject("checkBoxPageDeletion.Visible")));
			// Routes changes of the deletion box to LogPageDeletion.
			this.checkBoxPageDeletion.CheckedChanged += new System.EventHandler(this.checkBoxPageDeletion_CheckedChanged);
			// 
			// checkBoxPageValidation
			// 
			this.checkBoxPageValidation.AccessibleDescription = resources.GetString("checkBoxPageValidation.AccessibleDescription");
			this.checkBoxPageValidation.AccessibleName = resources.GetString("checkBoxPageValidation.AccessibleName");
			this.checkBoxPageValidation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPageValidation.Anchor")));
			this.checkBoxPageValidation.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPageValidation.Appearance")));
			this.checkBoxPageValidation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPageValidation.BackgroundImage")));
			this.checkBoxPageValidation.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageValidation.CheckAlign")));
			this.checkBoxPageValidation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPageValidation.Dock")));
			this.checkBoxPageValidation.Enabled = ((bool)(resources.GetObject("checkBoxPageValidation.Enabled")));
			this.checkBoxPageValidation.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPageValidation.FlatStyle")));
			this.checkBoxPageValidation.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPageValidation.Font")));
			this.checkBoxPageValidation.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPageValidation.Image")));
			this.checkBoxPageValidation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageValidation.ImageAlign")));
			this.checkBoxPageValidation.ImageIndex = ((int)(resources.GetObject("checkBoxPageValidation.ImageIndex")));
			this.checkBoxPageValidation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPageValidation.ImeMode")));
			this.checkBoxPageValidation.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPageValidation.Location")));
			this.checkBoxPageValidation.Name = "checkBoxPageValidation";
			this.checkBoxPageValidation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPageValidation.RightToLeft")));
			this.checkBoxPageValidation.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPageValidation.Size")));
			this.checkBoxPageValidation.TabIndex = ((int)(resources.GetObject("checkBoxPageValidation.TabIndex")));
			this.checkBoxPageValidation.Text = resources.GetString("checkBoxPageValidation.Text");
			this.checkBoxPageValidation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageValidation.TextAlign")));
			this.checkBoxPageValidation.Visible = ((bool)(resources.GetObject("checkBoxPageValidation.Visible")));
			// Routes changes of the validation box to LogPageValidation.
			this.checkBoxPageValidation.CheckedChanged += new System.EventHandler(this.checkBoxPageValidation_CheckedChanged);
			// 
			// checkBoxPageFault
			// 
			this.checkBoxPageFault.AccessibleDescription = resources.GetString("checkBoxPageFault.AccessibleDescription");
			this.checkBoxPageFault.AccessibleName = resources.GetString("checkBoxPageFault.AccessibleName");
			this.checkBoxPageFault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPageFault.Anchor")));
			this.checkBoxPageFault.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPageFault.Appearance")));
			this.checkBoxPageFault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPageFault.BackgroundImage")));
			this.checkBoxPageFault.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageFault.CheckAlign")));
			this.checkBoxPageFault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPageFault.Dock")));
			this.checkBoxPageFault.Enabled = ((bool)(resources.GetObject("checkBoxPageFault.Enabled")));
			this.checkBoxPageFault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPageFault.FlatStyle")));
			this.checkBoxPageFault.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPageFault.Font")));
			this.checkBoxPageFault.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPageFault.Image")));
			this.checkBoxPageFault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageFault.ImageAlign")));
			this.checkBoxPageFault.ImageIndex = ((int)(resources.GetObject("checkBoxPageFault.ImageIndex")));
			this.checkBoxPageFault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPageFault.ImeMode")));
			this.checkBoxPageFault.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPageFault.Location")));
			this.checkBoxPageFault.Name = "checkBoxPageFault";
			this.checkBoxPageFault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPageFault.RightToLeft")));
			this.checkBoxPageFault.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPageFault.Size")));
			this.checkBoxPageFault.TabIndex = ((int)(resources.GetObject("checkBoxPageFault.TabIndex")));
			this.checkBoxPageFault.Text = resources.GetString("checkBoxPageFault.Text");
			this.checkBoxPageFault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageFault.TextAlign")));
			this.checkBoxPageFault.Visible = ((bool)(resources.GetObject("checkBoxPageFault.Visible")));
			// Routes changes of the fault box to LogPageFault.
			this.checkBoxPageFault.CheckedChanged += new System.EventHandler(this.checkBoxPageFault_CheckedChanged);
			// 
			// checkBoxPageTransfer
			// 
			this.checkBoxPageTransfer.AccessibleDescription = resources.GetString("checkBoxPageTransfer.AccessibleDescription");
			this.checkBoxPageTransfer.AccessibleName = resources.GetString("checkBoxPageTransfer.AccessibleName");
			this.checkBoxPageTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPageTransfer.Anchor")));
			this.checkBoxPageTransfer.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPageTransfer.Appearance")));
			this.checkBoxPageTransfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPageTransfer.BackgroundImage")));
			this.checkBoxPageTransfer.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageTransfer.CheckAlign")));
			this.checkBoxPageTransfer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPageTransfer.Dock")));
			this.checkBoxPageTransfer.Enabled = ((bool)(resources.GetObject("checkBoxPageTransfer.Enabled")));
			this.checkBoxPageTransfer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPageTransfer.FlatStyle")));
			this.checkBoxPageTransfer.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPageTransfer.Font")));
			this.checkBoxPageTransfer.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPageTransfer.Image")));
			this.checkBoxPageTransfer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageTransfer.ImageAlign")));
			this.checkBoxPageTransfer.ImageIndex = ((int)(resources.GetObject("checkBoxPageTransfer.ImageIndex")));
			this.checkBoxPageTransfer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPageTransfer.ImeMode")));
			this.checkBoxPageTransfer.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPageTransfer.Location")));
			this.checkBoxPageTransfer.Name = "checkBoxPageTransfer";
			this.checkBoxPageTransfer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPageTransfer.RightToLeft")));
			this.checkBoxPageTransfer.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPageTransfer.Size")));
			this.checkBoxPageTransfer.TabIndex = ((int)(resources.GetObject("checkBoxPageTransfer.TabIndex")));
			this.checkBoxPageTransfer.Text = resources.GetString("checkBoxPageTransfer.Text");
			this.checkBoxPageTransfer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPageTransfer.TextAlign")));
			this.checkBoxPageTransfer.Visible = ((bool)(resources.GetObject("checkBoxPageTransfer.Visible")));
			// Routes changes of the transfer box to LogPageTransfer.
			this.checkBoxPageTransfer.CheckedChanged += new System.EventHandler(this.checkBoxPageTransfer_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			// The labels' captions, like all other texts on the form, come only from the resource
			// set.
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// checkBoxMenuPosition
			// 
			this.checkBoxMenuPosition.AccessibleDescription = resources.GetString("checkBoxMenuPosition.AccessibleDescription");
			this.checkBoxMenuPosition.AccessibleName = resources.GetString("checkBoxMenuPosition.AccessibleName");
			this.checkBoxMenuPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxMenuPosition.Anchor")));
			this.checkBoxMenuPosition.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxMenuPosition.Appearance")));
			this.checkBoxMenuPosition.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxMenuPosition.BackgroundImage")));
			this.checkBoxMenuPosition.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxMenuPosition.CheckAlign")));
			this.checkBoxMenuPosition.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxMenuPosition.Dock")));
			this.checkBoxMenuPosition.Enabled = ((bool)(resources.GetObject("checkBoxMenuPosition.Enabled")));
			this.checkBoxMenuPosition.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxMenuPosition.FlatStyle")));
			this.checkBoxMenuPosition.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxMenuPosition.Font")));
			this.checkBoxMenuPosition.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxMenuPosition.Image")));
			this.checkBoxMenuPosition.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxMenuPosition.ImageAlign")));
			this.checkBoxMenuPosition.ImageIndex = ((int)(resources.GetObject("checkBoxMenuPosition.ImageIndex")));
			this.checkBoxMenuPosition.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxMenuPosition.ImeMode")));
			this.checkBoxMenuPosition.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxMenuPosition.Location")));
			this.checkBoxMenuPosition.Name = "checkBoxMenuPosition";
			this.checkBoxMenuPosition.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxMenuPosition.RightToLeft")));
			this.checkBoxMenuPosition.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxMenuPosition.Size")));
			this.checkBoxMenuPosition.TabIndex = ((int)(resources.GetObject("checkBoxMenuPosition.TabIndex")));
			this.checkBoxMenuPosition.Text = resources.GetString("checkBoxMenuPosition.Text");
			this.checkBoxMenuPosition.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxMenuPosition.TextAlign")));
			this.checkBoxMenuPosition.Visible = ((bool)(resources.GetObject("checkBoxMenuPosition.Visible")));
			// Routes changes of the menu-position box to LogMenuPosition.
			this.checkBoxMenuPosition.CheckedChanged += new System.EventHandler(this.checkBoxMenuPosition_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
			this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
			this.label4.Text = resources.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
			// 
			// checkBoxDataSent
			// 
			this.checkBoxDataSent.AccessibleDescription = resources.GetString("checkBoxDataSent.AccessibleDescription");
			this.checkBoxDataSent.AccessibleName = resources.GetString("checkBoxDataSent.AccessibleName");
			this.checkBoxDataSent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDataSent.Anchor")));
			this.checkBoxDataSent.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDataSent.Appearance")));
			this.checkBoxDataSent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDataSent.BackgroundImage")));
			this.checkBoxDataSent.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDataSent.CheckAlign")));
			this.checkBoxDataSent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDataSent.Dock")));
			this.checkBoxDataSent.Enabled = ((bool)(resources.GetObject("checkBoxDataSent.Enabled")));
			this.checkBoxDataSent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDataSent.FlatStyle")));
			this.checkBoxDataSent.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDataSent.Font")));
			this.checkBoxDataSent.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDataSent.Image")));
			this.checkBoxDataSent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDataSent.ImageAlign")));
			this.checkBoxDataSent.ImageIndex = ((int)(resources.GetObject("checkBoxDataSent.ImageIndex")));
			this.checkBoxDataSent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDataSent.ImeMode")));
			this.checkBoxDataSent.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDataSent.Location")));
			this.checkBoxDataSent.Name = "checkBoxDataSent";
			this.checkBoxDataSent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDataSent.RightToLeft")));
			this.checkBoxDataSent.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDataSent.Size")));
			this.checkBoxDataSent.TabIndex = ((int)(resources.GetObject("checkBoxDataSent.TabIndex")));
			this.checkBoxDataSent.Text = resources.GetString("checkBoxDataSent.Text");
			this.checkBoxDataSent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDataSent.TextAlign")));
			this.checkBoxDataSent.Visible = ((bool)(resources.GetObject("checkBoxDataSent.Visible")));
			// Routes changes of the data-sent box to LogDataSent; this is the last handler wired,
			// after which all seven checkboxes are connected.
			this.checkBoxDataSent.CheckedChanged += new System.EventHandler(this.checkBoxDataSent_CheckedChanged);
			// 
			// TransferStatsForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			// AutoScaleBaseSize is the font size the form was designed for; WinForms scales the
			// controls when the actual font differs from it.
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			// Sets the client area, excluding borders and title bar. The maximized state set below
			// overrides this size when the form is shown.
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			// The order of these Add calls sets z-order: the first control added sits at index 0
			// and is drawn on top. For docked controls, the collection order also decides which
			// one claims its edge first.
			this.Controls.Add(this.checkBoxDataSent);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.checkBoxMenuPosition);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblDevName);
			this.Controls.Add(this.lblDvName);
			this.Controls.Add(this.checkBoxPageValidation);
			this.Controls.Add(this.checkBoxPageTransfer);
			this.Controls.Add(this.checkBoxPageCreation);
			this.Controls.Add(this.checkBoxPageDeletion);
			this.Controls.Add(this.checkBoxPageFault);
			// Enabled for the whole form comes from resources; if it were false, every checkbox
			// would be disabled and no handler could fire from user input.
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			// The window icon is also a resource entry and must be an Icon, or the cast throws.
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			// Location and StartPosition together decide where the window first appears; with
			// StartPosition from resources, Location may be ignored.
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TransferStatsForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			// Set as a literal after all resource values, so the form always opens maximized
			// regardless of the ClientSize or Location above.
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// Ends the SuspendLayout block; false means no layout is forced at this point, and it
			// happens later when the form is shown.
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Copies each log flag into its checkbox. It must run after m_transferLog is set and after
		/// InitializeComponent has wired the handlers. Because the handlers are already wired, each
		/// assignment that changes a box from false to true raises CheckedChanged, and the handler
		/// writes the same value back to the log. A flag that is true therefore gets its setter
		/// called once with true, while a false flag causes no call.
		/// </summary>
		private void InitializeCheckBoxes ()
		{
			// With no log, the boxes keep the Checked state from InitializeComponent, which is
			// false by default, and reflect no real setting.
			if (m_transferLog != null)
			{
				// The order of these seven assignments does not matter; each handler touches only
				// its own flag.
				checkBoxPageCreation.Checked = m_transferLog.LogPageCreation;
				checkBoxPageDeletion.Checked = m_transferLog.LogPageDeletion;
				checkBoxPageFault.Checked = m_transferLog.LogPageFault;
				checkBoxPageValidation.Checked = m_transferLog.LogPageValidation;
				checkBoxPageTransfer.Checked = m_transferLog.LogPageTransfer;
				checkBoxMenuPosition.Checked = m_transferLog.LogMenuPosition;
				checkBoxDataSent.Checked = m_transferLog.LogDataSent;
			}
		}

		//=================  Check box handlers
		private void checkBoxPageCreation_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each handler copies the box's current Checked value to its flag. It fires both on
			// user clicks and on programmatic changes, such as those in InitializeCheckBoxes.
			// Without a log it does nothing, so the box can be toggled but has no effect.
			if (m_transferLog != null)
				m_transferLog.LogPageCreation = checkBoxPageCreation.Checked;
		}

		/// <summary>
		/// Same pattern as above: LogPageDeletion follows checkBoxPageDeletion, and nothing else
		/// changes.
		/// </summary>
		private void checkBoxPageDeletion_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_transferLog != null)
				m_transferLog.LogPageDeletion = checkBoxPageDeletion.Checked;
		}

		/// <summary>
		/// Same pattern: LogPageFault follows checkBoxPageFault.
		/// </summary>
		private void checkBoxPageFault_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_transferLog != null)
				m_transferLog.LogPageFault = checkBoxPageFault.Checked;
		}

		/// <summary>
		/// Same pattern: LogPageValidation follows checkBoxPageValidation.
		/// </summary>
		private void checkBoxPageValidation_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_transferLog != null)
				m_transferLog.LogPageValidation = checkBoxPageValidation.Checked;
		}

		/// <summary>
		/// Same pattern: LogPageTransfer follows checkBoxPageTransfer.
		/// </summary>
		private void checkBoxPageTransfer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_transferLog != null)
				m_transferLog.LogPageTransfer = checkBoxPageTransfer.Checked;
		}

		/// <summary>
		/// Same pattern: LogMenuPosition follows checkBoxMenuPosition.
		/// </summary>
		private void checkBoxMenuPosition_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_transferLog != null)
				m_transferLog.LogMenuPosition = checkBoxMenuPosition.Checked;
		}
		/// <summary>
		/// Same pattern: LogDataSent follows checkBoxDataSent. Checking the box at the form's
		/// start, when the flag was already true, writes true back once.
		/// </summary>
		private void checkBoxDataSent_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_transferLog != null)
				m_transferLog.LogDataSent = checkBoxDataSent.Checked;
		}
	}
}

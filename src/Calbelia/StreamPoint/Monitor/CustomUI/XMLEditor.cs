/*
 * A user control for editing XML text, with a rich text box, a message label and three buttons.
 * Setting OuterXml loads a non-empty string after passing it through
 * Xml.XmlUtils.WellFormedXmlText, while reading it returns the box text exactly as it now stands.
 * The syntax button runs CheckSyntax, which reports the outcome in the label and reformats the
 * text only when the check passes. The apply button runs that same check and raises Applied only
 * on success, so any handler reads text that passed the syntax check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Calbelia.StreamPoint.Monitor.CustomUI
{
	public class XMLEditor : System.Windows.Forms.UserControl
	{
		#region UI Attributes

		private System.Windows.Forms.RichTextBox m_contentRichTextBox;
		private System.Windows.Forms.Label m_messageLabel;
		private System.Windows.Forms.Button m_syntaxButton;
		private System.Windows.Forms.Button m_validityButton;
		private System.Windows.Forms.Button m_applyButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion		   
		
		public XMLEditor()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region pattern implementation
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XMLEditor));
			this.m_syntaxButton = new System.Windows.Forms.Button();
			this.m_applyButton = new System.Windows.Forms.Button();
			this.m_contentRichTextBox = new System.Windows.Forms.RichTextBox();
			this.m_messageLabel = new System.Windows.Forms.Label();
			this.m_validityButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_syntaxButton
			// 
			this.m_syntaxButton.AccessibleDescription = resources.GetString("m_syntaxButton.AccessibleDescription");
			this.m_syntaxButton.AccessibleName = resources.GetString("m_syntaxButton.AccessibleName");
			this.m_syntaxButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_syntaxButton.Anchor")));
			this.m_syntaxButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_syntaxButton.BackgroundImage")));
			this.m_syntaxButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_syntaxButton.Dock")));
			this.m_syntaxButton.Enabled = ((bool)(resources.GetObject("m_syntaxButton.Enabled")));
			this.m_syntaxButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_syntaxButton.FlatStyle")));
			this.m_syntaxButton.Font = ((System.Drawing.Font)(resources.GetObject("m_syntaxButton.Font")));
			this.m_syntaxButton.Image = ((System.Drawing.Image)(resources.GetObject("m_syntaxButton.Image")));
			this.m_syntaxButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_syntaxButton.ImageAlign")));
			this.m_syntaxButton.ImageIndex = ((int)(resources.GetObject("m_syntaxButton.ImageIndex")));
			this.m_syntaxButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_syntaxButton.ImeMode")));
			this.m_syntaxButton.Location = ((System.Drawing.Point)(resources.GetObject("m_syntaxButton.Location")));
			this.m_syntaxButton.Name = "m_syntaxButton";
			this.m_syntaxButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_syntaxButton.RightToLeft")));
			this.m_syntaxButton.Size = ((System.Drawing.Size)(resources.GetObject("m_syntaxButton.Size")));
			this.m_syntaxButton.TabIndex = ((int)(resources.GetObject("m_syntaxButton.TabIndex")));
			this.m_syntaxButton.Text = resources.GetString("m_syntaxButton.Text");
			this.m_syntaxButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_syntaxButton.TextAlign")));
			this.m_syntaxButton.Visible = ((bool)(resources.GetObject("m_syntaxButton.Visible")));
			this.m_syntaxButton.Click += new System.EventHandler(this.OnCheckSyntax);
			// 
			// m_applyButton
			// 
			this.m_applyButton.AccessibleDescription = resources.GetString("m_applyButton.AccessibleDescription");
			this.m_applyButton.AccessibleName = resources.GetString("m_applyButton.AccessibleName");
			this.m_applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_applyButton.Anchor")));
			this.m_applyButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_applyButton.BackgroundImage")));
			this.m_applyButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_applyButton.Dock")));
			this.m_applyButton.Enabled = ((bool)(resources.GetObject("m_applyButton.Enabled")));
			this.m_applyButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_applyButton.FlatStyle")));
			this.m_applyButton.Font = ((System.Drawing.Font)(resources.GetObject("m_applyButton.Font")));
			this.m_applyButton.Image = ((System.Drawing.Image)(resources.GetObject("m_applyButton.Image")));
			this.m_applyButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_applyButton.ImageAlign")));
			this.m_applyButton.ImageIndex = ((int)(resources.GetObject("m_applyButton.ImageIndex")));
			this.m_applyButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_applyButton.ImeMode")));
			this.m_applyButton.Location = ((System.Drawing.Point)(resources.GetObject("m_applyButton.Location")));
			this.m_applyButton.Name = "m_applyButton";
			this.m_applyButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_applyButton.RightToLeft")));
			this.m_applyButton.Size = ((System.Drawing.Size)(resources.GetObject("m_applyButton.Size")));
			this.m_applyButton.TabIndex = ((int)(resources.GetObject("m_applyButton.TabIndex")));
			this.m_applyButton.Text = resources.GetString("m_applyButton.Text");
			this.m_applyButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_applyButton.TextAlign")));
			this.m_applyButton.Visible = ((bool)(resources.GetObject("m_applyButton.Visible")));
			this.m_applyButton.Click += new System.EventHandler(this.OnApply);
			// 
			// m_contentRichTextBox
			// 
			this.m_contentRichTextBox.AccessibleDescription = resources.GetString("m_contentRichTextBox.AccessibleDescription");
			this.m_contentRichTextBox.AccessibleName = resources.GetString("m_contentRichTextBox.AccessibleName");
			this.m_contentRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_contentRichTextBox.Anchor")));
			this.m_contentRichTextBox.AutoSize = ((bool)(resources.GetObject("m_contentRichTextBox.AutoSize")));
			this.m_contentRichTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_contentRichTextBox.BackgroundImage")));
			this.m_contentRichTextBox.BulletIndent = ((int)(resources.GetObject("m_contentRichTextBox.BulletIndent")));
			this.m_contentRichTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_contentRichTextBox.Dock")));
			this.m_contentRichTextBox.Enabled = ((bool)(resources.GetObject("m_contentRichTextBox.Enabled")));
			this.m_contentRichTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_contentRichTextBox.Font")));
			this.m_contentRichTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_contentRichTextBox.ImeMode")));
			this.m_contentRichTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_contentRichTextBox.Location")));
			this.m_contentRichTextBox.MaxLength = ((int)(resources.GetObject("m_contentRichTextBox.MaxLength")));
			this.m_contentRichTextBox.Multiline = ((bool)(resources.GetObject("m_contentRichTextBox.Multiline")));
			this.m_contentRichTextBox.Name = "m_contentRichTextBox";
			this.m_contentRichTextBox.RightMargin = ((int)(resources.GetObject("m_contentRichTextBox.RightMargin")));
			this.m_contentRichTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_contentRichTextBox.RightToLeft")));
			this.m_contentRichTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("m_contentRichTextBox.ScrollBars")));
			this.m_contentRichTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_contentRichTextBox.Size")));
			this.m_contentRichTextBox.TabIndex = ((int)(resources.GetObject("m_contentRichTextBox.TabIndex")));
			this.m_contentRichTextBox.Text = resources.GetString("m_contentRichTextBox.Text");
			this.m_contentRichTextBox.Visible = ((bool)(resources.GetObject("m_contentRichTextBox.Visible")));
			this.m_contentRichTextBox.WordWrap = ((bool)(resources.GetObject("m_contentRichTextBox.WordWrap")));
			this.m_contentRichTextBox.ZoomFactor = ((System.Single)(resources.GetObject("m_contentRichTextBox.ZoomFactor")));
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.AccessibleDescription = resources.GetString("m_messageLabel.AccessibleDescription");
			this.m_messageLabel.AccessibleName = resources.GetString("m_messageLabel.AccessibleName");
			this.m_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_messageLabel.Anchor")));
			this.m_messageLabel.AutoSize = ((bool)(resources.GetObject("m_messageLabel.AutoSize")));
			this.m_messageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_messageLabel.Dock")));
			this.m_messageLabel.Enabled = ((bool)(resources.GetObject("m_messageLabel.Enabled")));
			this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.ForeColor = System.Drawing.Color.Red;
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
			// m_validityButton
			// 
			this.m_validityButton.AccessibleDescription = resources.GetString("m_validityButton.AccessibleDescription");
			this.m_validityButton.AccessibleName = resources.GetString("m_validityButton.AccessibleName");
			this.m_validityButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_validityButton.Anchor")));
			this.m_validityButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_validityButton.BackgroundImage")));
			this.m_validityButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_validityButton.Dock")));
			this.m_validityButton.Enabled = ((bool)(resources.GetObject("m_validityButton.Enabled")));
			this.m_validityButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_validityButton.FlatStyle")));
			this.m_validityButton.Font = ((System.Drawing.Font)(resources.GetObject("m_validityButton.Font")));
			this.m_validityButton.Image = ((System.Drawing.Image)(resources.GetObject("m_validityButton.Image")));
			this.m_validityButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_validityButton.ImageAlign")));
			this.m_validityButton.ImageIndex = ((int)(resources.GetObject("m_validityButton.ImageIndex")));
			this.m_validityButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_validityButton.ImeMode")));
			this.m_validityButton.Location = ((System.Drawing.Point)(resources.GetObject("m_validityButton.Location")));
			this.m_validityButton.Name = "m_validityButton";
			this.m_validityButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_validityButton.RightToLeft")));
			this.m_validityButton.Size = ((System.Drawing.Size)(resources.GetObject("m_validityButton.Size")));
			this.m_validityButton.TabIndex = ((int)(resources.GetObject("m_validityButton.TabIndex")));
			this.m_validityButton.Text = resources.GetString("m_validityButton.Text");
			this.m_validityButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_validityButton.TextAlign")));
			this.m_validityButton.Visible = ((bool)(resources.GetObject("m_validityButton.Visible")));
			this.m_validityButton.Click += new System.EventHandler(this.OnCheckValidity);
			// 
			// XMLEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_validityButton);
			this.Controls.Add(this.m_messageLabel);
			this.Controls.Add(this.m_syntaxButton);
			this.Controls.Add(this.m_applyButton);
			this.Controls.Add(this.m_contentRichTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "XMLEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Events

		/// <summary>
		/// Raised by OnApply with this control as sender and EventArgs.Empty, and only after
		/// CheckSyntax returns true.
		/// </summary>
		public event System.EventHandler Applied;

		#endregion

		public string OuterXml
		{
			get 
			{
				// Returns the raw box text, which may hold unchecked edits made since the last
				// syntax check.
				return m_contentRichTextBox.Text; 
			}
			set 
			{
				// An empty string is ignored, so assigning "" leaves the current content in place
				// instead of clearing it.
				if (value != "")
				{
					m_contentRichTextBox.Text = Xml.XmlUtils.WellFormedXmlText(value);						
				} 
			}
		}

		#region event handlers
		
		private void OnCheckSyntax(object sender, System.EventArgs e)
		{
			CheckSyntax();
		}

		private void OnCheckValidity(object sender, System.EventArgs e)
		{
			CheckValidity();
		}

		private void OnApply(object sender, System.EventArgs e)
		{
			if (CheckSyntax())
			{
				// With no subscribers a successful apply still reformats the text but notifies no
				// one.
				if (Applied != null)
					Applied(this, System.EventArgs.Empty);
			}
		}

		#endregion

		private bool CheckSyntax()
		{
			string errorMessage = null;
			m_messageLabel.Text = "checking...";
			m_messageLabel.ForeColor = System.Drawing.Color.Black;
			// Repaints the label at once so "checking..." shows before the check below holds the
			// UI thread.
			m_messageLabel.Refresh();
			if (Xml.XmlUtils.CheckSyntax(m_contentRichTextBox.Text, ref errorMessage))
			{
				m_messageLabel.Text = "Syntax OK";
				m_messageLabel.ForeColor = System.Drawing.Color.Green;
				// Reformatting runs only on text that passed the check.
				m_contentRichTextBox.Text = Xml.XmlUtils.WellFormedXmlText(m_contentRichTextBox.Text);
				return true;
			}
			else
			{
				// errorMessage is filled through the ref parameter of XmlUtils.CheckSyntax.
				m_messageLabel.Text = errorMessage;
				m_messageLabel.ForeColor = System.Drawing.Color.Red;
				return false;
			}
		}

		private bool CheckValidity()
		{
			m_messageLabel.Text = "validation...";
			m_messageLabel.ForeColor = System.Drawing.Color.Black;
			m_messageLabel.Refresh();

			m_messageLabel.Text = "//TOFIX-JD (jordan)";
			m_messageLabel.ForeColor = System.Drawing.Color.Red;

			m_contentRichTextBox.Text = Xml.XmlUtils.WellFormedXmlText(m_contentRichTextBox.Text);
			return true;
		}
	}
}

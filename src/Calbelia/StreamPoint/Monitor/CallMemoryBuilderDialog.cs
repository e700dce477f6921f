/*
 * A dialog for editing an XML description and choosing how many items to create. The constructor
 * parses the given XML into an XmlVarDocument, enables the auto-increment box only when a Name
 * attribute node exists, and shows the text formatted. OnOK reparses the edited text into that
 * same document, which XmlDoc exposes, and Count returns the chosen number.
 */
using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Text;
using Calbelia.StreamPoint.Monitor.CustomUI;

namespace Calbelia.StreamPoint.Monitor
{
	public class CallMemoryBuilderDialog : DialogBase
	{
		private void InitializeComponent()
		{
			this.m_label1 = new System.Windows.Forms.Label();
			this.chkAutoIncrement = new System.Windows.Forms.CheckBox();
			this.txtXmlDestination = new System.Windows.Forms.TextBox();
			this.numCount = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numCount)).BeginInit();
			this.SuspendLayout();
			// 
			// m_label1
			// 
			this.m_label1.Location = new System.Drawing.Point(8, 0);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(336, 24);
			this.m_label1.TabIndex = 1;
			this.m_label1.Text = "The XML to parametrize the memory builder";
			// 
			// chkAutoIncrement
			// 
			this.chkAutoIncrement.Checked = true;
			this.chkAutoIncrement.CheckState = CheckState.Checked;
			this.chkAutoIncrement.Location = new System.Drawing.Point(8, 224);
			this.chkAutoIncrement.Name = "chkAutoIncrement";
			this.chkAutoIncrement.Size = new System.Drawing.Size(336, 24);
			this.chkAutoIncrement.TabIndex = 2;
			this.chkAutoIncrement.Text = "Auto-increment the value of <Attribute ref=\'Name\'>";
			this.chkAutoIncrement.CheckedChanged += new System.EventHandler(this.chkAutoIncrement_CheckedChanged);
			// 
			// txtXmlDestination
			// 
			this.txtXmlDestination.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.txtXmlDestination.Location = new System.Drawing.Point(8, 16);
			this.txtXmlDestination.Multiline = true;
			this.txtXmlDestination.Name = "txtXmlDestination";
			this.txtXmlDestination.ScrollBars = ScrollBars.Both;
			this.txtXmlDestination.Size = new System.Drawing.Size(384, 208);
			this.txtXmlDestination.TabIndex = 3;
			this.txtXmlDestination.Text = "<null>";
			this.txtXmlDestination.WordWrap = false;
			// 
			// numCount
			// 
			this.numCount.Location = new System.Drawing.Point(112, 248);
			this.numCount.Maximum = new System.Decimal(new int[] {
																													99999,
																													0,
																													0,
																													0});
			this.numCount.Name = "numCount";
			this.numCount.Size = new System.Drawing.Size(56, 22);
			this.numCount.TabIndex = 4;
			this.numCount.Value = new System.Decimal(new int[] {
																												 1,
																												 0,
																												 0,
																												 0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 248);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Create a total of";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(168, 248);
			this.label3.Name = "label3";
			this.label3.TabIndex = 6;
			this.label3.Text = "item(s)";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// CallMemoryBuilderDialog
			// 
			this.Controls.AddRange(new Control[] {
																	 this.label3,
																	 this.label2,
																	 this.numCount,
																	 this.txtXmlDestination,
																	 this.chkAutoIncrement,
																	 this.m_label1});
			this.Name = "CallMemoryBuilderDialog";
			((System.ComponentModel.ISupportInitialize)(this.numCount)).EndInit();
			this.ResumeLayout(false);
		}

		private CallMemoryBuilderDialog() : base()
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

		public CallMemoryBuilderDialog(string xmlDestination) : this()
		{
			// m_xmlDoc must exist before SetXmlDoc, because SetXmlDoc loads into it.
			m_xmlDoc = new XmlVarDocument(null, "<Root/>");
			SetXmlDoc(xmlDestination);
			this.txtXmlDestination.Text = XmlUtils.WellFormedXmlText(xmlDestination);
		}

		public XmlVarDocument XmlDoc
		{
			get
			{
				return m_xmlDoc;
			}
		}

		public int Count
		{
			get
			{
				// numCount runs from 0 to 99999 with no decimal places, so the conversion always
				// fits an int.
				return Convert.ToInt32(this.numCount.Value);
			}
		}

		public override void OnOK()
		{
			try
			{
				m_xmlDoc.LoadXml(txtXmlDestination.Text);
			}
			catch (XmlException ex)
			{
				Display.Error("Xml syntax error: " + ex.Message);
				// The OK is withdrawn, so no build uses the earlier document.
				FindForm().DialogResult = DialogResult.None;
			}
		}

		public void AutoIncrement()
		{
			if (chkAutoIncrement.Checked)
			{
				// If the box is unchecked or the Name attribute is missing, the document is left
				// unchanged.
				XmlVarNode nodeName = m_xmlDoc.SelectSingleNode("Destination/AttributeList/Attribute[@ref='Name']");
				if (nodeName != null)
					nodeName.InnerText = TextUtils.AutoIncrement(nodeName.InnerText);
			}
		}

		/// <summary>
		/// Checking the box again increments Name again, but unchecking changes nothing. The text
		/// box is then rewritten from m_xmlDoc, which discards any edits made since the last load.
		/// </summary>
		private void chkAutoIncrement_CheckedChanged(object sender, System.EventArgs e)
		{
			AutoIncrement();
			txtXmlDestination.Text = XmlUtils.WellFormedXmlText(m_xmlDoc.Xml.OuterXml);
		}

		private void SetXmlDoc(string input)
		{
			try
			{
				m_xmlDoc.LoadXml(input);
				// This path is run on the underlying Xml document.
				chkAutoIncrement.Enabled = ((m_xmlDoc.Xml.SelectSingleNode("Destination/AttributeList/Attribute[@ref='Name']")) != null);
			}
			catch (XmlException ex) 
			{
				Display.Error("Xml syntax error: " + ex.Message);
				chkAutoIncrement.Enabled = false;
			}
		}

		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.CheckBox chkAutoIncrement;
		private XmlVarDocument m_xmlDoc;
		private System.Windows.Forms.TextBox txtXmlDestination;
		private System.Windows.Forms.NumericUpDown numCount;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.ComponentModel.IContainer components = null;
	}
}

#region Using

using Calbelia.StreamPoint.ComponentTesting;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Monitor.CustomUI;
using System;
using System.Windows.Forms;

#endregion

namespace Calbelia.StreamPoint.Monitor
{
    public class ComponentTestingForm : Calbelia.StreamPoint.Monitor.CustomUI.FormBase
    {
		#region Private data
        private System.Windows.Forms.StatusBar m_mainStatusBar;
        private System.Windows.Forms.StatusBarPanel m_idleStatusBarPanel;
        private System.Windows.Forms.StatusBarPanel m_counterStatusBarPanel;
        private System.Windows.Forms.TextBox m_resultsTextBox;
        private System.Windows.Forms.Panel m_testsPanel;
        private System.Windows.Forms.Panel m_resultsPanel;
        private System.Windows.Forms.StatusBarPanel m_otherStatusBarPanel;
        private System.Windows.Forms.Splitter m_splitter1;
        private System.Windows.Forms.Button m_executeAllButton;
        private ListOfTestsSelectable m_ctrTestsFunctional;
        private ListOfTestsSelectable m_ctrTestsValidation;
        private ListOfTestsInterface m_ctrTestsInterface;
        private System.Windows.Forms.Button m_executeAllValidationButton;
        private System.Windows.Forms.TabControl m_tabControl1;
        private System.Windows.Forms.TabPage m_functionalTabPage;
        private System.Windows.Forms.TabPage m_validationTabPage;
        private System.Windows.Forms.TabPage m_interfaceTabPage;

        private TestManager m_componentTestManager;
        #endregion

        private System.ComponentModel.IContainer components = null;
        protected ComponentTestingForm() { InitializeComponent(); }

#region Clean up

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            { components.Dispose(); }

            m_componentTestManager.Dispose();
            base.Dispose(disposing);
        }

#endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ComponentTestingForm));
            this.m_mainStatusBar = new System.Windows.Forms.StatusBar();
            this.m_idleStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_counterStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_otherStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_resultsTextBox = new System.Windows.Forms.TextBox();
            this.m_testsPanel = new System.Windows.Forms.Panel();
            this.m_tabControl1 = new System.Windows.Forms.TabControl();
            this.m_functionalTabPage = new System.Windows.Forms.TabPage();
            this.m_interfaceTabPage = new System.Windows.Forms.TabPage();
            this.m_validationTabPage = new System.Windows.Forms.TabPage();
            this.m_resultsPanel = new System.Windows.Forms.Panel();
            this.m_executeAllValidationButton = new System.Windows.Forms.Button();
            this.m_executeAllButton = new System.Windows.Forms.Button();
            this.m_splitter1 = new System.Windows.Forms.Splitter();
            this.m_ctrTestsFunctional = new ListOfTestsSelectable(m_resultsTextBox);
            this.m_ctrTestsValidation = new ListOfTestsSelectable(m_resultsTextBox);
            this.m_ctrTestsInterface = new ListOfTestsInterface(m_resultsTextBox);
            ((System.ComponentModel.ISupportInitialize)(this.m_idleStatusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_counterStatusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_otherStatusBarPanel)).BeginInit();
            this.m_testsPanel.SuspendLayout();
            this.m_tabControl1.SuspendLayout();
            this.m_functionalTabPage.SuspendLayout();
            this.m_validationTabPage.SuspendLayout();
            this.m_interfaceTabPage.SuspendLayout();
            this.m_resultsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainStatusBar
            // 
            this.m_mainStatusBar.AccessibleDescription = resources.GetString("m_mainStatusBar.AccessibleDescription");
            this.m_mainStatusBar.AccessibleName = resources.GetString("m_mainStatusBar.AccessibleName");
            this.m_mainStatusBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_mainStatusBar.Anchor")));
            this.m_mainStatusBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_mainStatusBar.BackgroundImage")));
            this.m_mainStatusBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_mainStatusBar.Dock")));
            this.m_mainStatusBar.Enabled = ((bool)(resources.GetObject("m_mainStatusBar.Enabled")));
            this.m_mainStatusBar.Font = ((System.Drawing.Font)(resources.GetObject("m_mainStatusBar.Font")));
            this.m_mainStatusBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_mainStatusBar.ImeMode")));
            this.m_mainStatusBar.Location = ((System.Drawing.Point)(resources.GetObject("m_mainStatusBar.Location")));
            this.m_mainStatusBar.Name = "m_mainStatusBar";
            this.m_mainStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_idleStatusBarPanel,
            this.m_counterStatusBarPanel,
            this.m_otherStatusBarPanel});
            this.m_mainStatusBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_mainStatusBar.RightToLeft")));
            this.m_mainStatusBar.ShowPanels = true;
            this.m_mainStatusBar.Size = ((System.Drawing.Size)(resources.GetObject("m_mainStatusBar.Size")));
            this.m_mainStatusBar.TabIndex = ((int)(resources.GetObject("m_mainStatusBar.TabIndex")));
            this.m_mainStatusBar.Text = resources.GetString("m_mainStatusBar.Text");
            this.m_mainStatusBar.Visible = ((bool)(resources.GetObject("m_mainStatusBar.Visible")));
            // 
            // m_idleStatusBarPanel
            // 
            this.m_idleStatusBarPanel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_idleStatusBarPanel.Alignment")));
            this.m_idleStatusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("m_idleStatusBarPanel.Icon")));
            this.m_idleStatusBarPanel.MinWidth = ((int)(resources.GetObject("m_idleStatusBarPanel.MinWidth")));
            this.m_idleStatusBarPanel.Text = resources.GetString("m_idleStatusBarPanel.Text");
            this.m_idleStatusBarPanel.ToolTipText = resources.GetString("m_idleStatusBarPanel.ToolTipText");
            this.m_idleStatusBarPanel.Width = ((int)(resources.GetObject("m_idleStatusBarPanel.Width")));
            // 
            // m_counterStatusBarPanel
            // 
            this.m_counterStatusBarPanel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_counterStatusBarPanel.Alignment")));
            this.m_counterStatusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("m_counterStatusBarPanel.Icon")));
            this.m_counterStatusBarPanel.MinWidth = ((int)(resources.GetObject("m_counterStatusBarPanel.MinWidth")));
            this.m_counterStatusBarPanel.Text = resources.GetString("m_counterStatusBarPanel.Text");
            this.m_counterStatusBarPanel.ToolTipText = resources.GetString("m_counterStatusBarPanel.ToolTipText");
            this.m_counterStatusBarPanel.Width = ((int)(resources.GetObject("m_counterStatusBarPanel.Width")));
            // 
            // m_otherStatusBarPanel
            // 
            this.m_otherStatusBarPanel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_otherStatusBarPanel.Alignment")));
            this.m_otherStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.m_otherStatusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("m_otherStatusBarPanel.Icon")));
            this.m_otherStatusBarPanel.MinWidth = ((int)(resources.GetObject("m_otherStatusBarPanel.MinWidth")));
            this.m_otherStatusBarPanel.Text = resources.GetString("m_otherStatusBarPanel.Text");
            this.m_otherStatusBarPanel.ToolTipText = resources.GetString("m_otherStatusBarPanel.ToolTipText");
            this.m_otherStatusBarPanel.Width = ((int)(resources.GetObject("m_otherStatusBarPanel.Width")));
            // 
            // m_resultsTextBox
            // 
            this.m_resultsTextBox.AccessibleDescription = resources.GetString("m_resultsTextBox.AccessibleDescription");
            this.m_resultsTextBox.AccessibleName = resources.GetString("m_resultsTextBox.AccessibleName");
            this.m_resultsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resultsTextBox.Anchor")));
            this.m_resultsTextBox.AutoSize = ((bool)(resources.GetObject("m_resultsTextBox.AutoSize")));
            this.m_resultsTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resultsTextBox.BackgroundImage")));
            this.m_resultsTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resultsTextBox.Dock")));
            this.m_resultsTextBox.Enabled = ((bool)(resources.GetObject("m_resultsTextBox.Enabled")));
            this.m_resultsTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_resultsTextBox.Font")));
            this.m_resultsTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resultsTextBox.ImeMode")));
            this.m_resultsTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_resultsTextBox.Location")));
            this.m_resultsTextBox.MaxLength = ((int)(resources.GetObject("m_resultsTextBox.MaxLength")));
            this.m_resultsTextBox.Multiline = ((bool)(resources.GetObject("m_resultsTextBox.Multiline")));
            this.m_resultsTextBox.Name = "m_resultsTextBox";
            this.m_resultsTextBox.PasswordChar = ((char)(resources.GetObject("m_resultsTextBox.PasswordChar")));
            this.m_resultsTextBox.ReadOnly = true;
            this.m_resultsTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resultsTextBox.RightToLeft")));
            this.m_resultsTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_resultsTextBox.ScrollBars")));
            this.m_resultsTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_resultsTextBox.Size")));
            this.m_resultsTextBox.TabIndex = ((int)(resources.GetObject("m_resultsTextBox.TabIndex")));
            this.m_resultsTextBox.Text = resources.GetString("m_resultsTextBox.Text");
            this.m_resultsTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_resultsTextBox.TextAlign")));
            this.m_resultsTextBox.Visible = ((bool)(resources.GetObject("m_resultsTextBox.Visible")));
            this.m_resultsTextBox.WordWrap = ((bool)(resources.GetObject("m_resultsTextBox.WordWrap")));
            // 
            // m_testsPanel
            // 
            this.m_testsPanel.AccessibleDescription = resources.GetString("m_testsPanel.AccessibleDescription");
            this.m_testsPanel.AccessibleName = resources.GetString("m_testsPanel.AccessibleName");
            this.m_testsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_testsPanel.Anchor")));
            this.m_testsPanel.AutoScroll = ((bool)(resources.GetObject("m_testsPanel.AutoScroll")));
            this.m_testsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_testsPanel.AutoScrollMargin")));
            this.m_testsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_testsPanel.AutoScrollMinSize")));
            this.m_testsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_testsPanel.BackgroundImage")));
            this.m_testsPanel.Controls.Add(this.m_tabControl1);
            this.m_testsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_testsPanel.Dock")));
            this.m_testsPanel.Enabled = ((bool)(resources.GetObject("m_testsPanel.Enabled")));
            this.m_testsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_testsPanel.Font")));
            this.m_testsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_testsPanel.ImeMode")));
            this.m_testsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_testsPanel.Location")));
            this.m_testsPanel.Name = "m_testsPanel";
            this.m_testsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_testsPanel.RightToLeft")));
            this.m_testsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_testsPanel.Size")));
            this.m_testsPanel.TabIndex = ((int)(resources.GetObject("m_testsPanel.TabIndex")));
            this.m_testsPanel.Text = resources.GetString("m_testsPanel.Text");
            this.m_testsPanel.Visible = ((bool)(resources.GetObject("m_testsPanel.Visible")));
            // 
            // m_tabControl1
            // 
            this.m_tabControl1.AccessibleDescription = resources.GetString("m_tabControl1.AccessibleDescription");
            this.m_tabControl1.AccessibleName = resources.GetString("m_tabControl1.AccessibleName");
            this.m_tabControl1.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("m_tabControl1.Alignment")));
            this.m_tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_tabControl1.Anchor")));
            this.m_tabControl1.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("m_tabControl1.Appearance")));
            this.m_tabControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_tabControl1.BackgroundImage")));
            this.m_tabControl1.Controls.Add(this.m_functionalTabPage);
            this.m_tabControl1.Controls.Add(this.m_validationTabPage);
            this.m_tabControl1.Controls.Add(this.m_interfaceTabPage);
            this.m_tabControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_tabControl1.Dock")));
            this.m_tabControl1.Enabled = ((bool)(resources.GetObject("m_tabControl1.Enabled")));
            this.m_tabControl1.Font = ((System.Drawing.Font)(resources.GetObject("m_tabControl1.Font")));
            this.m_tabControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_tabControl1.ImeMode")));
            this.m_tabControl1.ItemSize = ((System.Drawing.Size)(resources.GetObject("m_tabControl1.ItemSize")));
            this.m_tabControl1.Location = ((System.Drawing.Point)(resources.GetObject("m_tabControl1.Location")));
            this.m_tabControl1.Name = "m_tabControl1";
            this.m_tabControl1.Padding = ((System.Drawing.Point)(resources.GetObject("m_tabControl1.Padding")));
            this.m_tabControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_tabControl1.RightToLeft")));
            this.m_tabControl1.SelectedIndex = 0;
            this.m_tabControl1.ShowToolTips = ((bool)(resources.GetObject("m_tabControl1.ShowToolTips")));
            this.m_tabControl1.Size = ((System.Drawing.Size)(resources.GetObject("m_tabControl1.Size")));
            this.m_tabControl1.TabIndex = ((int)(resources.GetObject("m_tabControl1.TabIndex")));
            this.m_tabControl1.Text = resources.GetString("m_tabControl1.Text");
            this.m_tabControl1.Visible = ((bool)(resources.GetObject("m_tabControl1.Visible")));
            // 
            // m_functionalTabPage
            // 
            this.m_functionalTabPage.AccessibleDescription = resources.GetString("m_functionalTabPage.AccessibleDescription");
            this.m_functionalTabPage.AccessibleName = resources.GetString("m_functionalTabPage.AccessibleName");
            this.m_functionalTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_functionalTabPage.Anchor")));
            this.m_functionalTabPage.AutoScroll = ((bool)(resources.GetObject("m_functionalTabPage.AutoScroll")));
            this.m_functionalTabPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_functionalTabPage.AutoScrollMargin")));
            this.m_functionalTabPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_functionalTabPage.AutoScrollMinSize")));
            this.m_functionalTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_functionalTabPage.BackgroundImage")));
            this.m_functionalTabPage.Controls.Add(this.m_ctrTestsFunctional);
            this.m_functionalTabPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_functionalTabPage.Dock")));
            this.m_functionalTabPage.Enabled = ((bool)(resources.GetObject("m_functionalTabPage.Enabled")));
            this.m_functionalTabPage.Font = ((System.Drawing.Font)(resources.GetObject("m_functionalTabPage.Font")));
            this.m_functionalTabPage.ImageIndex = ((int)(resources.GetObject("m_functionalTabPage.ImageIndex")));
            this.m_functionalTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_functionalTabPage.ImeMode")));
            this.m_functionalTabPage.Location = ((System.Drawing.Point)(resources.GetObject("m_functionalTabPage.Location")));
            this.m_functionalTabPage.Name = "m_functionalTabPage";
            this.m_functionalTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_functionalTabPage.RightToLeft")));
            this.m_functionalTabPage.Size = ((System.Drawing.Size)(resources.GetObject("m_functionalTabPage.Size")));
            this.m_functionalTabPage.TabIndex = ((int)(resources.GetObject("m_functionalTabPage.TabIndex")));
            this.m_functionalTabPage.Text = resources.GetString("m_functionalTabPage.Text");
            this.m_functionalTabPage.ToolTipText = resources.GetString("m_functionalTabPage.ToolTipText");
            this.m_functionalTabPage.Visible = ((bool)(resources.GetObject("m_functionalTabPage.Visible")));
            // 
            // m_ctrTestsFunctional
            // 
            this.m_ctrTestsFunctional.AccessibleDescription = resources.GetString("m_ctrTestsFunctional.AccessibleDescription");
            this.m_ctrTestsFunctional.AccessibleName = resources.GetString("m_ctrTestsFunctional.AccessibleName");
            this.m_ctrTestsFunctional.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_ctrTestsFunctional.Anchor")));
            this.m_ctrTestsFunctional.AutoScroll = ((bool)(resources.GetObject("m_ctrTestsFunctional.AutoScroll")));
            this.m_ctrTestsFunctional.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsFunctional.AutoScrollMargin")));
            this.m_ctrTestsFunctional.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsFunctional.AutoScrollMinSize")));
            this.m_ctrTestsFunctional.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ctrTestsFunctional.BackgroundImage")));
            this.m_ctrTestsFunctional.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_ctrTestsFunctional.Dock")));
            this.m_ctrTestsFunctional.Enabled = ((bool)(resources.GetObject("m_ctrTestsFunctional.Enabled")));
            this.m_ctrTestsFunctional.Font = ((System.Drawing.Font)(resources.GetObject("m_ctrTestsFunctional.Font")));
            this.m_ctrTestsFunctional.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_ctrTestsFunctional.ImeMode")));
            this.m_ctrTestsFunctional.Location = ((System.Drawing.Point)(resources.GetObject("m_ctrTestsFunctional.Location")));
            this.m_ctrTestsFunctional.Name = "m_ctrTestsFunctional";
            this.m_ctrTestsFunctional.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_ctrTestsFunctional.RightToLeft")));
            this.m_ctrTestsFunctional.Size = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsFunctional.Size")));
            this.m_ctrTestsFunctional.TabIndex = ((int)(resources.GetObject("m_ctrTestsFunctional.TabIndex")));
            this.m_ctrTestsFunctional.Visible = ((bool)(resources.GetObject("m_ctrTestsFunctional.Visible")));
            // 
            // m_validationTabPage
            // 
            this.m_validationTabPage.AccessibleDescription = resources.GetString("m_validationTabPage.AccessibleDescription");
            this.m_validationTabPage.AccessibleName = resources.GetString("m_validationTabPage.AccessibleName");
            this.m_validationTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_validationTabPage.Anchor")));
            this.m_validationTabPage.AutoScroll = ((bool)(resources.GetObject("m_validationTabPage.AutoScroll")));
            this.m_validationTabPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_validationTabPage.AutoScrollMargin")));
            this.m_validationTabPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_validationTabPage.AutoScrollMinSize")));
            this.m_validationTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_validationTabPage.BackgroundImage")));
            this.m_validationTabPage.Controls.Add(this.m_ctrTestsValidation);
            this.m_validationTabPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_validationTabPage.Dock")));
            this.m_validationTabPage.Enabled = ((bool)(resources.GetObject("m_validationTabPage.Enabled")));
            this.m_validationTabPage.Font = ((System.Drawing.Font)(resources.GetObject("m_validationTabPage.Font")));
            this.m_validationTabPage.ImageIndex = ((int)(resources.GetObject("m_validationTabPage.ImageIndex")));
            this.m_validationTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_validationTabPage.ImeMode")));
            this.m_validationTabPage.Location = ((System.Drawing.Point)(resources.GetObject("m_validationTabPage.Location")));
            this.m_validationTabPage.Name = "m_validationTabPage";
            this.m_validationTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_validationTabPage.RightToLeft")));
            this.m_validationTabPage.Size = ((System.Drawing.Size)(resources.GetObject("m_validationTabPage.Size")));
            this.m_validationTabPage.TabIndex = ((int)(resources.GetObject("m_validationTabPage.TabIndex")));
            this.m_validationTabPage.Text = resources.GetString("m_validationTabPage.Text");
            this.m_validationTabPage.ToolTipText = resources.GetString("m_validationTabPage.ToolTipText");
            this.m_validationTabPage.Visible = ((bool)(resources.GetObject("m_validationTabPage.Visible")));
            // 
            // m_ctrTestsValidation
            // 
            this.m_ctrTestsValidation.AccessibleDescription = resources.GetString("m_ctrTestsValidation.AccessibleDescription");
            this.m_ctrTestsValidation.AccessibleName = resources.GetString("m_ctrTestsValidation.AccessibleName");
            this.m_ctrTestsValidation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_ctrTestsValidation.Anchor")));
            this.m_ctrTestsValidation.AutoScroll = ((bool)(resources.GetObject("m_ctrTestsValidation.AutoScroll")));
            this.m_ctrTestsValidation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsValidation.AutoScrollMargin")));
            this.m_ctrTestsValidation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsValidation.AutoScrollMinSize")));
            this.m_ctrTestsValidation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ctrTestsValidation.BackgroundImage")));
            this.m_ctrTestsValidation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_ctrTestsValidation.Dock")));
            this.m_ctrTestsValidation.Enabled = ((bool)(resources.GetObject("m_ctrTestsValidation.Enabled")));
            this.m_ctrTestsValidation.Font = ((System.Drawing.Font)(resources.GetObject("m_ctrTestsValidation.Font")));
            this.m_ctrTestsValidation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_ctrTestsValidation.ImeMode")));
            this.m_ctrTestsValidation.Location = ((System.Drawing.Point)(resources.GetObject("m_ctrTestsValidation.Location")));
            this.m_ctrTestsValidation.Name = "m_ctrTestsValidation";
            this.m_ctrTestsValidation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_ctrTestsValidation.RightToLeft")));
            this.m_ctrTestsValidation.Size = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsValidation.Size")));
            this.m_ctrTestsValidation.TabIndex = ((int)(resources.GetObject("m_ctrTestsValidation.TabIndex")));
            this.m_ctrTestsValidation.Visible = ((bool)(resources.GetObject("m_ctrTestsValidation.Visible")));
            // 
            // m_interfaceTabPage
            // 
            this.m_interfaceTabPage.AccessibleDescription = resources.GetString("m_interfaceTabPage.AccessibleDescription");
            this.m_interfaceTabPage.AccessibleName = resources.GetString("m_interfaceTabPage.AccessibleName");
            this.m_interfaceTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_interfaceTabPage.Anchor")));
            this.m_interfaceTabPage.AutoScroll = ((bool)(resources.GetObject("m_interfaceTabPage.AutoScroll")));
            this.m_interfaceTabPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_interfaceTabPage.AutoScrollMargin")));
            this.m_interfaceTabPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_interfaceTabPage.AutoScrollMinSize")));
            this.m_interfaceTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_interfaceTabPage.BackgroundImage")));
            this.m_interfaceTabPage.Controls.Add(this.m_ctrTestsInterface);
            this.m_interfaceTabPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_interfaceTabPage.Dock")));
            this.m_interfaceTabPage.Enabled = ((bool)(resources.GetObject("m_interfaceTabPage.Enabled")));
            this.m_interfaceTabPage.Font = ((System.Drawing.Font)(resources.GetObject("m_interfaceTabPage.Font")));
            this.m_interfaceTabPage.ImageIndex = ((int)(resources.GetObject("m_interfaceTabPage.ImageIndex")));
            this.m_interfaceTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_interfaceTabPage.ImeMode")));
            this.m_interfaceTabPage.Location = ((System.Drawing.Point)(resources.GetObject("m_interfaceTabPage.Location")));
            this.m_interfaceTabPage.Name = "m_interfaceTabPage";
            this.m_interfaceTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_interfaceTabPage.RightToLeft")));
            this.m_interfaceTabPage.Size = ((System.Drawing.Size)(resources.GetObject("m_interfaceTabPage.Size")));
            this.m_interfaceTabPage.TabIndex = ((int)(resources.GetObject("m_interfaceTabPage.TabIndex")));
            this.m_interfaceTabPage.Text = resources.GetString("m_interfaceTabPage.Text");
            this.m_interfaceTabPage.ToolTipText = resources.GetString("m_interfaceTabPage.ToolTipText");
            this.m_interfaceTabPage.Visible = ((bool)(resources.GetObject("m_interfaceTabPage.Visible")));
            // 
            // m_resultsPanel
            // 
            this.m_resultsPanel.AccessibleDescription = resources.GetString("m_resultsPanel.AccessibleDescription");
            this.m_resultsPanel.AccessibleName = resources.GetString("m_resultsPanel.AccessibleName");
            this.m_resultsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resultsPanel.Anchor")));
            this.m_resultsPanel.AutoScroll = ((bool)(resources.GetObject("m_resultsPanel.AutoScroll")));
            this.m_resultsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.AutoScrollMargin")));
            this.m_resultsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.AutoScrollMinSize")));
            this.m_resultsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resultsPanel.BackgroundImage")));
            this.m_resultsPanel.Controls.Add(this.m_executeAllValidationButton);
            this.m_resultsPanel.Controls.Add(this.m_executeAllButton);
            this.m_resultsPanel.Controls.Add(this.m_resultsTextBox);
            this.m_resultsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resultsPanel.Dock")));
            this.m_resultsPanel.Enabled = ((bool)(resources.GetObject("m_resultsPanel.Enabled")));
            this.m_resultsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_resultsPanel.Font")));
            this.m_resultsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resultsPanel.ImeMode")));
            this.m_resultsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_resultsPanel.Location")));
            this.m_resultsPanel.Name = "m_resultsPanel";
            this.m_resultsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resultsPanel.RightToLeft")));
            this.m_resultsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.Size")));
            this.m_resultsPanel.TabIndex = ((int)(resources.GetObject("m_resultsPanel.TabIndex")));
            this.m_resultsPanel.Text = resources.GetString("m_resultsPanel.Text");
            this.m_resultsPanel.Visible = ((bool)(resources.GetObject("m_resultsPanel.Visible")));
            // 
            // m_executeAllValidationButton
            // 
            this.m_executeAllValidationButton.AccessibleDescription = resources.GetString("m_executeAllValidationButton.AccessibleDescription");
            this.m_executeAllValidationButton.AccessibleName = resources.GetString("m_executeAllValidationButton.AccessibleName");
            this.m_executeAllValidationButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_executeAllValidationButton.Anchor")));
            this.m_executeAllValidationButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_executeAllValidationButton.BackgroundImage")));
            this.m_executeAllValidationButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_executeAllValidationButton.Dock")));
            this.m_executeAllValidationButton.Enabled = ((bool)(resources.GetObject("m_executeAllValidationButton.Enabled")));
            this.m_executeAllValidationButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_executeAllValidationButton.FlatStyle")));
            this.m_executeAllValidationButton.Font = ((System.Drawing.Font)(resources.GetObject("m_executeAllValidationButton.Font")));
            this.m_executeAllValidationButton.Image = ((System.Drawing.Image)(resources.GetObject("m_executeAllValidationButton.Image")));
            this.m_executeAllValidationButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeAllValidationButton.ImageAlign")));
            this.m_executeAllValidationButton.ImageIndex = ((int)(resources.GetObject("m_executeAllValidationButton.ImageIndex")));
            this.m_executeAllValidationButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_executeAllValidationButton.ImeMode")));
            this.m_executeAllValidationButton.Location = ((System.Drawing.Point)(resources.GetObject("m_executeAllValidationButton.Location")));
            this.m_executeAllValidationButton.Name = "m_executeAllValidationButton";
            this.m_executeAllValidationButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_executeAllValidationButton.RightToLeft")));
            this.m_executeAllValidationButton.Size = ((System.Drawing.Size)(resources.GetObject("m_executeAllValidationButton.Size")));
            this.m_executeAllValidationButton.TabIndex = ((int)(resources.GetObject("m_executeAllValidationButton.TabIndex")));
            this.m_executeAllValidationButton.Text = resources.GetString("m_executeAllValidationButton.Text");
            this.m_executeAllValidationButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeAllValidationButton.TextAlign")));
            this.m_executeAllValidationButton.Visible = ((bool)(resources.GetObject("m_executeAllValidationButton.Visible")));
            this.m_executeAllValidationButton.Click += new System.EventHandler(this.btnExecuteAllValidation_Click);
            // 
            // m_executeAllButton
            // 
            this.m_executeAllButton.AccessibleDescription = resources.GetString("m_executeAllButton.AccessibleDescription");
            this.m_executeAllButton.AccessibleName = resources.GetString("m_executeAllButton.AccessibleName");
            this.m_executeAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_executeAllButton.Anchor")));
            this.m_executeAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_executeAllButton.BackgroundImage")));
            this.m_executeAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_executeAllButton.Dock")));
            this.m_executeAllButton.Enabled = ((bool)(resources.GetObject("m_executeAllButton.Enabled")));
            this.m_executeAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_executeAllButton.FlatStyle")));
            this.m_executeAllButton.Font = ((System.Drawing.Font)(resources.GetObject("m_executeAllButton.Font")));
            this.m_executeAllButton.Image = ((System.Drawing.Image)(resources.GetObject("m_executeAllButton.Image")));
            this.m_executeAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeAllButton.ImageAlign")));
            this.m_executeAllButton.ImageIndex = ((int)(resources.GetObject("m_executeAllButton.ImageIndex")));
            this.m_executeAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_executeAllButton.ImeMode")));
            this.m_executeAllButton.Location = ((System.Drawing.Point)(resources.GetObject("m_executeAllButton.Location")));
            this.m_executeAllButton.Name = "m_executeAllButton";
            this.m_executeAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_executeAllButton.RightToLeft")));
            this.m_executeAllButton.Size = ((System.Drawing.Size)(resources.GetObject("m_executeAllButton.Size")));
            this.m_executeAllButton.TabIndex = ((int)(resources.GetObject("m_executeAllButton.TabIndex")));
            this.m_executeAllButton.Text = resources.GetString("m_executeAllButton.Text");
            this.m_executeAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeAllButton.TextAlign")));
            this.m_executeAllButton.Visible = ((bool)(resources.GetObject("m_executeAllButton.Visible")));
            this.m_executeAllButton.Click += new System.EventHandler(this.btnExecuteAllFunctional_Click);
            // 
            // m_splitter1
            // 
            this.m_splitter1.AccessibleDescription = resources.GetString("m_splitter1.AccessibleDescription");
            this.m_splitter1.AccessibleName = resources.GetString("m_splitter1.AccessibleName");
            this.m_splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter1.Anchor")));
            this.m_splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.m_splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter1.BackgroundImage")));
            this.m_splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter1.Dock")));
            this.m_splitter1.Enabled = ((bool)(resources.GetObject("m_splitter1.Enabled")));
            this.m_splitter1.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter1.Font")));
            this.m_splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter1.ImeMode")));
            this.m_splitter1.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter1.Location")));
            this.m_splitter1.MinExtra = ((int)(resources.GetObject("m_splitter1.MinExtra")));
            this.m_splitter1.MinSize = ((int)(resources.GetObject("m_splitter1.MinSize")));
            this.m_splitter1.Name = "m_splitter1";
            this.m_splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter1.RightToLeft")));
            this.m_splitter1.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter1.Size")));
            this.m_splitter1.TabIndex = ((int)(resources.GetObject("m_splitter1.TabIndex")));
            this.m_splitter1.TabStop = false;
            this.m_splitter1.Visible = ((bool)(resources.GetObject("m_splitter1.Visible")));
            // 
            // m_ctrTestsInterface
            // 
            this.m_ctrTestsInterface.AccessibleDescription = resources.GetString("m_ctrTestsInterface.AccessibleDescription");
            this.m_ctrTestsInterface.AccessibleName = resources.GetString("m_ctrTestsInterface.AccessibleName");
            this.m_ctrTestsInterface.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_ctrTestsInterface.Anchor")));
            this.m_ctrTestsInterface.AutoScroll = ((bool)(resources.GetObject("m_ctrTestsInterface.AutoScroll")));
            this.m_ctrTestsInterface.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsInterface.AutoScrollMargin")));
            this.m_ctrTestsInterface.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsInterface.AutoScrollMinSize")));
            this.m_ctrTestsInterface.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ctrTestsInterface.BackgroundImage")));
            this.m_ctrTestsInterface.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_ctrTestsInterface.Dock")));
            this.m_ctrTestsInterface.Enabled = ((bool)(resources.GetObject("m_ctrTestsInterface.Enabled")));
            this.m_ctrTestsInterface.Font = ((System.Drawing.Font)(resources.GetObject("m_ctrTestsInterface.Font")));
            this.m_ctrTestsInterface.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_ctrTestsInterface.ImeMode")));
            this.m_ctrTestsInterface.Location = ((System.Drawing.Point)(resources.GetObject("m_ctrTestsInterface.Location")));
            this.m_ctrTestsInterface.Name = "m_ctrTestsInterface";
            this.m_ctrTestsInterface.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_ctrTestsInterface.RightToLeft")));
            this.m_ctrTestsInterface.Size = ((System.Drawing.Size)(resources.GetObject("m_ctrTestsInterface.Size")));
            this.m_ctrTestsInterface.TabIndex = ((int)(resources.GetObject("m_ctrTestsInterface.TabIndex")));
            this.m_ctrTestsInterface.Visible = ((bool)(resources.GetObject("m_ctrTestsInterface.Visible")));
            // 
            // ComponentTestingForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_splitter1);
            this.Controls.Add(this.m_resultsPanel);
            this.Controls.Add(this.m_testsPanel);
            this.Controls.Add(this.m_mainStatusBar);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ComponentTestingForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this.m_idleStatusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_counterStatusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_otherStatusBarPanel)).EndInit();
            this.m_testsPanel.ResumeLayout(false);
            this.m_tabControl1.ResumeLayout(false);
            this.m_functionalTabPage.ResumeLayout(false);
            this.m_validationTabPage.ResumeLayout(false);
            this.m_interfaceTabPage.ResumeLayout(false);
            this.m_resultsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor

        public ComponentTestingForm(IStreamPoint streamPoint) : base(streamPoint)
        {
            InitializeComponent();

            m_componentTestManager = new TestManager(streamPoint);

            foreach (ComponentTest ct in m_componentTestManager.ComponentTests.Values)
            {
                switch (ct.Type)
                {
                    case TestType.Functional: m_ctrTestsFunctional.AddTest(ct); break;
                    case TestType.Validation: m_ctrTestsValidation.AddTest(ct); break;
                    case TestType.Interface: m_ctrTestsInterface.AddTest(ct); break;
                }
            }
            
        }
        #endregion

        #region Events

        private void btnExecuteAllFunctional_Click(object sender, System.EventArgs e)
        {
            m_componentTestManager.Execute(TestType.Functional, TestManager.Visualization.Colors);
        }

        private void btnExecuteAllValidation_Click(object sender, System.EventArgs e)
        {
            m_componentTestManager.Execute(TestType.Validation, TestManager.Visualization.ColorsTable);
        }


        #endregion


    }
}

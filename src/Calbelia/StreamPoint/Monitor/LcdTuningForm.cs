/*
 * Loads a bitmap of exactly the LCD resolution, checks that it holds at most four distinct
 * colours, previews it, and then walks it in 8x4 pixel blocks to get byte data for each block.
 * OnBrowse is the entry point: Render and Export are enabled only after it accepts a file, and
 * both reload the image from the path it leaves in the read-only text box. Export writes each
 * block's bytes as hex text, one line per block. OnModeChanged folds the FRC and PWM radio choices
 * into a single mode byte.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
    internal partial class LcdTuningForm : DeviceForm
    {
        /// <summary>
        /// With two bits per pixel, a pixel takes one of four values, which matches OnBrowse
        /// rejecting bitmaps with more than four colours. A byte of BitCountPerByte bits then holds
        /// four pixels.
        /// </summary>
        private const int BitCountPerPixel = 2;
        private const int BitCountPerByte = 8;
        private System.Windows.Forms.GroupBox m_imageGroupBox;
        private System.Windows.Forms.Button m_browseButton;
        private System.Windows.Forms.Button m_renderButton;
        private System.Windows.Forms.GroupBox m_lcdSettingsGroupBox;
        private System.Windows.Forms.TextBox m_imageFilePathTextBox;
        private System.Windows.Forms.Label m_contrastLabel;
        private System.Windows.Forms.NumericUpDown m_contrastNumericUpDown;
        private System.Windows.Forms.NumericUpDown m_darkGreyLevelNumericUpDown;
        private System.Windows.Forms.Label m_darkGreyLevelLabel;
        private System.Windows.Forms.Label m_lightGreyLevelLabel;
        private System.Windows.Forms.NumericUpDown m_lightGreyLevelNumericUpDown;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.RadioButton m_3FramesFrcRadioButton;
        private System.Windows.Forms.RadioButton m_4FramesFrcRadioButton;
        private System.Windows.Forms.GroupBox m_frcGroupBox;
        private System.Windows.Forms.GroupBox m_pwmGroupBox;
        private System.Windows.Forms.RadioButton m_9LevelsPwmRadioButton;
        private System.Windows.Forms.RadioButton m_12LevelsPwmRadioButton;
        private System.Windows.Forms.RadioButton m_15LevelsPwmRadioButton;
        private System.Windows.Forms.GroupBox m_greyLevelsGroupBox;
        private System.Windows.Forms.Label m_blackGreyLevelLabel;
        private System.Windows.Forms.NumericUpDown m_whiteGreyLevelNumericUpDown;
        private System.Windows.Forms.Label m_whiteGreyLevelLabel;
        private System.Windows.Forms.NumericUpDown m_blackGreyLevelNumericUpDown;
        /// <summary>
        /// Required bitmap size. OnBrowse rejects any other size, and the block loops in Render and
        /// Export run over this area.
        /// </summary>
        private Size m_lcdResolution;
        private PictureBox m_pictureBox;
        /// <summary>
        /// Distinct colours of the last accepted bitmap, sorted by ColorComparer. OnBrowse assigns
        /// it only after both the size check and the colour check pass.
        /// </summary>
        private ArrayList m_bitmapColors;
        private static readonly ArrayList Colors1 = new System.Collections.ArrayList(new Color[] {
											      Color.FromArgb(87, 87, 87), 
											      Color.FromArgb(173, 35, 35), 
											      Color.FromArgb(42, 75, 215), 
											      Color.FromArgb(29, 105, 20)});
        private System.Windows.Forms.Panel panelPingStats;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelLCDStats;
        private System.Windows.Forms.Button m_exportButton;
        private System.Windows.Forms.Label m_timeLabel;
        /// <summary>
        /// Four greys rising from black to white.
        /// </summary>
        private static readonly ArrayList Colors2 = new System.Collections.ArrayList(new Color[] {
											      Color.FromArgb(0, 0, 0), 
											      Color.FromArgb(73, 73, 73), 
											      Color.FromArgb(182, 182, 182), 
											      Color.FromArgb(255, 255, 255)});
        /// <summary>
        /// Orders colours by their packed ARGB integer, so red dominates, then green, then blue.
        /// OnBrowse forces alpha to 255 before sorting, so the difference stays in range: black
        /// minus white is -16777216 - (-1) = -16777215, which sorts black first.
        /// </summary>
        private sealed class ColorComparer : IComparer
        {
            public int Compare(Object color1, Object color2)
            {
                return ((Color)color1).ToArgb() - ((Color)color2).ToArgb();
            }
        }

        /// <summary>
        /// Each block is 8 pixels wide and 4 high, so it holds 32 pixels, or 64 bits at two bits
        /// per pixel.
        /// </summary>
        private static readonly Size ImageBlockSize = new Size(8, 4);
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Render and Export start disabled and the stats panel starts hidden. The grey-level
        /// spinners run from 0 to 15 and contrast runs from 0 to 63.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_imageGroupBox = new System.Windows.Forms.GroupBox();
            this.m_exportButton = new System.Windows.Forms.Button();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_imageFilePathTextBox = new System.Windows.Forms.TextBox();
            this.m_renderButton = new System.Windows.Forms.Button();
            this.m_browseButton = new System.Windows.Forms.Button();
            this.m_lcdSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_greyLevelsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_blackGreyLevelLabel = new System.Windows.Forms.Label();
            this.m_whiteGreyLevelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_whiteGreyLevelLabel = new System.Windows.Forms.Label();
            this.m_blackGreyLevelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_darkGreyLevelLabel = new System.Windows.Forms.Label();
            this.m_lightGreyLevelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_lightGreyLevelLabel = new System.Windows.Forms.Label();
            this.m_darkGreyLevelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_pwmGroupBox = new System.Windows.Forms.GroupBox();
            this.m_15LevelsPwmRadioButton = new System.Windows.Forms.RadioButton();
            this.m_12LevelsPwmRadioButton = new System.Windows.Forms.RadioButton();
            this.m_9LevelsPwmRadioButton = new System.Windows.Forms.RadioButton();
            this.m_frcGroupBox = new System.Windows.Forms.GroupBox();
            this.m_4FramesFrcRadioButton = new System.Windows.Forms.RadioButton();
            this.m_3FramesFrcRadioButton = new System.Windows.Forms.RadioButton();
            this.m_contrastNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_contrastLabel = new System.Windows.Forms.Label();
            this.panelPingStats = new System.Windows.Forms.Panel();
            this.m_timeLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelLCDStats = new System.Windows.Forms.Label();
            this.m_imageGroupBox.SuspendLayout();
            this.m_lcdSettingsGroupBox.SuspendLayout();
            this.m_greyLevelsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_whiteGreyLevelNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_blackGreyLevelNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lightGreyLevelNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_darkGreyLevelNumericUpDown)).BeginInit();
            this.m_pwmGroupBox.SuspendLayout();
            this.m_frcGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_contrastNumericUpDown)).BeginInit();
            this.panelPingStats.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_imageGroupBox
            // 
            this.m_imageGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            this.m_imageGroupBox.Controls.Add(this.m_exportButton);
            this.m_imageGroupBox.Controls.Add(this.m_pictureBox);
            this.m_imageGroupBox.Controls.Add(this.m_imageFilePathTextBox);
            this.m_imageGroupBox.Controls.Add(this.m_renderButton);
            this.m_imageGroupBox.Controls.Add(this.m_browseButton);
            this.m_imageGroupBox.Location = new System.Drawing.Point(8, 8);
            this.m_imageGroupBox.Name = "m_imageGroupBox";
            this.m_imageGroupBox.Size = new System.Drawing.Size(520, 192);
            this.m_imageGroupBox.TabIndex = 0;
            this.m_imageGroupBox.TabStop = false;
            this.m_imageGroupBox.Text = "Image";
            // 
            // m_exportButton
            // 
            this.m_exportButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_exportButton.Enabled = false;
            this.m_exportButton.Location = new System.Drawing.Point(344, 48);
            this.m_exportButton.Name = "m_exportButton";
            this.m_exportButton.TabIndex = 3;
            this.m_exportButton.Text = "&Export";
            this.m_exportButton.Click += new System.EventHandler(this.OnExport);
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_pictureBox.Location = new System.Drawing.Point(16, 56);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Size = new System.Drawing.Size(128, 128);
            this.m_pictureBox.TabIndex = 31;
            this.m_pictureBox.TabStop = false;
            // 
            // m_imageFilePathTextBox
            // 
            this.m_imageFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            this.m_imageFilePathTextBox.Location = new System.Drawing.Point(16, 24);
            this.m_imageFilePathTextBox.Name = "m_imageFilePathTextBox";
            this.m_imageFilePathTextBox.ReadOnly = true;
            this.m_imageFilePathTextBox.Size = new System.Drawing.Size(408, 20);
            this.m_imageFilePathTextBox.TabIndex = 0;
            this.m_imageFilePathTextBox.Text = "";
            // 
            // m_renderButton
            // 
            this.m_renderButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_renderButton.Enabled = false;
            this.m_renderButton.Location = new System.Drawing.Point(256, 48);
            this.m_renderButton.Name = "m_renderButton";
            this.m_renderButton.TabIndex = 2;
            this.m_renderButton.Text = "&Render";
            this.m_renderButton.Click += new System.EventHandler(this.OnRender);
            // 
            // m_browseButton
            // 
            this.m_browseButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.m_browseButton.Location = new System.Drawing.Point(432, 24);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.TabIndex = 1;
            this.m_browseButton.Text = "&Browse";
            this.m_browseButton.Click += new System.EventHandler(this.OnBrowse);
            // 
            // m_lcdSettingsGroupBox
            // 
            this.m_lcdSettingsGroupBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right));
            this.m_lcdSettingsGroupBox.Controls.Add(this.m_greyLevelsGroupBox);
            this.m_lcdSettingsGroupBox.Controls.Add(this.m_pwmGroupBox);
            this.m_lcdSettingsGroupBox.Controls.Add(this.m_frcGroupBox);
            this.m_lcdSettingsGroupBox.Controls.Add(this.m_contrastNumericUpDown);
            this.m_lcdSettingsGroupBox.Controls.Add(this.m_contrastLabel);
            this.m_lcdSettingsGroupBox.Location = new System.Drawing.Point(8, 208);
            this.m_lcdSettingsGroupBox.Name = "m_lcdSettingsGroupBox";
            this.m_lcdSettingsGroupBox.Size = new System.Drawing.Size(520, 192);
            this.m_lcdSettingsGroupBox.TabIndex = 1;
            this.m_lcdSettingsGroupBox.TabStop = false;
            this.m_lcdSettingsGroupBox.Text = "LCD Settings";
            // 
            // m_greyLevelsGroupBox
            // 
            this.m_greyLevelsGroupBox.Controls.Add(this.m_blackGreyLevelLabel);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_whiteGreyLevelNumericUpDown);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_whiteGreyLevelLabel);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_blackGreyLevelNumericUpDown);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_darkGreyLevelLabel);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_lightGreyLevelNumericUpDown);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_lightGreyLevelLabel);
            this.m_greyLevelsGroupBox.Controls.Add(this.m_darkGreyLevelNumericUpDown);
            this.m_greyLevelsGroupBox.Location = new System.Drawing.Point(296, 32);
            this.m_greyLevelsGroupBox.Name = "m_greyLevelsGroupBox";
            this.m_greyLevelsGroupBox.Size = new System.Drawing.Size(208, 152);
            this.m_greyLevelsGroupBox.TabIndex = 4;
            this.m_greyLevelsGroupBox.TabStop = false;
            this.m_greyLevelsGroupBox.Text = "Grey Levels";
            // 
            // m_blackGreyLevelLabel
            // 
            this.m_blackGreyLevelLabel.Location = new System.Drawing.Point(16, 24);
            this.m_blackGreyLevelLabel.Name = "m_blackGreyLevelLabel";
            this.m_blackGreyLevelLabel.TabIndex = 0;
            this.m_blackGreyLevelLabel.Text = "Black:";
            // 
            // m_whiteGreyLevelNumericUpDown
            // 
            this.m_whiteGreyLevelNumericUpDown.Location = new System.Drawing.Point(128, 120);
            this.m_whiteGreyLevelNumericUpDown.Maximum = new System.Decimal(new int[] {
																		  15,
																		  0,
																		  0,
																		  0});
            this.m_whiteGreyLevelNumericUpDown.Name = "m_whiteGreyLevelNumericUpDown";
            this.m_whiteGreyLevelNumericUpDown.Size = new System.Drawing.Size(64, 20);
            this.m_whiteGreyLevelNumericUpDown.TabIndex = 7;
            // 
            // m_whiteGreyLevelLabel
            // 
            this.m_whiteGreyLevelLabel.Location = new System.Drawing.Point(16, 120);
            this.m_whiteGreyLevelLabel.Name = "m_whiteGreyLevelLabel";
            this.m_whiteGreyLevelLabel.TabIndex = 6;
            this.m_whiteGreyLevelLabel.Text = "White:";
            // 
            // m_blackGreyLevelNumericUpDown
            // 
            this.m_blackGreyLevelNumericUpDown.Location = new System.Drawing.Point(128, 24);
            this.m_blackGreyLevelNumericUpDown.Maximum = new System.Decimal(new int[] {
																		 15,
																		 0,
																		 0,
																		 0});
            this.m_blackGreyLevelNumericUpDown.Name = "m_blackGreyLevelNumericUpDown";
            this.m_blackGreyLevelNumericUpDown.Size = new System.Drawing.Size(64, 20);
            this.m_blackGreyLevelNumericUpDown.TabIndex = 1;
            // 
            // m_darkGreyLevelLabel
            // 
            this.m_darkGreyLevelLabel.Location = new System.Drawing.Point(16, 56);
            this.m_darkGreyLevelLabel.Name = "m_darkGreyLevelLabel";
            this.m_darkGreyLevelLabel.TabIndex = 2;
            this.m_darkGreyLevelLabel.Text = "Dark Grey Level:";
            // 
            // m_lightGreyLevelNumericUpDown
            // 
            this.m_lightGreyLevelNumericUpDown.Location = new System.Drawing.Point(128, 88);
            this.m_lightGreyLevelNumericUpDown.Maximum = new System.Decimal(new int[] {
																		 15,
																		 0,
																		 0,
																		 0});
            this.m_lightGreyLevelNumericUpDown.Name = "m_lightGreyLevelNumericUpDown";
            this.m_lightGreyLevelNumericUpDown.Size = new System.Drawing.Size(64, 20);
            this.m_lightGreyLevelNumericUpDown.TabIndex = 5;
            // 
            // m_lightGreyLevelLabel
            // 
            this.m_lightGreyLevelLabel.Location = new System.Drawing.Point(16, 88);
            this.m_lightGreyLevelLabel.Name = "m_lightGreyLevelLabel";
            this.m_lightGreyLevelLabel.TabIndex = 4;
            this.m_lightGreyLevelLabel.Text = "Light Grey Level:";
            // 
            // m_darkGreyLevelNumericUpDown
            // 
            this.m_darkGreyLevelNumericUpDown.Location = new System.Drawing.Point(128, 56);
            this.m_darkGreyLevelNumericUpDown.Maximum = new System.Decimal(new int[] {
																		 15,
																		 0,
																		 0,
																		 0});
            this.m_darkGreyLevelNumericUpDown.Name = "m_darkGreyLevelNumericUpDown";
            this.m_darkGreyLevelNumericUpDown.Size = new System.Drawing.Size(64, 20);
            this.m_darkGreyLevelNumericUpDown.TabIndex = 3;
            // 
            // m_pwmGroupBox
            // 
            this.m_pwmGroupBox.Controls.Add(this.m_15LevelsPwmRadioButton);
            this.m_pwmGroupBox.Controls.Add(this.m_12LevelsPwmRadioButton);
            this.m_pwmGroupBox.Controls.Add(this.m_9LevelsPwmRadioButton);
            this.m_pwmGroupBox.Location = new System.Drawing.Point(160, 64);
            this.m_pwmGroupBox.Name = "m_pwmGroupBox";
            this.m_pwmGroupBox.Size = new System.Drawing.Size(128, 120);
            this.m_pwmGroupBox.TabIndex = 3;
            this.m_pwmGroupBox.TabStop = false;
            this.m_pwmGroupBox.Text = "PWM";
            // 
            // m_15LevelsPwmRadioButton
            // 
            this.m_15LevelsPwmRadioButton.Location = new System.Drawing.Point(16, 88);
            this.m_15LevelsPwmRadioButton.Name = "m_15LevelsPwmRadioButton";
            this.m_15LevelsPwmRadioButton.TabIndex = 2;
            this.m_15LevelsPwmRadioButton.Text = "15 Levels";
            // 
            // m_12LevelsPwmRadioButton
            // 
            this.m_12LevelsPwmRadioButton.Location = new System.Drawing.Point(16, 56);
            this.m_12LevelsPwmRadioButton.Name = "m_12LevelsPwmRadioButton";
            this.m_12LevelsPwmRadioButton.TabIndex = 1;
            this.m_12LevelsPwmRadioButton.Text = "12 Levels";
            // 
            // m_9LevelsPwmRadioButton
            // 
            this.m_9LevelsPwmRadioButton.Location = new System.Drawing.Point(16, 24);
            this.m_9LevelsPwmRadioButton.Name = "m_9LevelsPwmRadioButton";
            this.m_9LevelsPwmRadioButton.TabIndex = 0;
            this.m_9LevelsPwmRadioButton.Text = "9 Levels";
            // 
            // m_frcGroupBox
            // 
            this.m_frcGroupBox.Controls.Add(this.m_4FramesFrcRadioButton);
            this.m_frcGroupBox.Controls.Add(this.m_3FramesFrcRadioButton);
            this.m_frcGroupBox.Location = new System.Drawing.Point(16, 64);
            this.m_frcGroupBox.Name = "m_frcGroupBox";
            this.m_frcGroupBox.Size = new System.Drawing.Size(136, 120);
            this.m_frcGroupBox.TabIndex = 2;
            this.m_frcGroupBox.TabStop = false;
            this.m_frcGroupBox.Text = "FRC";
            // 
            // m_4FramesFrcRadioButton
            // 
            this.m_4FramesFrcRadioButton.Location = new System.Drawing.Point(16, 56);
            this.m_4FramesFrcRadioButton.Name = "m_4FramesFrcRadioButton";
            this.m_4FramesFrcRadioButton.TabIndex = 1;
            this.m_4FramesFrcRadioButton.Text = "4 Frames";
            // 
            // m_3FramesFrcRadioButton
            // 
            this.m_3FramesFrcRadioButton.Location = new System.Drawing.Point(16, 24);
            this.m_3FramesFrcRadioButton.Name = "m_3FramesFrcRadioButton";
            this.m_3FramesFrcRadioButton.TabIndex = 0;
            this.m_3FramesFrcRadioButton.Text = "3 Frames";
            // 
            // m_contrastNumericUpDown
            // 
            this.m_contrastNumericUpDown.Location = new System.Drawing.Point(128, 24);
            this.m_contrastNumericUpDown.Maximum = new System.Decimal(new int[] {
																	   63,
																	   0,
																	   0,
																	   0});
            this.m_contrastNumericUpDown.Name = "m_contrastNumericUpDown";
            this.m_contrastNumericUpDown.Size = new System.Drawing.Size(64, 20);
            this.m_contrastNumericUpDown.TabIndex = 1;
            // 
            // m_contrastLabel
            // 
            this.m_contrastLabel.Location = new System.Drawing.Point(16, 24);
            this.m_contrastLabel.Name = "m_contrastLabel";
            this.m_contrastLabel.TabIndex = 0;
            this.m_contrastLabel.Text = "Contrast:";
            // 
            // panelPingStats
            // 
            this.panelPingStats.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPingStats.BackColor = System.Drawing.SystemColors.Info;
            this.panelPingStats.Controls.Add(this.m_timeLabel);
            this.panelPingStats.Controls.Add(this.label3);
            this.panelPingStats.Controls.Add(this.labelLCDStats);
            this.panelPingStats.Location = new System.Drawing.Point(200, 88);
            this.panelPingStats.Name = "panelPingStats";
            this.panelPingStats.Size = new System.Drawing.Size(288, 72);
            this.panelPingStats.TabIndex = 4;
            this.panelPingStats.Visible = false;
            // 
            // m_timeLabel
            // 
            this.m_timeLabel.Location = new System.Drawing.Point(96, 40);
            this.m_timeLabel.Name = "m_timeLabel";
            this.m_timeLabel.Size = new System.Drawing.Size(152, 16);
            this.m_timeLabel.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "Elapsed time :";
            // 
            // labelLCDStats
            // 
            this.labelLCDStats.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelLCDStats.Location = new System.Drawing.Point(48, 8);
            this.labelLCDStats.Name = "labelLCDStats";
            this.labelLCDStats.Size = new System.Drawing.Size(88, 24);
            this.labelLCDStats.TabIndex = 0;
            this.labelLCDStats.Text = "STATS";
            this.labelLCDStats.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LcdTuningForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 408);
            this.Controls.Add(this.panelPingStats);
            this.Controls.Add(this.m_lcdSettingsGroupBox);
            this.Controls.Add(this.m_imageGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "LcdTuningForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "LCD Tuning";
            this.Closed += new System.EventHandler(this.OnClosed);
            this.m_imageGroupBox.ResumeLayout(false);
            this.m_lcdSettingsGroupBox.ResumeLayout(false);
            this.m_greyLevelsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_whiteGreyLevelNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_blackGreyLevelNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lightGreyLevelNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_darkGreyLevelNumericUpDown)).EndInit();
            this.m_pwmGroupBox.ResumeLayout(false);
            this.m_frcGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_contrastNumericUpDown)).EndInit();
            this.panelPingStats.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
        #endregion

        private void OnBrowse(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "LCD Screen";
            openFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp";
            DialogResult dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                // A Bitmap loaded from a path keeps the file open. On the accepted path it is
                // disposed at the end, after the preview has been given a clone.
                Bitmap bitmap = new Bitmap(openFileDialog.FileName);
                if (bitmap.Size != m_lcdResolution)
                {
                    MessageBox.Show(String.Format("The bitmap size should be {0}x{1}.", m_lcdResolution.Width, m_lcdResolution.Height), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                ArrayList colors = new ArrayList(4);
                // The scan visits every pixel of the resolution, which the size check above has
                // already matched.
                for (int x = 0; x < m_lcdResolution.Width; x += 1)
                {
                    for (int y = 0; y < m_lcdResolution.Height; y += 1)
                    {
                        Color color = bitmap.GetPixel(x, y);
                        // Rebuilds the colour with alpha 255, so pixels that differ only in
                        // transparency count as one colour and ColorComparer compares equal
                        // alphas.
                        color = Color.FromArgb(color.R, color.G, color.B);
                        if (!colors.Contains(color))
                        {
                            colors.Add(color);
                        }
                    }
                }
                // The whole image is scanned before this check, so the message reports the full
                // count, for example 7 for a seven-colour image.
                if (colors.Count > 4)
                {
                    MessageBox.Show(String.Format("The bitmap contains {0} colors (should not contain more than 4).", colors.Count), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                colors.Sort(new ColorComparer());
                m_bitmapColors = colors;
                m_renderButton.Enabled = true;
                m_exportButton.Enabled = true;
                m_imageFilePathTextBox.Text = openFileDialog.FileName;
                // The preview gets a clone, so disposing the loaded bitmap on the next line leaves
                // the preview intact.
                m_pictureBox.Image = (Bitmap)bitmap.Clone();
                bitmap.Dispose();
            }
        }

        private void OnRender(object sender, System.EventArgs e)
        {
            // Reloads from the path that OnBrowse stored, which relies on Render being enabled
            // only after a successful browse.
            Bitmap bitmap = new Bitmap(m_imageFilePathTextBox.Text);
            // Blocks are visited column by column: x steps by 8, and for each x, y steps by 4 down
            // the height.
            for (int x = 0; x < m_lcdResolution.Width; x += ImageBlockSize.Width)
            {
                for (int y = 0; y < m_lcdResolution.Height; y += ImageBlockSize.Height)
                {                    
                    GetBitmapData(bitmap, x, y);
                }
            }
            bitmap.Dispose();
        }

        private void OnExport(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Export";
            saveFileDialog.Filter = "Binary files (*.txt)|*.txt";
            saveFileDialog.FileName = "screen.txt";
            DialogResult dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                Bitmap bitmap = new Bitmap(m_imageFilePathTextBox.Text);
                // FileMode.Create replaces any existing file with that name.
                System.IO.TextWriter tw = new System.IO.StreamWriter(new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite));
                // Same column-by-column block order as Render, so the line order in the file
                // follows that traversal.
                for (int x = 0; x < m_lcdResolution.Width; x += ImageBlockSize.Width)
                {
                    for (int y = 0; y < m_lcdResolution.Height; y += ImageBlockSize.Height)
                    {
                        byte[] blockArray = GetBitmapData(bitmap, x, y);
                        foreach (byte block in blockArray)
                        {
                            // Each byte becomes two upper-case hex digits followed by a comma and
                            // a space, for example 10 is written as "0x0A, ".
                            tw.Write("0x{0:X02}, ", block);
                        }
                        // Ends the line after each block's bytes, giving one text line per 8x4
                        // block.
                        tw.WriteLine();
                    }                    
                }
                tw.Close();
                bitmap.Dispose();
            }
        }

        private void OnContrastValueChanged(object sender, System.EventArgs e)
        {
        }

        private void OnDarkGreyLevelValueChanged(object sender, System.EventArgs e)
        {
        }

        private void OnLightGreyLevelValueChanged(object sender, System.EventArgs e)
        {
        }

        private void OnBlackGreyLevelValueChanged(object sender, System.EventArgs e)
        {
        }

        private void OnWhiteGreyLevelValueChanged(object sender, System.EventArgs e)
        {
        }

        private void OnModeChanged(object sender, System.EventArgs e)
        {
            // 0x90 is the base value. The FRC and PWM choices add small offsets to it.
            byte mode = 0x90;
            if (m_3FramesFrcRadioButton.Checked)
            {
                // 4-frame FRC adds nothing, so only the 3-frame choice sets 0x04.
                mode += 0x04;
            }
            // The PWM buttons share one group box, so at most one of the next two additions
            // applies, and 9 levels adds nothing. With 3 frames and 12 levels the result is 0x90 +
            // 0x04 + 0x02 = 0x96.
            if (m_15LevelsPwmRadioButton.Checked)
            {
                mode += 0x03;
            }
            if (m_12LevelsPwmRadioButton.Checked)
            {
                mode += 0x02;
            }
        }

        private void OnClosed(object sender, System.EventArgs e)
        {
        }
    }
}

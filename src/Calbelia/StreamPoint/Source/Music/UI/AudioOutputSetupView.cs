/*
 * A wizard page that lets the user play a test sound through one audio output. On entry it asks
 * the music component for a new sound tester, picks the first output flagged as a gateway (or else
 * the first output listed), and makes it the sound controller's output. The Update button then
 * plays the test sound through that output. Leaving or aborting the page disposes the tester, so
 * OnEnter must have run before either.
 */
namespace Calbelia.StreamPoint.Source.Music.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Calbelia.StreamPoint.Core.UI;
	using Calbelia.StreamPoint.Source.Engine;
	using Calbelia.StreamPoint.Source.Music.Engine;

	public class AudioOutputSetupView : Calbelia.StreamPoint.Core.UI.SetupView
	{
	    //--------------------------------------------------------------------------
	    //  PRIVATE MEMBERS
	    //--------------------------------------------------------------------------

		private Label			m_message2Label;
		private Button			m_updateButton;
		private Label			m_message3Label;

		/// <summary>
		///     Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer	components = null;

		private IMusic			m_musicComponent;
		private ISoundController	m_soundController;
		private ISoundTester		m_soundTester = null;

		/// <summary>
		/// Chosen in OnEnter; stays null when the controller lists no outputs, and then the button
		/// does nothing.
		/// </summary>
		private IAudioOutput		m_audioOutput;

	    //--------------------------------------------------------------------------
	    //  PUBLIC METHODS
	    //--------------------------------------------------------------------------

		public AudioOutputSetupView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_setupRequired			= true;

			// Both directions are enabled from the start; this page never blocks navigation.
			m_commandPanel.CanGoNext	= true;;
			m_commandPanel.CanGoPrevious	= true;
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region OLD Designer Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AudioOutputSetupView));

			this.m_message2Label = new System.Windows.Forms.Label();
			this.m_updateButton = new System.Windows.Forms.Button();
			this.m_message3Label = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.m_commandPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_wizardPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dockPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			// 
			// m_wizardPictureBox
			// 
			this.m_wizardPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.Image")));
			this.m_wizardPictureBox.Name = "m_wizardPictureBox";
			this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.Name = "m_titleLabel";
			this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
			this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
			// 
			// m_commandPanelGroupBox
			// 
			this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
			this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
			this.m_commandPanelGroupBox.TabIndex = ((int)(resources.GetObject("m_commandPanelGroupBox.TabIndex")));
			// 
			// m_commandPanel
			// 
			this.m_commandPanel.Name = "m_commandPanel";
			this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
			this.m_commandPanel.TabIndex = ((int)(resources.GetObject("m_commandPanel.TabIndex")));
			// 
			// m_message2Label
			// 
			this.m_message2Label.AccessibleDescription = resources.GetString("m_message2Label.AccessibleDescription");
			this.m_message2Label.AccessibleName = resources.GetString("m_message2Label.AccessibleName");
			this.m_message2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message2Label.Anchor")));
			this.m_message2Label.AutoSize = ((bool)(resources.GetObject("m_message2Label.AutoSize")));
			this.m_message2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message2Label.Dock")));
			this.m_message2Label.Enabled = ((bool)(resources.GetObject("m_message2Label.Enabled")));
			this.m_message2Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message2Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message2Label, resources.GetString("m_message2Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message2Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message2Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message2Label, resources.GetString("m_message2Label.HelpString"));
			this.m_message2Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message2Label.Image")));
			this.m_message2Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message2Label.ImageAlign")));
			this.m_message2Label.ImageIndex = ((int)(resources.GetObject("m_message2Label.ImageIndex")));
			this.m_message2Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message2Label.ImeMode")));
			this.m_message2Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message2Label.Location")));
			this.m_message2Label.Name = "m_message2Label";
			this.m_message2Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message2Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message2Label, ((bool)(resources.GetObject("m_message2Label.ShowHelp"))));
			this.m_message2Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message2Label.Size")));
			this.m_message2Label.TabIndex = ((int)(resources.GetObject("m_message2Label.TabIndex")));
			this.m_message2Label.Text = resources.GetString("m_message2Label.Text");
			this.m_message2Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message2Label.TextAlign")));
			this.m_message2Label.Visible = ((bool)(resources.GetObject("m_message2Label.Visible")));
			// 
			// m_updateButton
			// 
			this.m_updateButton.AccessibleDescription = resources.GetString("m_updateButton.AccessibleDescription");
			this.m_updateButton.AccessibleName = resources.GetString("m_updateButton.AccessibleName");
			this.m_updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_updateButton.Anchor")));
			this.m_updateButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_updateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_updateButton.BackgroundImage")));
			this.m_updateButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_updateButton.Dock")));
			this.m_updateButton.Enabled = ((bool)(resources.GetObject("m_updateButton.Enabled")));
			this.m_updateButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_updateButton.FlatStyle")));
			this.m_updateButton.Font = ((System.Drawing.Font)(resources.GetObject("m_updateButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_updateButton, resources.GetString("m_updateButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_updateButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_updateButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_updateButton, resources.GetString("m_updateButton.HelpString"));
			this.m_updateButton.Image = ((System.Drawing.Image)(resources.GetObject("m_updateButton.Image")));
			this.m_updateButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateButton.ImageAlign")));
			this.m_updateButton.ImageIndex = ((int)(resources.GetObject("m_updateButton.ImageIndex")));
			this.m_updateButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_updateButton.ImeMode")));
			this.m_updateButton.Location = ((System.Drawing.Point)(resources.GetObject("m_updateButton.Location")));
			this.m_updateButton.Name = "m_updateButton";
			this.m_updateButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_updateButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_updateButton, ((bool)(resources.GetObject("m_updateButton.ShowHelp"))));
			this.m_updateButton.Size = ((System.Drawing.Size)(resources.GetObject("m_updateButton.Size")));
			this.m_updateButton.TabIndex = ((int)(resources.GetObject("m_updateButton.TabIndex")));
			this.m_updateButton.Text = resources.GetString("m_updateButton.Text");
			this.m_updateButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateButton.TextAlign")));
			this.m_updateButton.Visible = ((bool)(resources.GetObject("m_updateButton.Visible")));
			this.m_updateButton.Click += new System.EventHandler(this.OnClickPlayTestSound);
			// 
			// m_message3Label
			// 
			this.m_message3Label.AccessibleDescription = resources.GetString("m_message3Label.AccessibleDescription");
			this.m_message3Label.AccessibleName = resources.GetString("m_message3Label.AccessibleName");
			this.m_message3Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message3Label.Anchor")));
			this.m_message3Label.AutoSize = ((bool)(resources.GetObject("m_message3Label.AutoSize")));
			this.m_message3Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message3Label.Dock")));
			this.m_message3Label.Enabled = ((bool)(resources.GetObject("m_message3Label.Enabled")));
			this.m_message3Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message3Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message3Label, resources.GetString("m_message3Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message3Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message3Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message3Label, resources.GetString("m_message3Label.HelpString"));
			this.m_message3Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message3Label.Image")));
			this.m_message3Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message3Label.ImageAlign")));
			this.m_message3Label.ImageIndex = ((int)(resources.GetObject("m_message3Label.ImageIndex")));
			this.m_message3Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message3Label.ImeMode")));
			this.m_message3Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message3Label.Location")));
			this.m_message3Label.Name = "m_message3Label";
			this.m_message3Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message3Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
			this.m_message3Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message3Label.Size")));
			this.m_message3Label.TabIndex = ((int)(resources.GetObject("m_message3Label.TabIndex")));
			this.m_message3Label.Text = resources.GetString("m_message3Label.Text");
			this.m_message3Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message3Label.TextAlign")));
			this.m_message3Label.Visible = ((bool)(resources.GetObject("m_message3Label.Visible")));
			// 
			// AudioOutputSetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message3Label);
			this.Controls.Add(this.m_updateButton);
			this.Controls.Add(this.m_message2Label);
			this.DockPadding.All = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "AudioOutputSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_message2Label, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			this.Controls.SetChildIndex(this.m_updateButton, 0);
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.m_commandPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_wizardPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dockPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion



        /// <summary>
        /// Only this constructor supplies the components OnEnter relies on; the parameterless one
        /// leaves them null.
        /// </summary>
        public AudioOutputSetupView( IMusic musicComponent,
                                     ISoundController soundController)
            : this()
        {
            m_musicComponent        = musicComponent;
            m_soundController       = soundController;
        }

        private void OnClickPlayTestSound(object sender, System.EventArgs e)
        {
            try
            {
                // Null when no output was found, so the click is ignored rather than playing to
                // nothing.
                if (m_audioOutput != null)
                {
                    m_soundTester.Play(m_audioOutput);
                }
            }
            catch (SoundTesterDeviceNotAvailableException)
            {
                // Only an unavailable device is reported to the user; any other exception from
                // Play propagates to the caller.
                System.Windows.Forms.MessageBox.Show(Resources.DeviceNotConnectedErrorMsg);
            }
        }

        #region SETUP VIEW METHODS
        public override void OnEnter()
        {
            base.OnEnter();

            // A fresh tester is made on every entry because OnLeave and OnAbort dispose the
            // previous one.
            m_soundTester = m_musicComponent.CreateNewSoundTester();
            Calbelia.Diagnostics.DesignByContract.Require.IsNotNull(m_soundTester);

            foreach(IAudioOutput audioOutput in m_soundController.AudioOutputs)
            {
                // A gateway output is preferred; the loop stops at the first match.
                if (audioOutput.IsGateway)
                {
                    m_audioOutput = audioOutput;
                    break;
                }
            }

            if (m_audioOutput == null)
            {
                // Fallback: the loop takes the first output in enumeration order and stops.
                foreach(IAudioOutput audioOutput in m_soundController.AudioOutputs)
                {
                    m_audioOutput = audioOutput;
                    break;
                }
            }

            if (m_audioOutput != null)
            {
                m_soundController.SetOutput(m_audioOutput, true);
            }
        }

        public override void OnLeave()
        {
            base.OnLeave();
            m_soundTester.Dispose();
        }

        public override void OnAbort()
        {
            base.OnAbort();
            m_soundTester.Dispose();
        }
        #endregion
	}
}

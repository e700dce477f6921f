namespace Calbelia.StreamPoint.Monitor
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Calbelia.Runtime;
	using Calbelia.StreamPoint.IO;
	using Calbelia.StreamPoint.Source.Music.Core;
	using Calbelia.StreamPoint.Source.Music.Applications.Core;
	using Calbelia.StreamPoint.Source.Music.Engine;
	using Calbelia.Timers;
	using Calbelia.StreamPoint.Source.Engine;
	using Calbelia.StreamPoint.Core.UI;
	using IAudioOutput = Calbelia.StreamPoint.Source.Engine.IAudioOutput;

	public class MusicPlayersForm : SourceForm
	{
		/// <summary>
		/// The interval passed to the seek timer; seeking repeats at this interval while a seek
		/// button is held.
		/// </summary>
		const int SeekRepetitionDelay = 200;

		private System.Windows.Forms.MainMenu m_mainMenu1;
		private System.Windows.Forms.ComboBox m_cmbMusicPlayers;
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.Button m_btnPause;
		private System.Windows.Forms.Button m_btnStop;
		private System.Windows.Forms.Button m_btnMute;
		private System.Windows.Forms.GroupBox m_groupBox1;
		private System.Windows.Forms.ListView m_eventsListView;
		private System.Windows.Forms.Button m_playButton;
		private System.Windows.Forms.ColumnHeader m_columnHeader1;
		private System.Windows.Forms.ColumnHeader m_columnHeader2;
		private System.Windows.Forms.ColumnHeader m_columnHeader3;
		private System.Windows.Forms.ColumnHeader m_columnHeader4;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox txtFilePath;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button m_seekForward;
		private System.Windows.Forms.Button m_seekBackward;
		private System.Windows.Forms.Label label3;

		private ITimer m_seekTimer;
		private Color m_initialSeekButtonsColor;
		private System.Windows.Forms.Button m_clearLog;
		private System.Windows.Forms.Button m_volumeUpButton;
		private System.Windows.Forms.Button m_volumeDownButton;
		private System.Windows.Forms.Button m_radio;
		private System.Windows.Forms.Button button1;
		private bool playingInLoop = false;

		private int playingInLoopCount = 0;
		private Calbelia.StreamPoint.Source.Music.Core.IMusicTrack track;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboAudioOutputs;
        private ISoundController m_soundController;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected MusicPlayersForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Initialize();
		}

		public MusicPlayersForm(Calbelia.StreamPoint.Core.IStreamPoint streamPoint, Calbelia.StreamPoint.Source.Music.Engine.Component m_musicComponent)
			: base(streamPoint, m_musicComponent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Initialize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaching from the players keeps their later events from calling into a disposed
			// form.
			if (disposing)
			{
				UnregisterPlayers();
				
				if( components != null )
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
            this.m_mainMenu1 = new System.Windows.Forms.MainMenu();
            this.m_cmbMusicPlayers = new System.Windows.Forms.ComboBox();
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_btnPause = new System.Windows.Forms.Button();
            this.m_btnStop = new System.Windows.Forms.Button();
            this.m_btnMute = new System.Windows.Forms.Button();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_eventsListView = new System.Windows.Forms.ListView();
            this.m_columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.m_playButton = new System.Windows.Forms.Button();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_seekForward = new System.Windows.Forms.Button();
            this.m_seekBackward = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.m_clearLog = new System.Windows.Forms.Button();
            this.m_volumeUpButton = new System.Windows.Forms.Button();
            this.m_volumeDownButton = new System.Windows.Forms.Button();
            this.m_radio = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cboAudioOutputs = new System.Windows.Forms.ComboBox();
            this.m_groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_cmbMusicPlayers
            // 
            this.m_cmbMusicPlayers.CausesValidation = false;
            this.m_cmbMusicPlayers.Location = new System.Drawing.Point(80, 14);
            this.m_cmbMusicPlayers.Name = "m_cmbMusicPlayers";
            this.m_cmbMusicPlayers.Size = new System.Drawing.Size(153, 21);
            this.m_cmbMusicPlayers.TabIndex = 0;
            this.m_cmbMusicPlayers.SelectedIndexChanged += new System.EventHandler(this.OnMusicPlayersSelectedIndexChanged);
            // 
            // m_label1
            // 
            this.m_label1.Location = new System.Drawing.Point(7, 14);
            this.m_label1.Name = "m_label1";
            this.m_label1.Size = new System.Drawing.Size(73, 20);
            this.m_label1.TabIndex = 1;
            this.m_label1.Text = "Music Player";
            this.m_label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnPause
            // 
            this.m_btnPause.Location = new System.Drawing.Point(8, 133);
            this.m_btnPause.Name = "m_btnPause";
            this.m_btnPause.Size = new System.Drawing.Size(68, 33);
            this.m_btnPause.TabIndex = 3;
            this.m_btnPause.Tag = "Pause";
            this.m_btnPause.Text = "&Pause";
            this.m_btnPause.Click += new System.EventHandler(this.OnPause);
            // 
            // m_btnStop
            // 
            this.m_btnStop.Location = new System.Drawing.Point(76, 100);
            this.m_btnStop.Name = "m_btnStop";
            this.m_btnStop.Size = new System.Drawing.Size(64, 33);
            this.m_btnStop.TabIndex = 4;
            this.m_btnStop.Tag = "Stop";
            this.m_btnStop.Text = "S&top";
            this.m_btnStop.Click += new System.EventHandler(this.OnStop);
            // 
            // m_btnMute
            // 
            this.m_btnMute.Location = new System.Drawing.Point(76, 133);
            this.m_btnMute.Name = "m_btnMute";
            this.m_btnMute.Size = new System.Drawing.Size(64, 33);
            this.m_btnMute.TabIndex = 5;
            this.m_btnMute.Tag = "Mute";
            this.m_btnMute.Text = "&Mute";
            this.m_btnMute.Click += new System.EventHandler(this.OnMute);
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_groupBox1.Controls.Add(this.m_eventsListView);
            this.m_groupBox1.Location = new System.Drawing.Point(147, 64);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new System.Drawing.Size(640, 391);
            this.m_groupBox1.TabIndex = 7;
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = "Events received";
            // 
            // m_eventsListView
            // 
            this.m_eventsListView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.m_eventsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_eventsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHeader1,
            this.m_columnHeader2,
            this.m_columnHeader3,
            this.m_columnHeader4});
            this.m_eventsListView.FullRowSelect = true;
            this.m_eventsListView.Location = new System.Drawing.Point(7, 21);
            this.m_eventsListView.Name = "m_eventsListView";
            this.m_eventsListView.Size = new System.Drawing.Size(627, 362);
            this.m_eventsListView.TabIndex = 0;
            this.m_eventsListView.View = System.Windows.Forms.View.Details;
            // 
            // m_columnHeader1
            // 
            this.m_columnHeader1.Text = "Time";
            // 
            // m_columnHeader2
            // 
            this.m_columnHeader2.Text = "Player";
            this.m_columnHeader2.Width = 100;
            // 
            // m_columnHeader3
            // 
            this.m_columnHeader3.Text = "Event";
            this.m_columnHeader3.Width = 88;
            // 
            // m_columnHeader4
            // 
            this.m_columnHeader4.Text = "Description";
            this.m_columnHeader4.Width = 629;
            // 
            // m_playButton
            // 
            this.m_playButton.Location = new System.Drawing.Point(8, 67);
            this.m_playButton.Name = "m_playButton";
            this.m_playButton.Size = new System.Drawing.Size(68, 33);
            this.m_playButton.TabIndex = 8;
            this.m_playButton.Text = "Pl&ay";
            this.m_playButton.Click += new System.EventHandler(this.OnPlay);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(80, 42);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(634, 20);
            this.txtFilePath.TabIndex = 28;
            this.txtFilePath.Text = "";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(725, 42);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(62, 23);
            this.btnBrowse.TabIndex = 29;
            this.btnBrowse.Text = "&Browse";
            this.btnBrowse.Click += new System.EventHandler(this.OnBrowse);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(58, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 16);
            this.label2.TabIndex = 30;
            this.label2.Text = "Url";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_seekForward
            // 
            this.m_seekForward.Location = new System.Drawing.Point(76, 166);
            this.m_seekForward.Name = "m_seekForward";
            this.m_seekForward.Size = new System.Drawing.Size(64, 33);
            this.m_seekForward.TabIndex = 33;
            this.m_seekForward.Text = "&Forward";
            this.m_seekForward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSeekForwardStop);
            this.m_seekForward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnSeekForwardStart);
            // 
            // m_seekBackward
            // 
            this.m_seekBackward.Location = new System.Drawing.Point(8, 166);
            this.m_seekBackward.Name = "m_seekBackward";
            this.m_seekBackward.Size = new System.Drawing.Size(68, 33);
            this.m_seekBackward.TabIndex = 34;
            this.m_seekBackward.Text = "&Backward";
            this.m_seekBackward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSeekBackwardStop);
            this.m_seekBackward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnSeekBackwardStart);
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(8, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 40);
            this.label3.TabIndex = 37;
            this.label3.Text = "Next/Prev track only applicable in PC Control Mode. Otherwise implemented by the " +
                "Sequencer";
            // 
            // m_clearLog
            // 
            this.m_clearLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_clearLog.Location = new System.Drawing.Point(80, 432);
            this.m_clearLog.Name = "m_clearLog";
            this.m_clearLog.Size = new System.Drawing.Size(64, 23);
            this.m_clearLog.TabIndex = 38;
            this.m_clearLog.Text = "&Clear";
            this.m_clearLog.Click += new System.EventHandler(this.OnClearLog);
            // 
            // m_volumeUpButton
            // 
            this.m_volumeUpButton.Location = new System.Drawing.Point(8, 272);
            this.m_volumeUpButton.Name = "m_volumeUpButton";
            this.m_volumeUpButton.Size = new System.Drawing.Size(68, 40);
            this.m_volumeUpButton.TabIndex = 40;
            this.m_volumeUpButton.Text = "Volume &Up";
            this.m_volumeUpButton.Click += new System.EventHandler(this.OnVolumeUp);
            // 
            // m_volumeDownButton
            // 
            this.m_volumeDownButton.Location = new System.Drawing.Point(76, 272);
            this.m_volumeDownButton.Name = "m_volumeDownButton";
            this.m_volumeDownButton.Size = new System.Drawing.Size(64, 40);
            this.m_volumeDownButton.TabIndex = 41;
            this.m_volumeDownButton.Text = "Volume &Down";
            this.m_volumeDownButton.Click += new System.EventHandler(this.OnVolumeDown);
            // 
            // m_radio
            // 
            this.m_radio.Location = new System.Drawing.Point(76, 67);
            this.m_radio.Name = "m_radio";
            this.m_radio.Size = new System.Drawing.Size(64, 33);
            this.m_radio.TabIndex = 42;
            this.m_radio.Text = "&Radio";
            this.m_radio.Click += new System.EventHandler(this.OnRadio);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 100);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(68, 33);
            this.button1.TabIndex = 43;
            this.button1.Text = "Play in Loop";
            this.button1.Click += new System.EventHandler(this.OnPlayInLoop);
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(242, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 23);
            this.label1.TabIndex = 44;
            this.label1.Text = "To";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboAudioOutputs
            // 
            this.cboAudioOutputs.CausesValidation = false;
            this.cboAudioOutputs.Location = new System.Drawing.Point(270, 14);
            this.cboAudioOutputs.Name = "cboAudioOutputs";
            this.cboAudioOutputs.Size = new System.Drawing.Size(153, 21);
            this.cboAudioOutputs.TabIndex = 45;
            // 
            // MusicPlayersForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(792, 466);
            this.Controls.Add(this.cboAudioOutputs);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.m_radio);
            this.Controls.Add(this.m_volumeDownButton);
            this.Controls.Add(this.m_volumeUpButton);
            this.Controls.Add(this.m_clearLog);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_seekBackward);
            this.Controls.Add(this.m_seekForward);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.m_playButton);
            this.Controls.Add(this.m_groupBox1);
            this.Controls.Add(this.m_btnMute);
            this.Controls.Add(this.m_btnStop);
            this.Controls.Add(this.m_btnPause);
            this.Controls.Add(this.m_label1);
            this.Controls.Add(this.m_cmbMusicPlayers);
            this.Menu = this.m_mainMenu1;
            this.Name = "MusicPlayersForm";
            this.Text = "Source.Music Players";
            this.Load += new System.EventHandler(this.OnLoad);
            this.m_groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Events
		private void OnLoad(object sender, System.EventArgs e)
		{
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		}

		private void OnBrowse(object sender, System.EventArgs e)
		{
			string musicPath = Calbelia.StreamPoint.IO.FileUtils.GetMusicFolderPath();

			OpenFileDialog openFileDialog = new OpenFileDialog();

			openFileDialog.InitialDirectory = musicPath;

			// A path already in the box overrides the music folder, so browsing starts beside the
			// current file.
			if (txtFilePath.Text.Length > 0)
			{
				openFileDialog.InitialDirectory = Path.GetDirectoryName(txtFilePath.Text);
			}

			openFileDialog.FileName = txtFilePath.Text;

			DialogResult result = openFileDialog.ShowDialog();
	
			if (result == DialogResult.Cancel)
			{
				return;
			}

			txtFilePath.Text = openFileDialog.FileName;
		}

		private void OnPlay(object sender, System.EventArgs e)
		{
			// A single play turns off looping, so OnFinished logs the end instead of replaying.
			playingInLoop = false;

			if (txtFilePath.Text.Length == 0)
			{
				Display.Error("You must first select a track to play");
				return;
			}

			try
			{
				PlayTrack();
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}
		private void OnPlayInLoop(object sender, System.EventArgs e)
		{
			playingInLoop = true;

			if (txtFilePath.Text.Length == 0)
			{
				Display.Error("You must first select a track to play");
				return;
			}

			try
			{
				PlayTrack();
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}

		private void OnRadio(object sender, System.EventArgs e)
		{
			try
			{
				// A player must be selected; the station address depends on which application it is.
				MusicApplicationIds selectedApplicationId = SelectedPlayer.Parent.Id;
				// Windows Media
				if (selectedApplicationId == MusicApplicationIds.WMP)
				{
					this.txtFilePath.Text = "http://www.kixxnet.com/KIXXNET32k.asx";
				}
				// Winamp
				if (selectedApplicationId == MusicApplicationIds.Winamp)
				{
					this.txtFilePath.Text = "http://pri.kts-af.net/redir/index.pls?esid=ESID_PLACEHOLDER&url_no=1&client_id=7&amp;uid=UID_PLACEHOLDER&clicksrc=xml";
				}

				string fileName = this.txtFilePath.Text;

				((IAudioSource)SelectedPlayer).StreamToDefault();

				IMusicRepository repository = this.GetMusicRepository();

				SelectedPlayer.Play(Radio.Create(-1, "radio", "genre", fileName, "source"));
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}
		#endregion

		#region Events
		private void OnPause(object sender, System.EventArgs e)
		{
			try
			{
				SelectedPlayer.Pause();
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}

		private void OnStop(object sender, System.EventArgs e)
		{
			try
			{
				// The flag is cleared before Stop, so a Finished event raised by stopping logs the
				// event instead of restarting the track.
				playingInLoop = false;
				SelectedPlayer.Stop();
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}

		private void OnMute(object sender, System.EventArgs e)
		{
			try
			{
				SelectedPlayer.Mute = !SelectedPlayer.Mute;
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}
		#endregion

		#region Events
		private void OnSeekForwardStart(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The handler is attached on each press and detached on release. This keeps exactly
			// one tick handler per held button, so seeks do not multiply across presses.
			m_seekTimer.Tick += new TimeEventHandler(OnSeekForwardTimerTick);
			m_seekTimer.Start(SeekRepetitionDelay);
			// Saved on every press so that release can restore the button's colour.
			m_initialSeekButtonsColor = m_seekForward.BackColor;
			m_seekForward.BackColor = Color.DarkGray;
		}

		private void OnSeekForwardStop(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_seekTimer.Stop();
			m_seekTimer.Tick -= new TimeEventHandler(OnSeekForwardTimerTick);
			m_seekForward.BackColor = m_initialSeekButtonsColor;
		}

		private void OnSeekBackwardStart(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_seekTimer.Tick += new TimeEventHandler(OnSeekBackwardTimerTick);
			m_seekTimer.Start(SeekRepetitionDelay);
			m_initialSeekButtonsColor = m_seekBackward.BackColor;
			m_seekBackward.BackColor = Color.DarkGray;
		}

		private void OnSeekBackwardStop(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_seekTimer.Stop();
			m_seekTimer.Tick -= new TimeEventHandler(OnSeekBackwardTimerTick);
			m_seekBackward.BackColor = m_initialSeekButtonsColor;
		}

		private void OnVolumeUp(object sender, System.EventArgs e)
		{
			try
			{
				// The volume goes up in steps of 10, capped at 100. For example, 95 becomes 100.
				SelectedPlayer.Level = Math.Min(100, SelectedPlayer.Level+10);
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}
		
		private void OnVolumeDown(object sender, System.EventArgs e)
		{
			try
			{
				// The volume goes down in steps of 10, floored at 0. For example, 5 becomes 0.
				SelectedPlayer.Level = Math.Max(0, SelectedPlayer.Level-10);
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}

		private void OnMusicPlayersSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reading the property is what subscribes the newly chosen player's events, so its
			// events are logged before any button is pressed.
			IMusicPlayer player = this.SelectedPlayer;
		}

		private void OnClearLog(object sender, System.EventArgs e)
		{
			m_eventsListView.Items.Clear();
		}
		#endregion

		#region Events
		private void OnStreaming(object sender, StreamingEventArgs e)
		{
			// While looping, streaming information is not logged, so the list is not flooded with
			// entries from repeated plays.
			if (!this.playingInLoop)
			{
				LogEvent(sender, "Streaming infos:", e.ToString() + " CurrentPosition:" + this.SelectedPlayer.CurrentPosition);
			}
		}

		private void OnFinished(object sender, System.EventArgs e)
		{		
			// In loop mode each finish replays the same track object, counting every pass.
			if (playingInLoop)
			{
				this.PlayCurrentTrack();
			} 
			else 
			{
				LogEvent(sender, "Finished", "");
			}		
		}
		#endregion
		#region Events
		private void OnSeekForwardTimerTick(object sender, TimeEventArgs args)
		{
			try
			{
				SelectedPlayer.SeekForward();
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}

		private void OnSeekBackwardTimerTick(object sender, TimeEventArgs args)
		{
			try
			{
				SelectedPlayer.SeekBackward();
			}
			catch (Exception ex)
			{
				Display.Exception(ex);
			}
		}
		#endregion
		private void Initialize()
		{
			// Add all the possible players
			foreach (IMusicApplication application in this.MusicComponent.AvailableApplications)
			{
				// Only applications that have a player are listed, so a listed Id normally
				// resolves to a non-null player in SelectedPlayer.
				if (application.Player != null)
				{
					m_cmbMusicPlayers.Items.Add(application.Id);	
				}
			}

            IEngine engine = (IEngine)m_streamPoint.Sources["Engine"];
            m_soundController = engine.SoundController;

            cboAudioOutputs.Items.Clear();
            // The index counts every output, starting at -1 so the first item gets 0. For example,
            // with outputs [local, gateway, gateway] the first gateway gives 1.
            int index = -1;
            int defaultOutputGatewayIndex = -1;
            foreach (IAudioOutput output in m_soundController.AudioOutputs)
            {
                cboAudioOutputs.Items.Add(new ItemEx(output.ToString(), output));
                index++;
                if (output.IsGateway && defaultOutputGatewayIndex == -1)
                {
                    defaultOutputGatewayIndex = index;
                }
            }

            // Stays -1 when no output is a gateway. That leaves the combo empty, and PlayTrack
            // then streams to the default output instead.
            cboAudioOutputs.SelectedIndex = defaultOutputGatewayIndex;

            //
			// Get default music file from the music folder
			//

			string path = FileUtils.GetMusicFolderPath();

			// .mp3 files are preferred over .wma, and the first name GetFiles returns is used.
			if (Directory.GetFiles(path, "*.mp3").Length > 0)
			{
				txtFilePath.Text = Directory.GetFiles(path, "*.mp3")[0];
			}
			else if (Directory.GetFiles(path, "*.wma").Length > 0)
			{
				txtFilePath.Text = Directory.GetFiles(path, "*.wma")[0];
			}

			// The seek handlers use this timer, so they need Initialize to have run.
			m_seekTimer = new Calbelia.Timers.Timer();
		}
		#region Properties

		private IMusic MusicComponent
		{
			get
			{
				return m_source as IMusic;
			}
		}

		private IMusicPlayer SelectedPlayer
		{
			get
			{

				// Requires a player to be selected, because SelectedItem is read unguarded. The
				// item is the application Id added in Initialize, so its ToString text parses back
				// to the same MusicApplicationIds value.
				MusicApplicationIds selectedApplication = (MusicApplicationIds)System.Enum.Parse(typeof(MusicApplicationIds), this.m_cmbMusicPlayers.SelectedItem.ToString());
				foreach (IMusicApplication application in MusicComponent.AvailableApplications)
				{
					
					if (application.Id == selectedApplication)
					{
						// Removing the handlers before adding them keeps exactly one Streaming and
						// one Finished subscription per player, however often this property is
						// read. Every button press reads it, so without the removal each press
						// would add another copy and events would be logged several times.
						UnregisterPlayer(application.Player);
						RegisterPlayer(application.Player);
						return application.Player;
					}
				}
				// Reached when no available application has the selected Id. Callers then fail on
				// their first member access, and the surrounding catch reports it.
				return null;
			}
		}

		#endregion

		#region Observer Pattern
		private void UnregisterPlayers()
		{
			foreach (IMusicApplication application in MusicComponent.AvailableApplications)
			{
				if (application.Player != null)
				{
					UnregisterPlayer(application.Player);
				}
			}
		}

		private void RegisterPlayer(IMusicPlayer player)
		{
			player.Streaming += new StreamingEventHandler(OnStreaming);
			player.Finished += new EventHandler(OnFinished);
		}
	
		private void UnregisterPlayer(IMusicPlayer player)
		{
			player.Streaming -= new StreamingEventHandler(OnStreaming);
			player.Finished -= new EventHandler(OnFinished);
		}
		#endregion

		private IMusicRepository GetMusicRepository()
		{
			return new MusicRepository(NullObject.ForType(typeof(IRepositorySerializer)) as IRepositorySerializer);
		}

		private void LogEvent(object sender, string eventName, string description)
		{
			LogEvent(sender, eventName, description, m_eventsListView);
		}

		private void PlayTrack()
		{
			// The pass counter restarts for each new track, so the first logged pass is {0}.
			playingInLoopCount = 0;

			string fileName = this.txtFilePath.Text;

            if (this.cboAudioOutputs.SelectedIndex >= 0)
            {
                IAudioOutput output = (IAudioOutput)((ItemEx)cboAudioOutputs.SelectedItem).Tag;

                // The chosen output is set on the controller before the player is attached as its
                // source.
                m_soundController.SetOutput(output, true);
                m_soundController.SetSource((IAudioSource)this.SelectedPlayer);
            }
            else
            {
                ((IAudioSource)SelectedPlayer).StreamToDefault();
            }

			IMusicRepository repository = this.GetMusicRepository();

			this.track = MusicTrack.Create(new FileInfo(fileName), "Monitor");

			//filling tracks from tags
			new MusicTagHelper().Fill(this.track);

			this.PlayCurrentTrack();
		}

		private void PlayCurrentTrack()
		{
			// The log line shows the pass number in braces before the URL. For example, the third
			// pass logs "{2}" followed by the URL.
			this.LogEvent("Play", "Playing Track", "{"+this.playingInLoopCount+"}" + this.track.NormalizedUrl);
			playingInLoopCount++;
			this.SelectedPlayer.Play(this.track);
		}
    }
}

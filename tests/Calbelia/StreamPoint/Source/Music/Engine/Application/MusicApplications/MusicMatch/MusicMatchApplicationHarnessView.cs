/*
 * Windows Forms harness for driving MusicMatchApplication by hand. Reset builds the application
 * with null-object configuration and music, then takes its player and library and sets up a mock
 * audio sink. PlayUrl makes a track from the file path in the text box, fills its tags and plays
 * it. Stop halts playback, GetRadios appends the library's radio list to the result box, and Clear
 * empties that box. The player and library fields are set only in Initialize, so Reset must be
 * clicked before PlayUrl, Stop or GetRadios.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;
using Calbelia.MixerAPI;
using Calbelia.Runtime;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.MusicMatch
{
	/// <summary>
	/// Summary description for MusicMatchApplicationHarnessView.
	/// </summary>
	public class MusicMatchApplicationHarnessView : System.Windows.Forms.Form
	{
        /// <summary>
        /// A single static log is shared by all instances of the form.
        /// </summary>
        [NonSerialized]
        private static Log Log = new Log();
        private TextBox m_url;
        private Button m_stop;
        private Button m_playUrl;
        private TextBox m_result;
        private Button m_clear;
        private Button m_reset;
        private Button m_getRadios;

        private MusicMatchApplication m_application;
        private MusicMatchPlayer m_player;
        private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicLibrary m_library;
        private IAudioSink m_audioSink;
        private MockAudioSink m_mockAudioSink;
        
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor only builds the controls; nothing is playable until Reset runs
		/// Initialize.
		/// </summary>
		public MusicMatchApplicationHarnessView()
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
			// Designer components are released only on explicit disposal, not when the finalizer
			// runs.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_playUrl = new System.Windows.Forms.Button();
            this.m_url = new System.Windows.Forms.TextBox();
            this.m_stop = new System.Windows.Forms.Button();
            this.m_result = new System.Windows.Forms.TextBox();
            this.m_clear = new System.Windows.Forms.Button();
            this.m_reset = new System.Windows.Forms.Button();
            this.m_getRadios = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_playUrl
            // 
            this.m_playUrl.Location = new System.Drawing.Point(16, 8);
            this.m_playUrl.Name = "m_playUrl";
            this.m_playUrl.TabIndex = 0;
            this.m_playUrl.Text = "PlayUrl";
            this.m_playUrl.Click += new System.EventHandler(this.OnPlayUrl);
            // 
            // m_url
            // 
            this.m_url.Location = new System.Drawing.Point(106, 10);
            this.m_url.Name = "m_url";
            this.m_url.Size = new System.Drawing.Size(502, 20);
            this.m_url.TabIndex = 1;
            this.m_url.Text = "D:\\My Music\\Apocalyptica\\Metallica by four cellos\\02 Track 02.mp3";
            // 
            // m_stop
            // 
            this.m_stop.Location = new System.Drawing.Point(128, 48);
            this.m_stop.Name = "m_stop";
            this.m_stop.TabIndex = 0;
            this.m_stop.Text = "Stop";
            this.m_stop.Click += new System.EventHandler(this.OnStop);
            // 
            // m_result
            // 
            this.m_result.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_result.Location = new System.Drawing.Point(14, 130);
            this.m_result.Multiline = true;
            this.m_result.Name = "m_result";
            this.m_result.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_result.Size = new System.Drawing.Size(688, 296);
            this.m_result.TabIndex = 7;
            this.m_result.Text = "";
            // 
            // m_clear
            // 
            this.m_clear.Location = new System.Drawing.Point(14, 98);
            this.m_clear.Name = "m_clear";
            this.m_clear.Size = new System.Drawing.Size(102, 23);
            this.m_clear.TabIndex = 13;
            this.m_clear.Text = "Clear";
            this.m_clear.Click += new System.EventHandler(this.OnClear);
            // 
            // m_reset
            // 
            this.m_reset.Location = new System.Drawing.Point(620, 10);
            this.m_reset.Name = "m_reset";
            this.m_reset.Size = new System.Drawing.Size(86, 23);
            this.m_reset.TabIndex = 14;
            this.m_reset.Text = "Reset";
            this.m_reset.Click += new System.EventHandler(this.OnReset);
            // 
            // m_getRadios
            // 
            this.m_getRadios.Location = new System.Drawing.Point(630, 70);
            this.m_getRadios.Name = "m_getRadios";
            this.m_getRadios.TabIndex = 15;
            this.m_getRadios.Text = "GetRadios";
            this.m_getRadios.Click += new System.EventHandler(this.OnGetRadios);
            // 
            // MusicMatchApplicationHarnessView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(716, 437);
            this.Controls.Add(this.m_getRadios);
            this.Controls.Add(this.m_reset);
            this.Controls.Add(this.m_clear);
            this.Controls.Add(this.m_result);
            this.Controls.Add(this.m_url);
            this.Controls.Add(this.m_playUrl);
            this.Controls.Add(this.m_stop);
            this.Name = "MusicMatchApplicationHarnessView";
            this.Text = "MusicMatchApplicationHarnessView";
            this.ResumeLayout(false);
        }
		#endregion

        private void OnReset(object sender, System.EventArgs e)
        {
            Initialize();
        }
        
        private void OnPlayUrl(object sender, System.EventArgs e)
        {
            // The path is taken exactly as typed, and the track is tagged with the source "Tests".
            IMusicTrack track = MusicTrack.Create(new FileInfo(m_url.Text), "Tests");
            // Tags are filled in before Play, so the player gets a populated track.
            new MusicTagHelper().Fill(track);
            m_player.Play(track);
        }

        private void OnStop(object sender, System.EventArgs e)
        {
            m_player.Stop();
        }

        private void OnGetRadios(object sender, System.EventArgs e)
        {
            m_result.Text += "Radios" + Environment.NewLine;
            // Each radio becomes one indented "Name, Url" line between the header and footer
            // lines.
            foreach (Core.IRadio radio in m_library.Radios)
                m_result.Text += String.Format("  {0}, {1} {2}", radio.Name, radio.Url, Environment.NewLine);
            m_result.Text += "End Radios" + Environment.NewLine;
        }

        private void OnClear(object sender, System.EventArgs e)
        {
            // ResetText clears the whole result box.
            m_result.ResetText();
        }

        private void Initialize()
        {
            // The configuration and music dependencies are null objects, so the application runs
            // without a real environment.
            m_application = new MusicMatchApplication(NullObject.ForType(typeof(IApplicationConfiguration)) as IApplicationConfiguration,
                NullObject.ForType(typeof(IMusic)) as IMusic);

            // The "as" cast gives null if Player is not a MusicMatchPlayer. PlayUrl and Stop would
            // then fail.
            m_player = m_application.Player as MusicMatchPlayer;
            m_library = m_application.Library;
            m_audioSink = new MockAudioSink();
            m_mockAudioSink = m_audioSink as MockAudioSink;
            // The mock sink's name is set to the system's default wave-out device, as reported by
            // MixerWrapper.
            m_mockAudioSink.FriendlyName = MixerWrapper.GetDefaultUserWaveOut();
        }
    }
}

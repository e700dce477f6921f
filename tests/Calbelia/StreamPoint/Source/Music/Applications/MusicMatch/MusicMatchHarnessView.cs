/*
 * A Windows Forms harness for driving the music player by hand through one of two interfaces.
 * Those are the adapted IMusicMatch, built as a MusicMatch object, and the raw ISupportRemote
 * wrapper. The Adapted/Raw radio buttons decide which one Reset builds and which one Dispose and
 * Kill act on. Post, Send, Tracks and Radios use the adapted object, while AsynchCommand and
 * RetreiveData use the raw wrapper. Reset must be pressed first, because both interface fields
 * stay null until Initialize assigns them, and every reply is written to the multiline result box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DirectorLib;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// Summary description for MusicMatchHarnessView.
	/// </summary>
	public class MusicMatchHarnessView : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button m_post;
        private System.Windows.Forms.Button m_send;
        private System.Windows.Forms.TextBox m_cmd;
        private System.Windows.Forms.TextBox m_data;
        private System.Windows.Forms.TextBox m_result;
        private System.Windows.Forms.GroupBox m_groupBox1;
        private System.Windows.Forms.RadioButton m_adaptedApi;
        private System.Windows.Forms.RadioButton m_rawApi;
        private System.Windows.Forms.Button m_asynchCommand;
        private System.Windows.Forms.Button m_retreiveData;
        private System.Windows.Forms.TextBox m_commandDataLink;
        private System.Windows.Forms.Button m_clear;
        private System.Windows.Forms.Button m_reset;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button m_tracks;
        private System.Windows.Forms.Button m_radios;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The static logger is shared by every instance of the form and is used only to log
		/// incoming window messages.
		/// </summary>
		[NonSerialized]
		static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// This is assigned only by Initialize when Adapted is checked, and stays null otherwise.
        /// </summary>
        private IMusicMatch m_musicMatch;
        /// <summary>
        /// This is assigned only by Initialize when Raw is checked, together with m_handle.
        /// </summary>
        private ISupportRemote m_supportRemote;
        private IWin32Window m_handle;


		public MusicMatchHarnessView()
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
            this.m_post = new System.Windows.Forms.Button();
            this.m_send = new System.Windows.Forms.Button();
            this.m_cmd = new System.Windows.Forms.TextBox();
            this.m_data = new System.Windows.Forms.TextBox();
            this.m_result = new System.Windows.Forms.TextBox();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_adaptedApi = new System.Windows.Forms.RadioButton();
            this.m_rawApi = new System.Windows.Forms.RadioButton();
            this.m_asynchCommand = new System.Windows.Forms.Button();
            this.m_retreiveData = new System.Windows.Forms.Button();
            this.m_commandDataLink = new System.Windows.Forms.TextBox();
            this.m_clear = new System.Windows.Forms.Button();
            this.m_reset = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.m_tracks = new System.Windows.Forms.Button();
            this.m_radios = new System.Windows.Forms.Button();
            this.m_groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_post
            // 
            this.m_post.BackColor = System.Drawing.SystemColors.Desktop;
            this.m_post.Location = new System.Drawing.Point(16, 28);
            this.m_post.Name = "m_post";
            this.m_post.TabIndex = 3;
            this.m_post.Text = "Post";
            this.m_post.Click += new System.EventHandler(this.OnPost);
            // 
            // m_send
            // 
            this.m_send.BackColor = System.Drawing.SystemColors.Desktop;
            this.m_send.Location = new System.Drawing.Point(16, 56);
            this.m_send.Name = "m_send";
            this.m_send.TabIndex = 4;
            this.m_send.Text = "Send";
            this.m_send.Click += new System.EventHandler(this.OnSend);
            // 
            // m_cmd
            // 
            this.m_cmd.Location = new System.Drawing.Point(134, 40);
            this.m_cmd.Name = "m_cmd";
            this.m_cmd.Size = new System.Drawing.Size(120, 20);
            this.m_cmd.TabIndex = 5;
            this.m_cmd.Text = "";
            // 
            // m_data
            // 
            this.m_data.Location = new System.Drawing.Point(262, 40);
            this.m_data.Name = "m_data";
            this.m_data.Size = new System.Drawing.Size(120, 20);
            this.m_data.TabIndex = 6;
            this.m_data.Text = "";
            // 
            // m_result
            // 
            this.m_result.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.m_result.Location = new System.Drawing.Point(16, 340);
            this.m_result.Multiline = true;
            this.m_result.Name = "m_result";
            this.m_result.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_result.Size = new System.Drawing.Size(854, 168);
            this.m_result.TabIndex = 7;
            this.m_result.Text = "";
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Controls.Add(this.m_adaptedApi);
            this.m_groupBox1.Controls.Add(this.m_rawApi);
            this.m_groupBox1.Location = new System.Drawing.Point(410, 6);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new System.Drawing.Size(116, 86);
            this.m_groupBox1.TabIndex = 9;
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = "API";
            // 
            // m_adaptedApi
            // 
            this.m_adaptedApi.BackColor = System.Drawing.SystemColors.Desktop;
            this.m_adaptedApi.Location = new System.Drawing.Point(12, 22);
            this.m_adaptedApi.Name = "m_adaptedApi";
            this.m_adaptedApi.Size = new System.Drawing.Size(96, 24);
            this.m_adaptedApi.TabIndex = 1;
            this.m_adaptedApi.Text = "Adapted";
            // 
            // m_rawApi
            // 
            this.m_rawApi.Checked = true;
            this.m_rawApi.Location = new System.Drawing.Point(14, 58);
            this.m_rawApi.Name = "m_rawApi";
            this.m_rawApi.Size = new System.Drawing.Size(58, 24);
            this.m_rawApi.TabIndex = 0;
            this.m_rawApi.TabStop = true;
            this.m_rawApi.Text = "Raw";
            // 
            // m_asynchCommand
            // 
            this.m_asynchCommand.Location = new System.Drawing.Point(16, 82);
            this.m_asynchCommand.Name = "m_asynchCommand";
            this.m_asynchCommand.Size = new System.Drawing.Size(102, 23);
            this.m_asynchCommand.TabIndex = 10;
            this.m_asynchCommand.Text = "AsynchCommand";
            this.m_asynchCommand.Click += new System.EventHandler(this.OnAsynchCommand);
            // 
            // m_retreiveData
            // 
            this.m_retreiveData.Location = new System.Drawing.Point(16, 128);
            this.m_retreiveData.Name = "m_retreiveData";
            this.m_retreiveData.Size = new System.Drawing.Size(102, 23);
            this.m_retreiveData.TabIndex = 10;
            this.m_retreiveData.Text = "RetreiveData";
            this.m_retreiveData.Click += new System.EventHandler(this.OnRetreiveData);
            // 
            // m_commandDataLink
            // 
            this.m_commandDataLink.Location = new System.Drawing.Point(130, 130);
            this.m_commandDataLink.Name = "m_commandDataLink";
            this.m_commandDataLink.Size = new System.Drawing.Size(120, 20);
            this.m_commandDataLink.TabIndex = 12;
            this.m_commandDataLink.Text = "";
            // 
            // m_clear
            // 
            this.m_clear.Location = new System.Drawing.Point(16, 308);
            this.m_clear.Name = "m_clear";
            this.m_clear.Size = new System.Drawing.Size(102, 23);
            this.m_clear.TabIndex = 13;
            this.m_clear.Text = "Clear";
            this.m_clear.Click += new System.EventHandler(this.OnClear);
            // 
            // m_reset
            // 
            this.m_reset.Location = new System.Drawing.Point(550, 10);
            this.m_reset.Name = "m_reset";
            this.m_reset.Size = new System.Drawing.Size(102, 23);
            this.m_reset.TabIndex = 14;
            this.m_reset.Text = "Reset";
            this.m_reset.Click += new System.EventHandler(this.OnReset);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(550, 40);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(102, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "Dispose";
            this.button1.Click += new System.EventHandler(this.OnDispose);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(550, 70);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(102, 23);
            this.button2.TabIndex = 16;
            this.button2.Text = "Kill";
            this.button2.Click += new System.EventHandler(this.OnKill);
            // 
            // m_tracks
            // 
            this.m_tracks.Location = new System.Drawing.Point(16, 212);
            this.m_tracks.Name = "m_tracks";
            this.m_tracks.Size = new System.Drawing.Size(102, 23);
            this.m_tracks.TabIndex = 17;
            this.m_tracks.Text = "Tracks";
            this.m_tracks.Click += new System.EventHandler(this.OnTracks);
            // 
            // m_radios
            // 
            this.m_radios.Location = new System.Drawing.Point(14, 248);
            this.m_radios.Name = "m_radios";
            this.m_radios.Size = new System.Drawing.Size(102, 23);
            this.m_radios.TabIndex = 18;
            this.m_radios.Text = "Radios";
            this.m_radios.Click += new System.EventHandler(this.OnRadios);
            // 
            // MusicMatchHarnessView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(882, 521);
            this.Controls.Add(this.m_radios);
            this.Controls.Add(this.m_tracks);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.m_reset);
            this.Controls.Add(this.m_clear);
            this.Controls.Add(this.m_commandDataLink);
            this.Controls.Add(this.m_result);
            this.Controls.Add(this.m_data);
            this.Controls.Add(this.m_cmd);
            this.Controls.Add(this.m_asynchCommand);
            this.Controls.Add(this.m_groupBox1);
            this.Controls.Add(this.m_send);
            this.Controls.Add(this.m_post);
            this.Controls.Add(this.m_retreiveData);
            this.Name = "MusicMatchHarnessView";
            this.Text = "MusicMatchHarnessView";
            this.m_groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Each press builds a new object for whichever API is currently selected and overwrites
        /// the matching field.
        /// </summary>
        private void OnReset(object sender, System.EventArgs e)
        {
                    Initialize();
        }
    
        private void OnKill(object sender, System.EventArgs e)
        {
            // The choice follows the radio state at click time, not which object was built, so
            // switching the radio after Reset can target a field that is still null.
            if (m_adaptedApi.Checked)
            {
                m_musicMatch.Exit();
            }
            else if (m_rawApi.Checked)
            {
            }
        }

        /// <summary>
        /// Both interfaces are cast to IDisposable, so whatever object Initialize created must
        /// implement it.
        /// </summary>
        private void OnDispose(object sender, System.EventArgs e)
        {
            if (m_adaptedApi.Checked)
            {
                ((IDisposable)m_musicMatch).Dispose();
            }
            else if (m_rawApi.Checked)
            {
                ((IDisposable)m_supportRemote).Dispose();
            }
        }

        private void OnPost(object sender, System.EventArgs e)
        {
            // Convert.ToInt32 throws FormatException when the command box is empty or not numeric.
            int command                     = Convert.ToInt32(m_cmd.Text);
            string data                     = m_data.Text;

            // An empty data box selects the overload that sends the command alone.
            if (data.Length == 0)
            {
                m_musicMatch.Post(command);
            }
            else
            {
                m_musicMatch.Post(command, data);
            }
        }
            
        private void OnSend(object sender, System.EventArgs e)
        {
            int command                     = Convert.ToInt32(m_cmd.Text);
            string data                     = m_data.Text;
            // With data present, Send's outcome is not captured, so the box shows "None". For
            // example, command 5 with data "x" displays "None".
            string result                   = "None";

            if (data.Length == 0)
            {
                // The same 20000 value is passed as the wait argument to Get here and to Send
                // below.
                result                      = m_musicMatch.Get(command,20000);
            }
            else
            {
                m_musicMatch.Send(command, data, 20000);
            }
            m_result.Text                   = result;
        }
        
        private void OnAsynchCommand(object sender, System.EventArgs e)
        {
            int    command                  = Convert.ToInt32(m_cmd.Text);
            string data                     = m_data.Text;

            if(data.Length == 0)
            {
                // m_handle is the dispatcher window registered in Initialize, so it is null unless
                // the Raw path has been reset.
                m_supportRemote.AsyncCommand(m_handle, command);
            }
            else
            {
                m_supportRemote.AsyncCommandWithData(m_handle, command, data);
            } 
        }

        private void OnRetreiveData(object sender, System.EventArgs e)
        {
            // The id typed into the link box is passed straight to RetrieveData, and the returned
            // string replaces the result text.
            int    commandId                = Convert.ToInt32(m_commandDataLink.Text);
            string result                   = m_supportRemote.RetrieveData(commandId);
            m_result.Text                   = result;
        }

        private void OnTracks(object sender, System.EventArgs e)
        {
            string result                   = string.Empty;

            // Tracks is read again on each pass, and each name is appended followed by a newline.
            for(int i=0;i < m_musicMatch.Tracks.Count;i++)
            {
                ITrack track                = m_musicMatch.Tracks[i];
                result                     += string.Format("{0}{1}", track.Name, Environment.NewLine);
            }
            m_result.Text                   = result;
        }
        
        private void OnRadios(object sender, System.EventArgs e)
        {
            // The fixed command 206 is sent with the data "saved" through the adapted Get, and the
            // reply is shown.
            string result                   = m_musicMatch.Get(206, "saved",20000);
            m_result.Text                   = result;
        }
        
        private void OnClear(object sender, System.EventArgs e)
        {
            m_result.ResetText();
        }


        private void Initialize()
        {
            if (m_adaptedApi.Checked)
            {
                // The three arguments are the waiting delay, the exit delay and the operation
                // timeout, in the constructor's parameter order.
                m_musicMatch    = new MusicMatch(5000,5000,5000);
            }
            else if (m_rawApi.Checked)
            {
                m_supportRemote = new SupportRemoteClassWrapper();
                // The wrapper is tied to the shared dispatcher window. The next line routes the
                // wrapper's InteropWindowMessage to OnWindowMessage, so replies to async commands
                // reach this form.
                m_supportRemote.RegisterInteropWindow(WindowMessageDispatcher.Window);
                WindowMessageDispatcher.AddEvent(m_supportRemote.InteropWindowMessage, new WindowMessageHandler(OnWindowMessage));

                m_handle = WindowMessageDispatcher.Window;
            }
        }

        /// <summary>
        /// The handler only logs WParam and LParam as integers and leaves callDefWndProc unchanged.
        /// </summary>
        private void OnWindowMessage(ref Message m, ref bool callDefWndProc)
        {
            Log.Info("OnWindowMessage {0}, {1}", m.WParam.ToInt32(), m.LParam.ToInt32());
        }
    }

}

/* MocksView.cs
 * General purpose GUI to call commands with mocks
 * MVP sample pattern
*/
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Engine.Commands;
using Calbelia.StreamPoint.Source.Music.Engine.Application.Commands;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Mocks
{
	/// <summary>
	/// Test form for running commands by hand against mocks: pick a command from the music's
	/// command manager and run it, fire player events, set the answers a CommandsTest returns for
	/// prompts and file checks, and read back what the mock player and mock stream point recorded.
	/// </summary>
	public class MocksView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_durationChanged;
		private System.Windows.Forms.TextBox m_duration;
		private System.Windows.Forms.Button m_finished;
		private System.Windows.Forms.TextBox m_errorDetail;
		private System.Windows.Forms.Button m_error;
		private System.Windows.Forms.GroupBox m_groupBox1;
        private System.Windows.Forms.GroupBox m_groupBox2;
        private System.Windows.Forms.GroupBox m_groupBox3;
        private System.Windows.Forms.ComboBox m_commands;
        private System.Windows.Forms.Button m_run;
        private System.Windows.Forms.Button m_answer;
        private GroupBox m_groupBox4;
        private Button button1;
        private ComboBox m_promptAnswer;
        private TextBox m_log;
        private TextBox m_fileExists;
        private Button m_clearLog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		[NonSerialized] static Log Log = new Log();

		/// <summary>
		/// InitializeComponent has to run first, because Initialize fills the command and prompt
		/// combo boxes that it creates.
		/// </summary>
		public MocksView( IMusic music, IFilePersistence filePersistence, MockStreamPoint streamPoint, MockMusicPlayer player, CommandsTest commandsTest )
		{ 
			InitializeComponent();
			Initialize( music, filePersistence, streamPoint, player, commandsTest );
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_durationChanged = new System.Windows.Forms.Button();
			this.m_duration = new System.Windows.Forms.TextBox();
			this.m_finished = new System.Windows.Forms.Button();
			this.m_errorDetail = new System.Windows.Forms.TextBox();
			this.m_error = new System.Windows.Forms.Button();
			this.m_groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_run = new System.Windows.Forms.Button();
			this.m_commands = new System.Windows.Forms.ComboBox();
			this.m_groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_groupBox3 = new System.Windows.Forms.GroupBox();
			this.m_answer = new System.Windows.Forms.Button();
			this.m_promptAnswer = new System.Windows.Forms.ComboBox();
			this.m_log = new System.Windows.Forms.TextBox();
			this.m_clearLog = new System.Windows.Forms.Button();
			this.m_groupBox4 = new System.Windows.Forms.GroupBox();
			this.m_fileExists = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.m_groupBox1.SuspendLayout();
			this.m_groupBox2.SuspendLayout();
			this.m_groupBox3.SuspendLayout();
			this.m_groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_durationChanged
			// 
			this.m_durationChanged.Location = new System.Drawing.Point(20, 102);
			this.m_durationChanged.Name = "m_durationChanged";
			this.m_durationChanged.Size = new System.Drawing.Size(106, 23);
			this.m_durationChanged.TabIndex = 2;
			this.m_durationChanged.Text = "DurationChanged";
			this.m_durationChanged.Click += new System.EventHandler(this.OnDurationChanged);
			// 
			// m_duration
			// 
			this.m_duration.Location = new System.Drawing.Point(130, 106);
			this.m_duration.Name = "m_duration";
			this.m_duration.TabIndex = 3;
			this.m_duration.Text = "10";
			// 
			// m_finished
			// 
			this.m_finished.Location = new System.Drawing.Point(20, 174);
			this.m_finished.Name = "m_finished";
			this.m_finished.TabIndex = 5;
			this.m_finished.Text = "Finished";
			this.m_finished.Click += new System.EventHandler(this.OnFinished);
			// 
			// m_errorDetail
			// 
			this.m_errorDetail.Location = new System.Drawing.Point(130, 216);
			this.m_errorDetail.Name = "m_errorDetail";
			this.m_errorDetail.TabIndex = 7;
			this.m_errorDetail.Text = "connection broken";
			// 
			// m_error
			// 
			this.m_error.Location = new System.Drawing.Point(20, 212);
			this.m_error.Name = "m_error";
			this.m_error.Size = new System.Drawing.Size(106, 23);
			this.m_error.TabIndex = 6;
			this.m_error.Text = "Error";
			this.m_error.Click += new System.EventHandler(this.OnError);
			// 
			// m_groupBox1
			// 
			this.m_groupBox1.Controls.Add(this.m_run);
			this.m_groupBox1.Controls.Add(this.m_commands);
			this.m_groupBox1.Location = new System.Drawing.Point(16, 12);
			this.m_groupBox1.Name = "m_groupBox1";
			this.m_groupBox1.Size = new System.Drawing.Size(452, 70);
			this.m_groupBox1.TabIndex = 8;
			this.m_groupBox1.TabStop = false;
			this.m_groupBox1.Text = "Commands";
			// 
			// m_run
			// 
			this.m_run.Location = new System.Drawing.Point(18, 30);
			this.m_run.Name = "m_run";
			this.m_run.TabIndex = 1;
			this.m_run.Text = "&Run";
			this.m_run.Click += new System.EventHandler(this.OnRun);
			// 
			// m_commands
			// 
			this.m_commands.Location = new System.Drawing.Point(104, 30);
			this.m_commands.Name = "m_commands";
			this.m_commands.Size = new System.Drawing.Size(336, 21);
			this.m_commands.TabIndex = 0;
			// 
			// m_groupBox2
			// 
			this.m_groupBox2.Controls.Add(this.m_durationChanged);
			this.m_groupBox2.Controls.Add(this.m_duration);
			this.m_groupBox2.Controls.Add(this.m_finished);
			this.m_groupBox2.Controls.Add(this.m_errorDetail);
			this.m_groupBox2.Controls.Add(this.m_error);
			this.m_groupBox2.Location = new System.Drawing.Point(480, 12);
			this.m_groupBox2.Name = "m_groupBox2";
			this.m_groupBox2.Size = new System.Drawing.Size(246, 262);
			this.m_groupBox2.TabIndex = 9;
			this.m_groupBox2.TabStop = false;
			this.m_groupBox2.Text = "Player";
			// 
			// m_groupBox3
			// 
			this.m_groupBox3.Controls.Add(this.m_answer);
			this.m_groupBox3.Controls.Add(this.m_promptAnswer);
			this.m_groupBox3.Location = new System.Drawing.Point(16, 172);
			this.m_groupBox3.Name = "m_groupBox3";
			this.m_groupBox3.Size = new System.Drawing.Size(452, 68);
			this.m_groupBox3.TabIndex = 10;
			this.m_groupBox3.TabStop = false;
			this.m_groupBox3.Text = "Prompts";
			// 
			// m_answer
			// 
			this.m_answer.Location = new System.Drawing.Point(20, 30);
			this.m_answer.Name = "m_answer";
			this.m_answer.TabIndex = 2;
			this.m_answer.Text = "&Answer";
			this.m_answer.Click += new System.EventHandler(this.OnAnswer);
			// 
			// m_promptAnswer
			// 
			this.m_promptAnswer.ItemHeight = 13;
			this.m_promptAnswer.Location = new System.Drawing.Point(108, 30);
			this.m_promptAnswer.Name = "m_promptAnswer";
			this.m_promptAnswer.Size = new System.Drawing.Size(148, 21);
			this.m_promptAnswer.TabIndex = 1;
			// 
			// m_log
			// 
			this.m_log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_log.Location = new System.Drawing.Point(18, 288);
			this.m_log.Multiline = true;
			this.m_log.Name = "m_log";
			this.m_log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.m_log.Size = new System.Drawing.Size(708, 220);
			this.m_log.TabIndex = 11;
			this.m_log.Text = "";
			// 
			// m_clearLog
			// 
			this.m_clearLog.Location = new System.Drawing.Point(20, 254);
			this.m_clearLog.Name = "m_clearLog";
			this.m_clearLog.TabIndex = 12;
			this.m_clearLog.Text = "&Clear Log";
			this.m_clearLog.Click += new System.EventHandler(this.OnClearLog);
			// 
			// m_groupBox4
			// 
			this.m_groupBox4.Controls.Add(this.m_fileExists);
			this.m_groupBox4.Controls.Add(this.button1);
			this.m_groupBox4.Location = new System.Drawing.Point(16, 92);
			this.m_groupBox4.Name = "m_groupBox4";
			this.m_groupBox4.Size = new System.Drawing.Size(452, 68);
			this.m_groupBox4.TabIndex = 13;
			this.m_groupBox4.TabStop = false;
			this.m_groupBox4.Text = "File";
			// 
			// m_fileExists
			// 
			this.m_fileExists.Location = new System.Drawing.Point(108, 32);
			this.m_fileExists.Name = "m_fileExists";
			this.m_fileExists.TabIndex = 8;
			this.m_fileExists.Text = "true";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(20, 30);
			this.button1.Name = "button1";
			this.button1.TabIndex = 2;
			this.button1.Text = "&Exists";
			this.button1.Click += new System.EventHandler(this.OnExists);
			// 
			// MocksView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(742, 519);
			this.Controls.Add(this.m_groupBox4);
			this.Controls.Add(this.m_clearLog);
			this.Controls.Add(this.m_log);
			this.Controls.Add(this.m_groupBox3);
			this.Controls.Add(this.m_groupBox1);
			this.Controls.Add(this.m_groupBox2);
			this.MinimumSize = new System.Drawing.Size(750, 546);
			this.Name = "MocksView";
			this.Text = "MocksView";
			this.m_groupBox1.ResumeLayout(false);
			this.m_groupBox2.ResumeLayout(false);
			this.m_groupBox3.ResumeLayout(false);
			this.m_groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private IMusic m_music;
		private MockStreamPoint m_streamPoint;
		private MockMusicPlayer m_player;
		private CommandsTest m_commandsTest;
		private ICommand m_command;
		/// <summary>
		/// GetItem resolves a direct command whose id is in this list to a radio; any other direct
		/// command gets a music track.
		/// </summary>
		static readonly ArrayList UsingRadioCommandIds = new ArrayList( new string[]{ PlayRadio.CommandId } );

		#region Event Handlers
		/// <summary>
		/// Each action clears both mocks' traces first and logs them afterwards, so the log shows
		/// only the calls from this one action. A command that is both routed and direct runs
		/// through both branches, one after the other.
		/// </summary>
		private void OnRun(object sender, System.EventArgs e)
		{
			if( m_commands.SelectedItem == null ) return;
			m_command = m_commands.SelectedItem as ICommand;

			ResetAllLogs();
			if( m_command is IRoutedCommand )
			{
				Query query = GetQuery(m_command as IRoutedCommand);
				// A routed command gets 0 as its first argument and an array of the query and the
				// mock stream point.
				m_command.Execute( 0, new object[]{query, m_streamPoint} );
			}
			if( m_command is IDirectCommand )
			{
				IItem item = GetItem(m_command as IDirectCommand);
				// A direct command is not executed itself: the selected item's handle processes
				// its id through the music's command manager.
				item.Handle.Process( m_command.Id, m_music.CommandManager );
			}
			LogAll();
		}
		/// <summary>
		/// The command is not used; every routed command gets the same query, for the item whose
		/// key is 0.
		/// </summary>
		private Query GetQuery(IRoutedCommand command)
		{
			return new Query( String.Format( "Key ='{0}'", 0 ), "" );
		}
		/// <summary>
		/// Expects the repository to hold a radio or track whose key is 0, because only the first
		/// result is used.
		/// </summary>
		private IItem GetItem(IDirectCommand command)
		{
			if( UsingRadioCommandIds.Contains( command.Id ) ) 
			{
				IRadioCollection backupCollection = m_music.Repository.SelectRadios( 
					String.Format( "Key ='{0}'", 0 ), "" );
				return backupCollection[0];
			}
			else return m_music.Repository.SelectMusicTracks( String.Format( "Key ='{0}'", 0 ), "" )[0];
		}

		private void OnDurationChanged(object sender, System.EventArgs e)
		{
			ResetAllLogs();
			// The text must parse as an integer, or Convert.ToInt32 throws; the default "10" gives
			// a duration of 10.
			int duration = Convert.ToInt32( m_duration.Text );
			m_player.RaiseStreaming( sender, new StreamingEventArgs(duration) );
			LogAll();
		}

		private void OnFinished(object sender, System.EventArgs e)
		{
			ResetAllLogs();
			m_player.RaiseFinished( sender, e);
			LogAll();
		}
		
		private void OnError(object sender, System.EventArgs e)
		{
			ResetAllLogs();
			string message = m_errorDetail.Text;
			m_player.RaiseMediaError( this, new ErrorEventArgs(message) );
			LogAll();
		}

		private void OnAnswer(object sender, System.EventArgs e)
		{
			// With nothing selected, SelectedItem is null and this unboxing cast throws.
			PromptAnswer answer = (PromptAnswer)m_promptAnswer.SelectedItem;
			m_commandsTest.PromptAnswer = answer;
		}

		/// <summary>
		/// Parses a semicolon-separated list of booleans into the answers the test gives to
		/// file-exists checks. For example, "true;false;true" becomes {true, false, true}. Any part
		/// that is not a boolean makes Convert.ToBoolean throw.
		/// </summary>
		private void OnExists(object sender, System.EventArgs e)
		{
			string answer = m_fileExists.Text;
			string[] strAnswers = answer.Split( ';' );
			ArrayList answers = new ArrayList();
			foreach( string strAnswer in strAnswers )
				answers.Add( Convert.ToBoolean(strAnswer) );
			bool[] booleanValues = new bool[answers.Count];
			answers.CopyTo( booleanValues );
			m_commandsTest.FileExists( booleanValues );
		}

		private void OnClearLog(object sender, System.EventArgs e)
		{
			m_log.ResetText();
		}
		#endregion

		private void Initialize( IMusic music, IFilePersistence filePersistence, MockStreamPoint streamPoint, MockMusicPlayer player, CommandsTest commandsTest )
		{
			m_music = music;
			m_streamPoint = streamPoint;
			m_player = player;
			m_commandsTest = commandsTest;
			// The commands of the music's command manager, a command both routed and direct once.
			m_commands.Items.AddRange( m_music.CommandManager.RoutedCommands );
			foreach( IDirectCommand command in m_music.CommandManager.DirectCommands )
				if( !m_commands.Items.Contains( command ) )
					m_commands.Items.Add( command );
			// The prompt combo box lists every value of the PromptAnswer enum.
			foreach( PromptAnswer answer in Enum.GetValues( typeof(PromptAnswer) ) )
				m_promptAnswer.Items.Add( answer );
		}

		private void ResetAllLogs()
		{
			m_player.Reset();
			m_streamPoint.Reset();
		}

		private void LogAll()
		{
			LogMessage( "-------------------------------------------" );
			LogMessage( "Player" );
			LogMessage( m_player.ExecutionTrace.ToString(2) );
			LogMessage( "StreamPoint" );
			LogMessage( m_streamPoint.ExecutionTrace.ToString(2) );
		}

		/// <summary>
		/// Appending to Text rebuilds the whole string each time. The caret is then put on the last
		/// character so the box scrolls to the newest line. Text always ends with the newline just
		/// added, so Length - 1 is never negative.
		/// </summary>
		private void LogMessage( string message )
		{
			m_log.Text += message + Environment.NewLine;
			m_log.SelectionStart = m_log.Text.Length -1;
			m_log.SelectionLength = 1;
			m_log.ScrollToCaret();
		}
	}
}

/*
 * Builds a music component from a copied configuration file and replaces its players, prompts,
 * remote control and file checks with mocks. It also fills the component's repository with four
 * tracks and a radio, so derived fixtures can send one engine command at a time and check what the
 * mocks recorded. Each Call helper sends a command through the component's command manager, then
 * blocks on an AutoResetEvent until the manager raises CommandProcessed. SetUp ends with
 * ResetTraces, so only calls made after setup are compared; tests then fill the specifications and
 * call LogAndAssertTraces.
 */
using System;
using System.IO;
using System.Threading;

using Calbelia.IO;
using Calbelia.StreamPoint.Audio;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.Testing;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Source.Core;

using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine.Commands;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;

using Calbelia.StreamPoint.Source.Engine;

using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands
{
  public abstract class CommandsTest : TestCase
  {
    [ NonSerialized ]
    private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
      
    /// <summary>
    /// Static initializers run in textual order, so this must stay above
    /// CompleteConfigurationFilePath; if it were moved below, the folder would still be null there
    /// and the path would collapse to just "CommandsConfiguration.xml".
    /// </summary>
    private static readonly string ConfigurationFilesFolderPath = Environment.ExpandEnvironmentVariables("%Streampoint%\\Application\\Sources\\Music\\Engine\\Test\\Resource\\");

    private static readonly string CompleteConfigurationFilePath = ConfigurationFilesFolderPath + "CommandsConfiguration.xml";

    private static readonly string ConfigurationFileName = "Configuration.xml";
    /// <summary>
    /// TestFolderPath comes from the base TestCase chain; SetUp copies the complete configuration
    /// here, and the component is created from this copy.
    /// </summary>
    private static readonly string ConfigurationFilePath = TestFolderPath + ConfigurationFileName;
    private static readonly string LogFileName = "Log.txt";
    private static readonly string LogFilePath = TestFolderPath + LogFileName;
    private static readonly string GhostFilePath = TestFolderPath + "GhostFile.mp3";

    /// <summary>
    /// Passed as the TestRunner constructor arguments in SetUp.
    /// </summary>
    protected const int RoundCount = 1;
    protected const int RepetitionCount = 1;
    protected const bool Deterministic = true;
    protected const bool NonDeterministic = false;
    protected const bool SummaryOnly = true;
    protected const bool WithDetails = false;

    protected IMusic m_music = null;
    protected Component m_musicComponent = null;

    protected IFilePersistence m_filePersistence = null;
    protected EasyMockNET.IMockControl m_mockFilePersistence = null;

    protected IStreamPoint m_streamPoint = null;
    protected MockStreamPoint m_mockStreamPoint = null;

    protected IPromptBox m_promptBox = null;
    protected MockPromptBox m_mockPromptBox = null;
    /// <summary>
    /// Each mock is held three ways: as the interface the component uses, as the mock class whose
    /// callbacks SetUp assigns, and as IMock for reading and resetting its execution trace.
    /// </summary>
    protected IMock m_promptBoxImpl = null;

    protected IPromptProvider m_promptProvider = null;
    protected MockPromptProvider m_mockPromptProvider = null;
    protected IMock m_promptProviderImpl = null;
    /// <summary>
    /// Expected call trace; ResetTraces empties it, and tests fill it before LogAndAssertTraces
    /// compares it with the recorded trace.
    /// </summary>
    protected IExecutionTrace m_promptProviderSpecification = null;

    protected IMediaRemoteControl m_mediaRemoteControl = null;
    protected MockMediaRemoteControl m_mockMediaRemoteControl = null;
    protected IMock m_mediaRemoteControlImpl = null;
    protected IExecutionTrace m_mediaRemoteControlSpecification = null;

    private ISourceCollection m_sourceCollection = null;
    private MockSourceCollection m_mockSourceCollection = null;

    private IEngine m_sourceEngine = null;
    private MockSourceEngine m_mockSourceEngine = null;

    private IMusicApplication m_application = null;
    private MockMusicApplication m_mockApplication = null;

    protected IMusicPlayer m_player = null;
    protected MockMusicPlayer m_mockPlayer = null;
    protected IMock m_playerImpl = null;
    protected IExecutionTrace m_playerSpecification = null;

    protected IMusicTrackCollection m_tracks = null;
    protected IMusicTrack m_track1 = null;
    protected IMusicTrack m_track2 = null;
    protected IMusicTrack m_track3 = null;
    protected IMusicTrack m_track4 = null;

    protected IRadio m_radio1 = null;

    protected Performance m_performance = null;    
    protected TestRunner m_testRunner = null;

    /// <summary>
    /// Returned by every Show on the shared prompt box; SetUp resets it to IdYes and the
    /// PromptAnswer setter changes it.
    /// </summary>
    private PromptAnswer m_promptAnswer;
    
    private object m_deviceData = null;

    /// <summary>
    /// Set by OnCommandProcessed and consumed by WaitForCommandCompletion; an AutoResetEvent lets
    /// one waiter through per Set and then resets itself.
    /// </summary>
    private AutoResetEvent m_commandProcessed = null;
            
    public override void FixtureSetUp()
    {
      base.FixtureSetUp();
    }

    public override void FixtureTearDown()
    {
      base.FixtureTearDown();
    }
    
    /// <summary>
    /// Order matters here: the configuration copy and the mocked sources must exist before
    /// Component.Create, the CommandProcessed handler is attached before the manager is registered,
    /// and traces are reset last so that calls made while building the fixture are not compared.
    /// </summary>
    public override void SetUp()
    {        
      base.SetUp();

      // avoid a spurious exception in log enabled mode
      Calbelia.Diagnostics.Log.Log.Enabled = false;
      
      MusicCommand.Reset();

      // File.Copy without the overwrite flag throws IOException if the destination already exists,
      // so a copy still present in the test folder makes SetUp fail.
      System.IO.File.Copy(CompleteConfigurationFilePath, ConfigurationFilePath);
      FileServices.EnableDeletion(ConfigurationFilePath);

      // The control starts in EasyMock record state and stays there until Activate below, so calls
      // made on m_filePersistence before then record expectations instead of returning values.
      m_mockFilePersistence = EasyMockNET.EasyMock.ControlFor(typeof(IFilePersistence)); //mock it
      m_filePersistence = m_mockFilePersistence.GetMock() as IFilePersistence;

      m_streamPoint = new MockStreamPoint();
      m_mockStreamPoint = m_streamPoint as MockStreamPoint;

      m_promptBox = new MockPromptBox();
      m_mockPromptBox = m_promptBox as MockPromptBox;
      m_promptBoxImpl = m_promptBox as IMock;

      m_promptProvider = new MockPromptProvider();
      m_mockPromptProvider = m_promptProvider as MockPromptProvider;
      m_promptProviderImpl = m_promptProvider as IMock;
      m_promptProviderSpecification = new ExecutionTrace();
      
      m_mediaRemoteControl = new MockMediaRemoteControl();
      m_mockMediaRemoteControl = m_mediaRemoteControl as MockMediaRemoteControl;
      m_mediaRemoteControlImpl = m_mediaRemoteControl as IMock;
      m_mediaRemoteControlSpecification = new ExecutionTrace();

      // Show on the prompt box returns m_promptAnswer, so a test chooses the user's answer by
      // setting PromptAnswer before sending a command.
      m_mockPromptBox.ShowCallBack = new MockPromptBox.ShowDelegate(ShowCallBack);
      m_promptAnswer = PromptAnswer.IdYes;
      
      // Every prompt factory overload returns the same m_promptBox, so whichever kind of prompt
      // the component opens, its calls land on one mock and get the same answer.
      m_mockPromptProvider.CreateWaitingStringStringBoolCallBack = new MockPromptProvider.CreateWaitingStringStringBoolDelegate(CreateWaitingStringStringBoolCallBack);
      m_mockPromptProvider.CreateWaitingStringStringIntBoolCallBack = new MockPromptProvider.CreateWaitingStringStringIntBoolDelegate(CreateWaitingStringStringIntBoolCallBack);
      m_mockPromptProvider.CreateNowPlayingCallBack = new MockPromptProvider.CreateNowPlayingDelegate(CreateNowPlayingCallBack);
      m_mockPromptProvider.CreateNowPlayingStringCallBack = new MockPromptProvider.CreateNowPlayingStringDelegate(CreateNowPlayingStringCallBack);
      m_mockPromptProvider.CreateNotificationStringStringCallBack = new MockPromptProvider.CreateNotificationStringStringDelegate(CreateNotificationStringStringCallBack);
      m_mockPromptProvider.CreateNotificationStringStringBoolCallBack = new MockPromptProvider.CreateNotificationStringStringBoolDelegate(CreateNotificationStringStringBoolCallBack);
      m_mockPromptProvider.CreatePromptStringStringPromptSubTypeCallBack = new MockPromptProvider.CreatePromptStringStringPromptSubTypeDelegate(CreatePromptStringStringPromptSubTypeCallBack);
      
      m_commandProcessed = new AutoResetEvent(false);

      m_sourceCollection = new MockSourceCollection();
      m_mockSourceCollection = m_sourceCollection as MockSourceCollection;

      m_sourceEngine = new MockSourceEngine();
      m_mockSourceEngine = m_sourceEngine as MockSourceEngine;

      // The engine source and its null-object sound controller are wired into the mocked stream
      // point before that stream point is handed to Component.Create.
      m_mockStreamPoint.Sources = m_sourceCollection;
      m_mockSourceCollection["Engine"] = m_mockSourceEngine;
      m_mockSourceEngine.SoundController = Runtime.NullObject.ForType(typeof(ISoundController)) as ISoundController;

      // create music component      
      m_music = Component.Create(ConfigurationFilePath, RepositoryFilePath, m_filePersistence, m_streamPoint);
      m_music.Initialize();
      m_musicComponent = m_music as Component;

      ICommandManager commandManager = new CommandManager();
      // Must be attached before any command is sent; without it WaitForCommandCompletion gets no
      // signal and blocks forever.
      commandManager.CommandProcessed += new EventHandler(OnCommandProcessed);
      m_music.RegisterDevice(Runtime.NullObject.ForType(typeof(IDevice)) as IDevice, commandManager, m_promptProvider, m_mediaRemoteControl);

      // mock muic component's application (MusicMatch DirectX)
      m_application = new MockMusicApplication();
      m_mockApplication = m_application as MockMusicApplication;
      m_mockApplication.Id = MusicApplicationIds.MusicMatchDirectX9;
      
      // mock the application's player
      m_player = new MockMusicPlayer();
      m_mockPlayer = m_player as MockMusicPlayer;
      m_playerImpl = m_player as IMock;
      m_playerSpecification = new ExecutionTrace();

      // update player identifier
      m_mockPlayer.Id = MusicApplicationIds.MusicMatchDirectX9;

      // update player link to music application
      m_mockPlayer.Parent = m_application;
            
      // add application to the music component
      m_music.Applications.Clear();
      m_mockApplication.Player = m_player;
      m_mockApplication.Name = "DirectX";
      // Clearing first leaves the mock as the only registered application, stored under the same
      // id that the mock player carries.
      m_music.Applications.Add(MusicApplicationIds.MusicMatchDirectX9, m_application);

      Assert.IsNotNull(m_music.Applications[MusicApplicationIds.MusicMatchDirectX9]);
      Assert.AreSame(m_application, m_music.Applications[MusicApplicationIds.MusicMatchDirectX9]);

      // player is MusicMatch DirectX 9 player, not the Windows Media Player (no repository loaded)
      Assert.IsNull(m_music.Applications[MusicApplicationIds.MusicMatchDirectX9].Library);
      Assert.IsNotNull(m_music.Applications[MusicApplicationIds.MusicMatchDirectX9].Player);
      Assert.AreSame(m_player, m_music.Applications[MusicApplicationIds.MusicMatchDirectX9].Player);

      // create a track list that is NOT matching any song
      m_tracks = new MusicTrackCollection();
			m_track1 = MusicTrack.Create(
				"Title1", "Album1", "Artist1", "Genre1",
				 100, @"c:\temp\track1.mp3", "MP3", 128000, 
				"1", MusicApplicationIds.MusicMatch.ToString(), string.Empty);

			m_track2 = MusicTrack.Create(
				"Title2", "Album2", "Artist2", "Genre2",
				200, @"c:\temp\track2.mp3", "MP3", 128000, 
				"2", MusicApplicationIds.MusicMatch.ToString(),string.Empty);

			m_track3 = MusicTrack.Create(
				"Title3", "Album3", "Artist3", "Genre3",
				300, @"c:\temp\track3.mp3", "MP3", 128000, 
				"3", MusicApplicationIds.MusicMatch.ToString(),string.Empty);

			m_track4 = MusicTrack.Create(
				"Title4", "Album4", "Artist4", "Genre4",
				400, @"c:\temp\track4.mp3", "MP3", 128000, 
				"4", MusicApplicationIds.MusicMatch.ToString(), string.Empty );

			m_radio1 = Radio.Create(-1, "The Spirit of Jazz", "jazz", "http://spiritofjazz.com",MusicApplicationIds.MusicMatchDirectX9.ToString());

      // prepare the music component's repository
      try
      {
        // The finally block ends the write even if an Add throws, so the repository is not left in
        // write mode.
        m_music.Repository.BeginWrite();
        m_music.Repository.Add(m_track1);
        m_music.Repository.Add(m_track2);
        m_music.Repository.Add(m_track3);
        m_music.Repository.Add(m_track4);
        m_music.Repository.Add(m_radio1);
      }
      finally
      {
        m_music.Repository.EndWrite();
      }

      // ensure track identifiers are up to date
      IMusicTrackCollection tracks;
      // The track and radio fields are replaced by the entries read back for keys 0 to 3 (radio
      // key 0 below), so commands and assertions work on the repository's own objects; each lookup
      // takes the first match, and the assert only checks that it is not null.
      tracks = m_music.Repository.SelectMusicTracks(String.Format("Key = '{0}'",0), "");
      m_track1 = tracks[0];
      Assert.IsNotNull(m_track1);

      tracks = m_music.Repository.SelectMusicTracks(String.Format("Key = '{0}'",1), "");
      m_track2 = tracks[0];
      Assert.IsNotNull(m_track2);
      
      tracks = m_music.Repository.SelectMusicTracks(String.Format("Key = '{0}'",2), "");
      m_track3 = tracks[0];
      Assert.IsNotNull(m_track3);
      
      tracks = m_music.Repository.SelectMusicTracks(String.Format("Key = '{0}'",3), "");
      m_track4 = tracks[0];
      Assert.IsNotNull(m_track4);
      
      IRadioCollection radios;
      radios = m_music.Repository.SelectRadios(String.Format("Key = '{0}'",0), "");
      m_radio1 = radios[0];
      Assert.IsNotNull(m_radio1);

      // warm-up FileExists() to get the correct callstack
      m_filePersistence.FileExists(m_track1.Url);
      m_mockFilePersistence.SetDefaultReturnValue(true);
      m_mockFilePersistence.Activate();

      // setup default comparator settings
      ResetTraces();
      
      // init test runner
      m_testRunner = new TestRunner(RoundCount, RepetitionCount, Deterministic);
      
      // init performance object
      m_performance = new Performance();
      m_performance.ComputeMemory = true;      
    }
     
    public override void TearDown()
    {
      // The component is disposed before the base teardown runs.
      m_music.Dispose();
      base.TearDown();
    }
    
    public PromptAnswer PromptAnswer
    {
      set
      {
        m_promptAnswer = value;
      }
    }
    
    /// <summary>
    /// Re-records the file-existence mock so that successive FileExists calls on m_track1's URL
    /// return the given values in order. Reset drops the earlier expectations and the default, and
    /// returns the control to record state. Each pass records one call, entries before the last
    /// with a count of 1, and Activate replays them. For { false, true }, the first check yields
    /// false and the second yields true. With an empty array, the mock is activated with no
    /// FileExists expectation.
    /// </summary>
    public void FileExists(bool[] fileExistences)
    {
       m_mockFilePersistence.Reset();
       for (int i = 0; i < fileExistences.Length; ++i)
       {
         m_filePersistence.FileExists(m_track1.Url);

         if (i < fileExistences.Length - 1)
           m_mockFilePersistence.SetReturnValue(fileExistences[i], 1);
         else
           m_mockFilePersistence.SetReturnValue(fileExistences[i]);
       }
       
       m_mockFilePersistence.Activate();
    }
    
    /// <summary>
    /// StronglySimilar returns null when the recorded trace matches the specification, and
    /// otherwise a description that is logged before the assert. The player is checked first, so a
    /// player mismatch stops the test before the later mocks are compared.
    /// </summary>
    protected void LogAndAssertTraces()
    {
      LogTracesOnly();

      LogMessage(m_playerImpl.StronglySimilar(m_playerSpecification));
      Assert.AreEqual(null, m_playerImpl.StronglySimilar(m_playerSpecification));
      LogMessage(m_promptProviderImpl.StronglySimilar(m_promptProviderSpecification));
      Assert.AreEqual(null, m_promptProviderImpl.StronglySimilar(m_promptProviderSpecification));
      LogMessage(m_mediaRemoteControlImpl.StronglySimilar(m_mediaRemoteControlSpecification));
      Assert.AreEqual(null, m_mediaRemoteControlImpl.StronglySimilar(m_mediaRemoteControlSpecification));
    }
    
    protected void LogTracesOnly()
    {
      // Prints every traced mock's recorded calls between divider lines, whether or not they
      // match.
      LogMessage("//-----------------------------------------");
      LogMessage("Player");
      LogMessage(m_playerImpl.ExecutionTrace.ToString(2));
      LogMessage("PromptProvider");
      LogMessage(m_promptProviderImpl.ExecutionTrace.ToString(2));
      LogMessage("MediaRemoteControl");
      LogMessage(m_mediaRemoteControlImpl.ExecutionTrace.ToString(2));
      LogMessage("-----------------------------------------//");
    }
    
    protected void LogMessage(string message)
    {
      LogInConsole(message);
    }
    
    protected void LogInConsole(string message)
    {
      Console.WriteLine(message);
      Console.Out.Flush();
    }
    
    protected void LogInFile(string message)
    {
      StreamWriter sw = File.AppendText(LogFilePath);
      sw.WriteLine(message);
      sw.Close();
    }
    
    protected void ResetTraces()
    {
      // Clears both the recorded traces and the expected specifications of all three traced mocks.
      m_playerImpl.Reset();
      m_promptProviderImpl.Reset();
      m_mediaRemoteControlImpl.Reset();
      
      m_playerSpecification.Clear();
      m_promptProviderSpecification.Clear();
      m_mediaRemoteControlSpecification.Clear();
    }  
    
    private IPromptBox CreateWaitingStringStringBoolCallBack(string title, string message, bool isInterruptible)
    {
      return m_promptBox;
    }
    
    private IPromptBox CreateWaitingStringStringIntBoolCallBack(string title, string message, int timeout, bool isInterruptible)
    {
      return m_promptBox;
    }
    
    private IPromptBox CreateNowPlayingCallBack()
    {
      return m_promptBox;
    }
    
    private IPromptBox CreateNowPlayingStringCallBack(string message)
    {
      return m_promptBox;
    }
    
    private IPromptBox CreateNotificationStringStringCallBack(string title, string message)
    {
      return m_promptBox;
    }
    
    private IPromptBox CreateNotificationStringStringBoolCallBack(string title, string message, bool isInterruptible)
    {
      return m_promptBox;
    }
    
    private IPromptBox CreatePromptStringStringPromptSubTypeCallBack(string title, string message, PromptSubType promptSubtype)
    {
      return m_promptBox;
    }

    private void SetDeviceDataIntObjectCallBack(int deviceIndex, object data)
    {
      m_deviceData = data;
    }
    
    private object GetDeviceDataIntCallBack(int deviceIndex)
    {
      return m_deviceData;
    }
    
    private PromptAnswer ShowCallBack()
    {
      return m_promptAnswer;
    }
    
    /// <summary>
    /// Sends AppendToDJList through the track handle, without passing the stream point.
    /// </summary>
    protected void CallAppendToDJListCommand(IMusicTrack track)
    {
      m_music.CommandManager.GetDirectCommand(Engine.Commands.AppendToDJList.CommandId);
      // The track's handle processes the command id against the component's command manager; the
      // wait below returns once CommandProcessed fires.
      track.Handle.Process(Engine.Commands.AppendToDJList.CommandId, m_music.CommandManager);

      WaitForCommandCompletion();
    }
    
    protected void CallPlayRadioCommand(IRadio radio)
    {
      m_music.CommandManager.GetDirectCommand(Engine.Commands.PlayRadio.CommandId);
      radio.Handle.Process(Engine.Commands.PlayRadio.CommandId, m_music.CommandManager);

      WaitForCommandCompletion();
    }

    protected void CallPlayWithinDJListCommand(IMusicTrack track)
    {
      m_music.CommandManager.GetDirectCommand(Engine.Commands.PlayWithinDJList.CommandId);
      track.Handle.Process(Engine.Commands.PlayWithinDJList.CommandId, m_music.CommandManager);

      WaitForCommandCompletion();
    }
    
    protected void CallReplaceDJListAndPlayCommand(IMusicTrack track)
    {
      m_music.CommandManager.GetDirectCommand(Engine.Commands.ReplaceDJListAndPlay.CommandId);
      // Unlike the other handle-based helpers, this one also passes the stream point to Process.
      track.Handle.Process(Engine.Commands.ReplaceDJListAndPlay.CommandId, m_music.CommandManager, m_streamPoint);

      WaitForCommandCompletion();
    }
    
    protected void CallAppendCollectionToDJListCommand(Query query)
    {
      // Routed commands are looked up by id and executed; query-based commands pass their filter
      // as the Execute argument.
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.AppendCollectionToDJList.CommandId);
      command.Execute(query);

      WaitForCommandCompletion();
    }
    
    protected void CallClearDJListCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.ClearDJList.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }
    
    protected void CallNextCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.Next.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }
    
    protected void CallPlayDJListCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.PlayDJList.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }

    protected void CallPlayPauseCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.PlayPause.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }
    
    protected void CallPreviousCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.Previous.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }
    
    protected void CallReplaceDJListWithAllTracksAndPlayCommand(Query query)
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.ReplaceDJListWithAllTracksAndPlay.CommandId);
      command.Execute(query);

      WaitForCommandCompletion();
    }    

    protected void CallReplaceDJListWithAllTracksShuffleAndPlayCommand(Query query)
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.ReplaceDJListWithAllTracksShuffleAndPlay.CommandId);
      command.Execute(query);

      WaitForCommandCompletion();
    }

    protected void CallReplaceDJListWithCollectionAndPlayCommand(Query query)
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.ReplaceDJListWithCollectionAndPlay.CommandId);
      command.Execute(query);

      WaitForCommandCompletion();
    }

    protected void CallReplaceDJListWithCollectionShuffleAndPlayCommand(string[] query)
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.ReplaceDJListWithCollectionShuffleAndPlay.CommandId);
      // Takes a string array instead of a Query and forwards it unchanged to Execute.
      command.Execute(query);

      WaitForCommandCompletion();
    }

    protected void CallShuffleDJListAndPlayCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.ShuffleDJListAndPlay.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }
    
    protected void CallStopCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.Stop.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }

    protected void CallSeekForwardCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.SeekForward.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }
    
    protected void CallSeekBackwardCommand()
    {
      ICommand command = m_music.CommandManager.GetRoutedCommand(Engine.Commands.SeekBackward.CommandId);
      command.Execute();

      WaitForCommandCompletion();
    }

    private void OnCommandProcessed(object sender, EventArgs e)
    {
      // Runs on whichever thread raises CommandProcessed; Set releases the test thread waiting in
      // WaitForCommandCompletion.
      m_commandProcessed.Set();
    }
    
    private void WaitForCommandCompletion()
    {
      // WaitOne has no timeout, so a command that never raises CommandProcessed hangs the test.
      // Because the event auto-resets, one signal satisfies exactly one wait: a signal raised
      // before the wait is kept, but two signals before it count as one.
      m_commandProcessed.WaitOne();
      LogMessage("COMMAND COMPLETED");
    }
    
    protected IMusicPlaylist GetDJList()
    {
      // Queries the repository on each call, so the result reflects its current state; the first
      // match is returned, or null when none exists, in which case callers that read Tracks
      // directly throw NullReferenceException.
      IMusicPlaylistCollection playlists = m_music.Repository.SelectMusicPlaylists(String.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
      if (playlists.Count > 0)
        return playlists[0];
      else
        return null;   
    }      
  }
}

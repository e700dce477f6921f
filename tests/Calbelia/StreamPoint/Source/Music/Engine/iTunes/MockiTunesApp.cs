/*
 * Stands in for the iTunes COM application object so that music-engine code can be tested without
 * a running player. Every method first runs an optional test-supplied callback, then records an
 * execution step through the inherited AddExecutionStep, using the method's name, its arguments
 * and any result. Properties hold plain backing fields that a test seeds beforehand; getters
 * always log the read, and some setters log the write as well. Events keep private subscriber
 * lists, and tests fire them by hand through the matching Raise methods, which log nothing. A test
 * therefore sets callbacks and seed values, runs the code under test, and then inspects the
 * recorded steps.
 */
using System;
using Calbelia.Testing;
using iTunesLib;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
    /// <summary>
    /// Each interface member follows one pattern: an optional delegate supplies the behaviour or
    /// the result, and the base class's execution-step log keeps the call history. Code under test
    /// can hold this object through the iTunesApp interface, while the test uses the concrete type
    /// to reach the CallBack setters, the property setters and the Raise methods.
    /// </summary>
    public class MockiTunesApp : AbstractMock, iTunesApp
    {
        /// <summary>
        /// Backing fields for the interface properties. A getter whose field was never seeded
        /// returns false, zero or null, and that value is also what its recorded step carries.
        /// </summary>
        bool soundVolumeControlEnabled_ = false;
        iTunesConvertOperationStatus convertOperationStatus_ = null;
        bool itemBoolObject_ = false;
        bool forceToForegroundOnDialog_ = false;
        bool appCommandMessageProcessingEnabled_ = false;
        string version_ = null;
        IITTrackCollection selectedTracks_ = null;
        IITPlaylist currentPlaylist_ = null;
        IITTrack currentTrack_ = null;
        IITLibraryPlaylist libraryPlaylist_ = null;
        IITSource librarySource_ = null;
        IITWindow eQWindow_ = null;
        IITBrowserWindow browserWindow_ = null;
        string currentStreamURL_ = null;
        string currentStreamTitle_ = null;
        IITEQPreset currentEQPreset_ = null;
        bool eQEnabled_ = false;
        IITVisual currentVisual_ = null;
        /// <summary>
        /// No initializer, so this starts at the enum's zero value until a test assigns VisualSize.
        /// </summary>
        ITVisualSize visualSize_;
        bool fullScreenVisuals_ = false;
        bool visualsEnabled_ = false;
        IITEncoder currentEncoder_ = null;
        int playerPosition_ = 0;
        /// <summary>
        /// Also starts at the enum's zero value; its setter records nothing, so a test can seed any
        /// state before the code under test reads it.
        /// </summary>
        ITPlayerState playerState_;
        bool mute_ = false;
        int soundVolume_ = 0;
        IITWindowCollection windows_ = null;
        IITVisualCollection visuals_ = null;
        IITEQPresetCollection eQPresets_ = null;
        IITEncoderCollection encoders_ = null;
        IITSourceCollection sources_ = null;

    	#region get_CanSetShuffle
    	/// <summary>
    	/// Value returned by get_CanSetShuffle. The shown code only reads it and does not assign it
    	/// anywhere.
    	/// </summary>
    	bool m_get_CanSetShuffle = false;
    	
    	/// <summary>
    	/// The argument is ignored and no execution step is recorded, so a test that checks the
    	/// step log will not see this call.
    	/// </summary>
    	public bool get_CanSetShuffle(ref object obj)    
    	{ 
            return m_get_CanSetShuffle; 
        }
        #endregion
        
    	#region get_CanSetSongRepeat
    	/// <summary>
    	/// Read by get_CanSetSongRepeat in the same way as the shuffle flag.
    	/// </summary>
    	bool m_get_CanSetSongRepeat = false;
    	
    	/// <summary>
    	/// Like get_CanSetShuffle, it ignores the argument, returns the field unchanged and leaves
    	/// the step log untouched.
    	/// </summary>
    	public bool get_CanSetSongRepeat(ref object obj)    
    	{ 
            return m_get_CanSetSongRepeat; 
        }
        #endregion
        
        #region BackTrack
        /// <summary>
        /// Each mocked method gets its own delegate type whose signature matches the method, so a
        /// test's callback receives exactly the arguments the code under test passed.
        /// </summary>
        public delegate void BackTrackDelegate();
        BackTrackDelegate backTrackCallBack_ = null;
        /// <summary>
        /// The property is write-only. Assigning it replaces any earlier callback rather than
        /// adding to it, and assigning null goes back to doing nothing but recording the step.
        /// </summary>
        public BackTrackDelegate BackTrackCallBack
        {
            set { backTrackCallBack_ = value;  }
        }

        /// <summary>
        /// The callback runs before the step is recorded. If the callback throws, the exception
        /// reaches the caller and no BackTrack step is added, so the log only lists calls that
        /// finished.
        /// </summary>
        public void BackTrack()
        {
            if (backTrackCallBack_ != null)   backTrackCallBack_();
            AddExecutionStep(new ExecutionStep("BackTrack"));            
        }
        #endregion
        
        #region FastForward
        public delegate void FastForwardDelegate();
        FastForwardDelegate fastForwardCallBack_ = null;
        public FastForwardDelegate FastForwardCallBack
        {
            set { fastForwardCallBack_ = value;  }
        }

        /// <summary>
        /// Same order as BackTrack: the callback first, then a step named FastForward with no
        /// arguments.
        /// </summary>
        public void FastForward()
        {
            if (fastForwardCallBack_ != null)   fastForwardCallBack_();
            AddExecutionStep(new ExecutionStep("FastForward"));            
        }
        #endregion
        
        #region NextTrack
        public delegate void NextTrackDelegate();
        NextTrackDelegate nextTrackCallBack_ = null;
        public NextTrackDelegate NextTrackCallBack
        {
            set { nextTrackCallBack_ = value;  }
        }

        /// <summary>
        /// With no callback set, the only effect is the NextTrack step. A test that moves the
        /// playlist forward can use the callback to change CurrentTrack before the step is
        /// recorded.
        /// </summary>
        public void NextTrack()
        {
            if (nextTrackCallBack_ != null)   nextTrackCallBack_();
            AddExecutionStep(new ExecutionStep("NextTrack"));            
        }
        #endregion
        
        #region Pause
        public delegate void PauseDelegate();
        PauseDelegate pauseCallBack_ = null;
        public PauseDelegate PauseCallBack
        {
            set { pauseCallBack_ = value;  }
        }

        /// <summary>
        /// A callback can, for example, set PlayerState so that later reads by the code under test
        /// see the paused state.
        /// </summary>
        public void Pause()
        {
            if (pauseCallBack_ != null)   pauseCallBack_();
            AddExecutionStep(new ExecutionStep("Pause"));            
        }
        #endregion
        
        #region Play
        public delegate void PlayDelegate();
        PlayDelegate playCallBack_ = null;
        public PlayDelegate PlayCallBack
        {
            set { playCallBack_ = value;  }
        }

        /// <summary>
        /// Play touches no state of its own, and OnPlayerPlayEvent is not raised here. A test that
        /// wants subscribers notified must call RaiseOnPlayerPlayEvent itself, either in the
        /// callback or afterwards.
        /// </summary>
        public void Play()
        {
            if (playCallBack_ != null)   playCallBack_();
            AddExecutionStep(new ExecutionStep("Play"));            
        }
        #endregion
        
        #region PlayFile
        public delegate void PlayFileStringDelegate(string filePath);
        PlayFileStringDelegate playFileStringCallBack_ = null;
        public PlayFileStringDelegate PlayFileStringCallBack
        {
            set { playFileStringCallBack_ = value;  }
        }

        /// <summary>
        /// The path is logged inside a one-element argument array, just as it was passed, with no
        /// check for null or empty strings. For example, PlayFile(null) still records a PlayFile
        /// step whose only argument is null.
        /// </summary>
        public void PlayFile(string filePath)
        {
            if (playFileStringCallBack_ != null)   playFileStringCallBack_(filePath);
            AddExecutionStep(new ExecutionStep("PlayFile", new object[] { filePath }));            
        }
        #endregion

        #region PlayPause
        public delegate void PlayPauseDelegate();
        PlayPauseDelegate playPauseCallBack_ = null;
        public PlayPauseDelegate PlayPauseCallBack
        {
            set { playPauseCallBack_ = value;  }
        }

        /// <summary>
        /// A single toggle command. The mock does not flip playerState_, so any state change the
        /// test needs must happen in the callback.
        /// </summary>
        public void PlayPause()
        {
            if (playPauseCallBack_ != null)   playPauseCallBack_();
            AddExecutionStep(new ExecutionStep("PlayPause"));            
        }
        #endregion
        
        #region PreviousTrack
        public delegate void PreviousTrackDelegate();
        PreviousTrackDelegate previousTrackCallBack_ = null;
        public PreviousTrackDelegate PreviousTrackCallBack
        {
            set { previousTrackCallBack_ = value;  }
        }

        /// <summary>
        /// Records PreviousTrack after any callback. Calling it twice records two separate steps in
        /// order.
        /// </summary>
        public void PreviousTrack()
        {
            if (previousTrackCallBack_ != null)   previousTrackCallBack_();
            AddExecutionStep(new ExecutionStep("PreviousTrack"));            
        }
        #endregion
        
        #region Resume
        public delegate void ResumeDelegate();
        ResumeDelegate resumeCallBack_ = null;
        public ResumeDelegate ResumeCallBack
        {
            set { resumeCallBack_ = value;  }
        }

        /// <summary>
        /// Resume and PlayPause are logged under separate names, so a test can tell which command
        /// the code under test chose.
        /// </summary>
        public void Resume()
        {
            if (resumeCallBack_ != null)   resumeCallBack_();
            AddExecutionStep(new ExecutionStep("Resume"));            
        }
        #endregion
        
        #region Rewind
        public delegate void RewindDelegate();
        RewindDelegate rewindCallBack_ = null;
        public RewindDelegate RewindCallBack
        {
            set { rewindCallBack_ = value;  }
        }

        /// <summary>
        /// Rewind has no arguments; only the step name tells it apart in the log.
        /// </summary>
        public void Rewind()
        {
            if (rewindCallBack_ != null)   rewindCallBack_();
            AddExecutionStep(new ExecutionStep("Rewind"));            
        }
        #endregion
        
        #region Stop
        public delegate void StopDelegate();
        StopDelegate stopCallBack_ = null;
        public StopDelegate StopCallBack
        {
            set { stopCallBack_ = value;  }
        }

        /// <summary>
        /// Stop does not raise OnPlayerStopEvent and changes no field; the callback is the only
        /// place to simulate either.
        /// </summary>
        public void Stop()
        {
            if (stopCallBack_ != null)   stopCallBack_();
            AddExecutionStep(new ExecutionStep("Stop"));            
        }
        #endregion
        
        #region ConvertFile
        public delegate IITOperationStatus ConvertFileStringDelegate(string filePath);
        ConvertFileStringDelegate convertFileStringCallBack_ = null;
        public ConvertFileStringDelegate ConvertFileStringCallBack
        {
            set { convertFileStringCallBack_ = value;  }
        }

        /// <summary>
        /// Without a callback the result is default(IITOperationStatus), which is null for this
        /// interface type. The step records the path and that result, so a test can check both the
        /// request and the value handed back.
        /// </summary>
        public IITOperationStatus ConvertFile(string filePath)
        {
            IITOperationStatus returnValue = default(IITOperationStatus);
            if (convertFileStringCallBack_ != null)   returnValue = convertFileStringCallBack_(filePath);
            AddExecutionStep(new ExecutionStep("ConvertFile", new object[] { filePath }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region ConvertFiles
        public delegate IITOperationStatus ConvertFilesObjectDelegate(ref object filePaths);
        ConvertFilesObjectDelegate convertFilesObjectCallBack_ = null;
        public ConvertFilesObjectDelegate ConvertFilesObjectCallBack
        {
            set { convertFilesObjectCallBack_ = value;  }
        }

        /// <summary>
        /// Because filePaths is passed by reference, the callback may replace it. The step is built
        /// after the callback, so it logs the replaced value, and the caller's variable also ends
        /// up holding it.
        /// </summary>
        public IITOperationStatus ConvertFiles(ref object filePaths)
        {
            IITOperationStatus returnValue = default(IITOperationStatus);
            if (convertFilesObjectCallBack_ != null)   returnValue = convertFilesObjectCallBack_(ref filePaths);
            AddExecutionStep(new ExecutionStep("ConvertFiles", new object[] { filePaths }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region ConvertTrack
        public delegate IITOperationStatus ConvertTrackObjectDelegate(ref object iTrackToConvert);
        ConvertTrackObjectDelegate convertTrackObjectCallBack_ = null;
        public ConvertTrackObjectDelegate ConvertTrackObjectCallBack
        {
            set { convertTrackObjectCallBack_ = value;  }
        }

        /// <summary>
        /// Same by-reference handling as ConvertFiles: the logged track object is whatever the
        /// callback left in iTrackToConvert.
        /// </summary>
        public IITOperationStatus ConvertTrack(ref object iTrackToConvert)
        {
            IITOperationStatus returnValue = default(IITOperationStatus);
            if (convertTrackObjectCallBack_ != null)   returnValue = convertTrackObjectCallBack_(ref iTrackToConvert);
            AddExecutionStep(new ExecutionStep("ConvertTrack", new object[] { iTrackToConvert }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region ConvertTracks
        public delegate IITOperationStatus ConvertTracksObjectDelegate(ref object iTracksToConvert);
        ConvertTracksObjectDelegate convertTracksObjectCallBack_ = null;
        public ConvertTracksObjectDelegate ConvertTracksObjectCallBack
        {
            set { convertTracksObjectCallBack_ = value;  }
        }

        /// <summary>
        /// Returns null and logs null as the result unless a callback supplies a status. The
        /// collection argument is logged after any callback has replaced it.
        /// </summary>
        public IITOperationStatus ConvertTracks(ref object iTracksToConvert)
        {
            IITOperationStatus returnValue = default(IITOperationStatus);
            if (convertTracksObjectCallBack_ != null)   returnValue = convertTracksObjectCallBack_(ref iTracksToConvert);
            AddExecutionStep(new ExecutionStep("ConvertTracks", new object[] { iTracksToConvert }, returnValue));            
            return returnValue;
        }
        #endregion

        #region CheckVersion
        public delegate bool CheckVersionIntIntDelegate(int majorVersion, int minorVersion);
        CheckVersionIntIntDelegate checkVersionIntIntCallBack_ = null;
        public CheckVersionIntIntDelegate CheckVersionIntIntCallBack
        {
            set { checkVersionIntIntCallBack_ = value;  }
        }

        /// <summary>
        /// With no callback the answer is false. For example, CheckVersion(7, 4) returns false and
        /// records CheckVersion with arguments {7, 4} and result false. A callback such as (major,
        /// minor) =&gt; major &gt;= 7 would instead return true for that call and log true.
        /// </summary>
        public bool CheckVersion(int majorVersion, int minorVersion)
        {
            bool returnValue = false;
            if (checkVersionIntIntCallBack_ != null)   returnValue = checkVersionIntIntCallBack_(majorVersion, minorVersion);
            AddExecutionStep(new ExecutionStep("CheckVersion", new object[] { majorVersion, minorVersion }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region GetITObjectByID
        public delegate IITObject GetITObjectByIDIntIntIntIntDelegate(int sourceID, int playlistID, int trackID, int databaseID);
        GetITObjectByIDIntIntIntIntDelegate getITObjectByIDIntIntIntIntCallBack_ = null;
        public GetITObjectByIDIntIntIntIntDelegate GetITObjectByIDIntIntIntIntCallBack
        {
            set { getITObjectByIDIntIntIntIntCallBack_ = value;  }
        }

        /// <summary>
        /// The four IDs are passed on and logged in the same order: source, playlist, track,
        /// database. A callback that looks objects up should read them by position in that order.
        /// </summary>
        public IITObject GetITObjectByID(int sourceID, int playlistID, int trackID, int databaseID)
        {
            IITObject returnValue = default(IITObject);
            if (getITObjectByIDIntIntIntIntCallBack_ != null)   returnValue = getITObjectByIDIntIntIntIntCallBack_(sourceID, playlistID, trackID, databaseID);
            AddExecutionStep(new ExecutionStep("GetITObjectByID", new object[] { sourceID, playlistID, trackID, databaseID }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region CreatePlaylist
        public delegate IITPlaylist CreatePlaylistStringDelegate(string playlistName);
        CreatePlaylistStringDelegate createPlaylistStringCallBack_ = null;
        public CreatePlaylistStringDelegate CreatePlaylistStringCallBack
        {
            set { createPlaylistStringCallBack_ = value;  }
        }

        /// <summary>
        /// The playlist name is logged as given. Without a callback the new playlist is null, so
        /// code under test that uses the result right away needs a callback that returns a playlist
        /// mock.
        /// </summary>
        public IITPlaylist CreatePlaylist(string playlistName)
        {
            IITPlaylist returnValue = default(IITPlaylist);
            if (createPlaylistStringCallBack_ != null)   returnValue = createPlaylistStringCallBack_(playlistName);
            AddExecutionStep(new ExecutionStep("CreatePlaylist", new object[] { playlistName }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region OpenURL
        public delegate void OpenURLStringDelegate(string URL);
        OpenURLStringDelegate openURLStringCallBack_ = null;
        public OpenURLStringDelegate OpenURLStringCallBack
        {
            set { openURLStringCallBack_ = value;  }
        }

        /// <summary>
        /// Only the URL string is logged; nothing is opened or validated.
        /// </summary>
        public void OpenURL(string URL)
        {
            if (openURLStringCallBack_ != null)   openURLStringCallBack_(URL);
            AddExecutionStep(new ExecutionStep("OpenURL", new object[] { URL }));            
        }
        #endregion
        
        #region GotoMusicStoreHomePage
        public delegate void GotoMusicStoreHomePageDelegate();
        GotoMusicStoreHomePageDelegate gotoMusicStoreHomePageCallBack_ = null;
        public GotoMusicStoreHomePageDelegate GotoMusicStoreHomePageCallBack
        {
            set { gotoMusicStoreHomePageCallBack_ = value;  }
        }

        /// <summary>
        /// A no-argument command that is logged under its own name.
        /// </summary>
        public void GotoMusicStoreHomePage()
        {
            if (gotoMusicStoreHomePageCallBack_ != null)   gotoMusicStoreHomePageCallBack_();
            AddExecutionStep(new ExecutionStep("GotoMusicStoreHomePage"));            
        }
        #endregion
        
        #region UpdateIPod
        public delegate void UpdateIPodDelegate();
        UpdateIPodDelegate updateIPodCallBack_ = null;
        public UpdateIPodDelegate UpdateIPodCallBack
        {
            set { updateIPodCallBack_ = value;  }
        }

        /// <summary>
        /// As with the other no-argument commands, a callback may simulate side effects before the
        /// step is logged.
        /// </summary>
        public void UpdateIPod()
        {
            if (updateIPodCallBack_ != null)   updateIPodCallBack_();
            AddExecutionStep(new ExecutionStep("UpdateIPod"));            
        }
        #endregion
        
        #region Authorize
        public delegate void AuthorizeIntObjectStringDelegate(int numElems, ref object data, ref string names);
        AuthorizeIntObjectStringDelegate authorizeIntObjectStringCallBack_ = null;
        public AuthorizeIntObjectStringDelegate AuthorizeIntObjectStringCallBack
        {
            set { authorizeIntObjectStringCallBack_ = value;  }
        }

        /// <summary>
        /// Both data and names are by reference, so the callback may replace either one. Unlike
        /// most methods, the values reach the step directly rather than wrapped in an object array,
        /// and they are logged after the callback has run.
        /// </summary>
        public void Authorize(int numElems, ref object data, ref string names)
        {
            if (authorizeIntObjectStringCallBack_ != null)   authorizeIntObjectStringCallBack_(numElems, ref data, ref names);
            AddExecutionStep(new ExecutionStep("Authorize", numElems, data, names));            
        }
        #endregion
        
        #region Quit
        public delegate void QuitDelegate();
        QuitDelegate quitCallBack_ = null;
        public QuitDelegate QuitCallBack
        {
            set { quitCallBack_ = value;  }
        }

        /// <summary>
        /// Quit does not raise OnQuittingEvent; a test that needs quitting subscribers to run must
        /// call RaiseOnQuittingEvent itself.
        /// </summary>
        public void Quit()
        {
            if (quitCallBack_ != null)   quitCallBack_();
            AddExecutionStep(new ExecutionStep("Quit"));            
        }
        #endregion
        
        #region SetOptions
        public delegate void SetOptionsIntDelegate(int options);
        SetOptionsIntDelegate setOptionsIntCallBack_ = null;
        public SetOptionsIntDelegate SetOptionsIntCallBack
        {
            set { setOptionsIntCallBack_ = value;  }
        }

        /// <summary>
        /// The options value is logged as one int argument, with no check on which bits are set.
        /// </summary>
        public void SetOptions(int options)
        {
            if (setOptionsIntCallBack_ != null)   setOptionsIntCallBack_(options);
            AddExecutionStep(new ExecutionStep("SetOptions", new object[] { options }));            
        }
        #endregion
        
        #region ConvertFile2
        public delegate iTunesConvertOperationStatus ConvertFile2StringDelegate(string filePath);
        ConvertFile2StringDelegate convertFile2StringCallBack_ = null;
        public ConvertFile2StringDelegate ConvertFile2StringCallBack
        {
            set { convertFile2StringCallBack_ = value;  }
        }

        /// <summary>
        /// The newer conversion entry point returns an iTunesConvertOperationStatus, which is null
        /// unless a callback provides one. It is logged as ConvertFile2, apart from ConvertFile, so
        /// a test can see which API was used.
        /// </summary>
        public iTunesConvertOperationStatus ConvertFile2(string filePath)
        {
            iTunesConvertOperationStatus returnValue = default(iTunesConvertOperationStatus);
            if (convertFile2StringCallBack_ != null)   returnValue = convertFile2StringCallBack_(filePath);
            AddExecutionStep(new ExecutionStep("ConvertFile2", new object[] { filePath }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region ConvertFiles2
        public delegate iTunesConvertOperationStatus ConvertFiles2ObjectDelegate(ref object filePaths);
        ConvertFiles2ObjectDelegate convertFiles2ObjectCallBack_ = null;
        public ConvertFiles2ObjectDelegate ConvertFiles2ObjectCallBack
        {
            set { convertFiles2ObjectCallBack_ = value;  }
        }

        /// <summary>
        /// By-reference paths are logged after the callback, as in ConvertFiles.
        /// </summary>
        public iTunesConvertOperationStatus ConvertFiles2(ref object filePaths)
        {
            iTunesConvertOperationStatus returnValue = default(iTunesConvertOperationStatus);
            if (convertFiles2ObjectCallBack_ != null)   returnValue = convertFiles2ObjectCallBack_(ref filePaths);
            AddExecutionStep(new ExecutionStep("ConvertFiles2", new object[] { filePaths }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region ConvertTrack2
        public delegate iTunesConvertOperationStatus ConvertTrack2ObjectDelegate(ref object iTrackToConvert);
        ConvertTrack2ObjectDelegate convertTrack2ObjectCallBack_ = null;
        public ConvertTrack2ObjectDelegate ConvertTrack2ObjectCallBack
        {
            set { convertTrack2ObjectCallBack_ = value;  }
        }

        /// <summary>
        /// Without a callback the track argument passes through unchanged and the result is null.
        /// </summary>
        public iTunesConvertOperationStatus ConvertTrack2(ref object iTrackToConvert)
        {
            iTunesConvertOperationStatus returnValue = default(iTunesConvertOperationStatus);
            if (convertTrack2ObjectCallBack_ != null)   returnValue = convertTrack2ObjectCallBack_(ref iTrackToConvert);
            AddExecutionStep(new ExecutionStep("ConvertTrack2", new object[] { iTrackToConvert }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region ConvertTracks2
        public delegate iTunesConvertOperationStatus ConvertTracks2ObjectDelegate(ref object iTracksToConvert);
        ConvertTracks2ObjectDelegate convertTracks2ObjectCallBack_ = null;
        public ConvertTracks2ObjectDelegate ConvertTracks2ObjectCallBack
        {
            set { convertTracks2ObjectCallBack_ = value;  }
        }

        /// <summary>
        /// Logged as ConvertTracks2, with the possibly replaced collection and the callback's
        /// result.
        /// </summary>
        public iTunesConvertOperationStatus ConvertTracks2(ref object iTracksToConvert)
        {
            iTunesConvertOperationStatus returnValue = default(iTunesConvertOperationStatus);
            if (convertTracks2ObjectCallBack_ != null)   returnValue = convertTracks2ObjectCallBack_(ref iTracksToConvert);
            AddExecutionStep(new ExecutionStep("ConvertTracks2", new object[] { iTracksToConvert }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region CreateEQPreset
        public delegate IITEQPreset CreateEQPresetStringDelegate(string eqPresetName);
        CreateEQPresetStringDelegate createEQPresetStringCallBack_ = null;
        public CreateEQPresetStringDelegate CreateEQPresetStringCallBack
        {
            set { createEQPresetStringCallBack_ = value;  }
        }

        /// <summary>
        /// The preset name is logged. The returned preset is null unless a callback supplies one,
        /// and it is not stored in currentEQPreset_.
        /// </summary>
        public IITEQPreset CreateEQPreset(string eqPresetName)
        {
            IITEQPreset returnValue = default(IITEQPreset);
            if (createEQPresetStringCallBack_ != null)   returnValue = createEQPresetStringCallBack_(eqPresetName);
            AddExecutionStep(new ExecutionStep("CreateEQPreset", new object[] { eqPresetName }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region CreatePlaylistInSource
        public delegate IITPlaylist CreatePlaylistInSourceStringObjectDelegate(string playlistName, ref object iSource);
        CreatePlaylistInSourceStringObjectDelegate createPlaylistInSourceStringObjectCallBack_ = null;
        public CreatePlaylistInSourceStringObjectDelegate CreatePlaylistInSourceStringObjectCallBack
        {
            set { createPlaylistInSourceStringObjectCallBack_ = value;  }
        }

        /// <summary>
        /// The source goes by reference, so the logged source is the value after the callback. Both
        /// name and source go into the same argument array, name first.
        /// </summary>
        public IITPlaylist CreatePlaylistInSource(string playlistName, ref object iSource)
        {
            IITPlaylist returnValue = default(IITPlaylist);
            if (createPlaylistInSourceStringObjectCallBack_ != null)   returnValue = createPlaylistInSourceStringObjectCallBack_(playlistName, ref iSource);
            AddExecutionStep(new ExecutionStep("CreatePlaylistInSource", new object[] { playlistName, iSource }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region GetPlayerButtonsState
        public delegate void GetPlayerButtonsStateBoolITPlayButtonStateBoolDelegate(out bool previousEnabled, out ITPlayButtonState playPauseStopState, out bool nextEnabled);
        GetPlayerButtonsStateBoolITPlayButtonStateBoolDelegate getPlayerButtonsStateBoolITPlayButtonStateBoolCallBack_ = null;
        public GetPlayerButtonsStateBoolITPlayButtonStateBoolDelegate GetPlayerButtonsStateBoolITPlayButtonStateBoolCallBack
        {
            set { getPlayerButtonsStateBoolITPlayButtonStateBoolCallBack_ = value;  }
        }

        /// <summary>
        /// Out parameters must be assigned on every path. The defaults below guarantee that and
        /// give false, the enum's zero value and false when no callback is set.
        /// </summary>
        public void GetPlayerButtonsState(out bool previousEnabled, out ITPlayButtonState playPauseStopState, out bool nextEnabled)
        {
            previousEnabled = default(bool);
            playPauseStopState = default(ITPlayButtonState);
            nextEnabled = default(bool);
            // A callback replaces all three values, since it must assign every out parameter too.
            if (getPlayerButtonsStateBoolITPlayButtonStateBoolCallBack_ != null)   getPlayerButtonsStateBoolITPlayButtonStateBoolCallBack_(out previousEnabled, out playPauseStopState, out nextEnabled);
            // Logs the button states the caller actually receives, after any callback, passed as
            // separate values rather than in an array.
            AddExecutionStep(new ExecutionStep("GetPlayerButtonsState", previousEnabled, playPauseStopState, nextEnabled));            
        }
        #endregion
        
        #region PlayerButtonClicked
        public delegate void PlayerButtonClickedITPlayerButtonIntDelegate(ITPlayerButton playerButton, int playerButtonModifierKeys);
        PlayerButtonClickedITPlayerButtonIntDelegate playerButtonClickedITPlayerButtonIntCallBack_ = null;
        public PlayerButtonClickedITPlayerButtonIntDelegate PlayerButtonClickedITPlayerButtonIntCallBack
        {
            set { playerButtonClickedITPlayerButtonIntCallBack_ = value;  }
        }

        /// <summary>
        /// The button and modifier value are logged as separate values, in the same order as the
        /// parameters.
        /// </summary>
        public void PlayerButtonClicked(ITPlayerButton playerButton, int playerButtonModifierKeys)
        {
            if (playerButtonClickedITPlayerButtonIntCallBack_ != null)   playerButtonClickedITPlayerButtonIntCallBack_(playerButton, playerButtonModifierKeys);
            AddExecutionStep(new ExecutionStep("PlayerButtonClicked", playerButton, playerButtonModifierKeys));            
        }
        #endregion
        
        #region SubscribeToPodcast
        public delegate void SubscribeToPodcastStringDelegate(string URL);
        SubscribeToPodcastStringDelegate subscribeToPodcastStringCallBack_ = null;
        public SubscribeToPodcastStringDelegate SubscribeToPodcastStringCallBack
        {
            set { subscribeToPodcastStringCallBack_ = value;  }
        }

        /// <summary>
        /// Logs the podcast URL as given. The subscription is not stored anywhere.
        /// </summary>
        public void SubscribeToPodcast(string URL)
        {
            if (subscribeToPodcastStringCallBack_ != null)   subscribeToPodcastStringCallBack_(URL);
            AddExecutionStep(new ExecutionStep("SubscribeToPodcast", new object[] { URL }));            
        }
        #endregion
        
        #region UpdatePodcastFeeds
        public delegate void UpdatePodcastFeedsDelegate();
        UpdatePodcastFeedsDelegate updatePodcastFeedsCallBack_ = null;
        public UpdatePodcastFeedsDelegate UpdatePodcastFeedsCallBack
        {
            set { updatePodcastFeedsCallBack_ = value;  }
        }

        /// <summary>
        /// A no-argument command that only reports through the callback and the log.
        /// </summary>
        public void UpdatePodcastFeeds()
        {
            if (updatePodcastFeedsCallBack_ != null)   updatePodcastFeedsCallBack_();
            AddExecutionStep(new ExecutionStep("UpdatePodcastFeeds"));            
        }
        #endregion
        
        #region CreateFolder
        public delegate IITPlaylist CreateFolderStringDelegate(string folderName);
        CreateFolderStringDelegate createFolderStringCallBack_ = null;
        public CreateFolderStringDelegate CreateFolderStringCallBack
        {
            set { createFolderStringCallBack_ = value;  }
        }

        /// <summary>
        /// Returns null unless a callback supplies the folder playlist. Whatever is returned, null
        /// included, is logged as the result.
        /// </summary>
        public IITPlaylist CreateFolder(string folderName)
        {
            IITPlaylist returnValue = default(IITPlaylist);
            if (createFolderStringCallBack_ != null)   returnValue = createFolderStringCallBack_(folderName);
            AddExecutionStep(new ExecutionStep("CreateFolder", new object[] { folderName }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region CreateFolderInSource
        public delegate IITPlaylist CreateFolderInSourceStringObjectDelegate(string folderName, ref object iSource);
        CreateFolderInSourceStringObjectDelegate createFolderInSourceStringObjectCallBack_ = null;
        public CreateFolderInSourceStringObjectDelegate CreateFolderInSourceStringObjectCallBack
        {
            set { createFolderInSourceStringObjectCallBack_ = value;  }
        }

        /// <summary>
        /// Same shape as CreatePlaylistInSource: the name and the by-reference source, logged after
        /// the callback.
        /// </summary>
        public IITPlaylist CreateFolderInSource(string folderName, ref object iSource)
        {
            IITPlaylist returnValue = default(IITPlaylist);
            if (createFolderInSourceStringObjectCallBack_ != null)   returnValue = createFolderInSourceStringObjectCallBack_(folderName, ref iSource);
            AddExecutionStep(new ExecutionStep("CreateFolderInSource", new object[] { folderName, iSource }, returnValue));            
            return returnValue;
        }
        #endregion
        
        #region SoundVolumeControlEnabled
        /// <summary>
        /// The getter logs the value it returns. The setter logs nothing, so a test can seed the
        /// flag without adding a step it would later have to skip.
        /// </summary>
        public bool SoundVolumeControlEnabled
        {
            get { AddExecutionStep(new ExecutionStep("get_SoundVolumeControlEnabled", soundVolumeControlEnabled_)); 
            return soundVolumeControlEnabled_; }
            set { soundVolumeControlEnabled_ = value; }
        }
        #endregion

        #region ConvertOperationStatus
        /// <summary>
        /// A read-logging property whose setter seeds the status silently; it is unrelated to the
        /// values returned by the ConvertFile2 family.
        /// </summary>
        public iTunesConvertOperationStatus ConvertOperationStatus
        {
            get { AddExecutionStep(new ExecutionStep("get_ConvertOperationStatus", convertOperationStatus_)); 
            return convertOperationStatus_; }
            set { convertOperationStatus_ = value; }
        }
        #endregion

        #region default indexer
        /// <summary>
        /// One shared flag serves every key. Setting it for one playlist changes the answer for all
        /// of them. The getter logs the key it was asked for as get_Item, but the setter logs
        /// nothing.
        /// </summary>
        public bool this[object iPlaylist]
        {
            set { itemBoolObject_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_Item", new object[] { iPlaylist }, itemBoolObject_)); 
            return itemBoolObject_; }
        }
        #endregion

        #region ForceToForegroundOnDialog
        /// <summary>
        /// Both accessors log. The setter records the new value before storing it, so a test can
        /// check that the code under test wrote this option.
        /// </summary>
        public bool ForceToForegroundOnDialog
        {
            set { AddExecutionStep(new ExecutionStep("set_ForceToForegroundOnDialog", new object[] { value })); 
            forceToForegroundOnDialog_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_ForceToForegroundOnDialog", forceToForegroundOnDialog_)); 
            return forceToForegroundOnDialog_; }
        }
        #endregion

        #region AppCommandMessageProcessingEnabled
        /// <summary>
        /// Logs both reads and writes, so the step log shows whether the code under test changed
        /// this option and in what order.
        /// </summary>
        public bool AppCommandMessageProcessingEnabled
        {
            set { AddExecutionStep(new ExecutionStep("set_AppCommandMessageProcessingEnabled", new object[] { value })); 
            appCommandMessageProcessingEnabled_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_AppCommandMessageProcessingEnabled", appCommandMessageProcessingEnabled_)); 
            return appCommandMessageProcessingEnabled_; }
        }
        #endregion

        #region Version
        /// <summary>
        /// Version is null until seeded, and the null is what gets logged and returned. Its setter
        /// logs nothing.
        /// </summary>
        public string Version
        {
            get { AddExecutionStep(new ExecutionStep("get_Version", version_)); 
            return version_; }
            set { version_ = value; }
        }
        #endregion

        #region SelectedTracks
        /// <summary>
        /// Returns whatever collection the test seeded, null by default. Code under test that walks
        /// it needs a seeded collection mock.
        /// </summary>
        public IITTrackCollection SelectedTracks
        {
            get { AddExecutionStep(new ExecutionStep("get_SelectedTracks", selectedTracks_)); 
            return selectedTracks_; }
            set { selectedTracks_ = value; }
        }
        #endregion

        #region CurrentPlaylist
        /// <summary>
        /// Seeding is silent; only reads are logged, one step per read.
        /// </summary>
        public IITPlaylist CurrentPlaylist
        {
            get { AddExecutionStep(new ExecutionStep("get_CurrentPlaylist", currentPlaylist_)); 
            return currentPlaylist_; }
            set { currentPlaylist_ = value; }
        }
        #endregion

        #region CurrentTrack
        /// <summary>
        /// Each read adds a get_CurrentTrack step, so code that reads the track several times
        /// produces several steps.
        /// </summary>
        public IITTrack CurrentTrack
        {
            get { AddExecutionStep(new ExecutionStep("get_CurrentTrack", currentTrack_)); 
            return currentTrack_; }
            set { currentTrack_ = value; }
        }
        #endregion

        #region LibraryPlaylist
        /// <summary>
        /// Holds a seeded library playlist; the read is logged with the value returned.
        /// </summary>
        public IITLibraryPlaylist LibraryPlaylist
        {
            get { AddExecutionStep(new ExecutionStep("get_LibraryPlaylist", libraryPlaylist_)); 
            return libraryPlaylist_; }
            set { libraryPlaylist_ = value; }
        }
        #endregion

        #region LibrarySource
        /// <summary>
        /// Same seeding pattern as LibraryPlaylist: the setter does not log, the getter does.
        /// </summary>
        public IITSource LibrarySource
        {
            get { AddExecutionStep(new ExecutionStep("get_LibrarySource", librarySource_)); 
            return librarySource_; }
            set { librarySource_ = value; }
        }
        #endregion

        #region EQWindow
        /// <summary>
        /// The window object is returned exactly as seeded, and no window is made on demand.
        /// </summary>
        public IITWindow EQWindow
        {
            get { AddExecutionStep(new ExecutionStep("get_EQWindow", eQWindow_)); 
            return eQWindow_; }
            set { eQWindow_ = value; }
        }
        #endregion

        #region BrowserWindow
        /// <summary>
        /// Returns the seeded browser window or null.
        /// </summary>
        public IITBrowserWindow BrowserWindow
        {
            get { AddExecutionStep(new ExecutionStep("get_BrowserWindow", browserWindow_)); 
            return browserWindow_; }
            set { browserWindow_ = value; }
        }
        #endregion

        #region CurrentStreamURL
        /// <summary>
        /// The stream URL is whatever string the test stored; reads are logged.
        /// </summary>
        public string CurrentStreamURL
        {
            get { AddExecutionStep(new ExecutionStep("get_CurrentStreamURL", currentStreamURL_)); 
            return currentStreamURL_; }
            set { currentStreamURL_ = value; }
        }
        #endregion

        #region CurrentStreamTitle
        /// <summary>
        /// Same as CurrentStreamURL: a silent seed and a logged read.
        /// </summary>
        public string CurrentStreamTitle
        {
            get { AddExecutionStep(new ExecutionStep("get_CurrentStreamTitle", currentStreamTitle_)); 
            return currentStreamTitle_; }
            set { currentStreamTitle_ = value; }
        }
        #endregion

        #region CurrentEQPreset
        /// <summary>
        /// Writes are logged here because the code under test can set the current preset.
        /// CreateEQPreset never updates this field.
        /// </summary>
        public IITEQPreset CurrentEQPreset
        {
            set { AddExecutionStep(new ExecutionStep("set_CurrentEQPreset", new object[] { value })); 
            currentEQPreset_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_CurrentEQPreset", currentEQPreset_)); 
            return currentEQPreset_; }
        }
        #endregion

        #region EQEnabled
        /// <summary>
        /// A boolean flag with both accessors logged, set before get when both happen.
        /// </summary>
        public bool EQEnabled
        {
            set { AddExecutionStep(new ExecutionStep("set_EQEnabled", new object[] { value })); 
            eQEnabled_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_EQEnabled", eQEnabled_)); 
            return eQEnabled_; }
        }
        #endregion

        #region CurrentVisual
        /// <summary>
        /// Write and read are both logged, so the log shows which visual the code chose.
        /// </summary>
        public IITVisual CurrentVisual
        {
            set { AddExecutionStep(new ExecutionStep("set_CurrentVisual", new object[] { value })); 
            currentVisual_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_CurrentVisual", currentVisual_)); 
            return currentVisual_; }
        }
        #endregion

        #region VisualSize
        /// <summary>
        /// Logs the enum value given. No check limits it to defined members.
        /// </summary>
        public ITVisualSize VisualSize
        {
            set { AddExecutionStep(new ExecutionStep("set_VisualSize", new object[] { value })); 
            visualSize_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_VisualSize", visualSize_)); 
            return visualSize_; }
        }
        #endregion

        #region FullScreenVisuals
        /// <summary>
        /// Stored as given; it is independent of VisualsEnabled, and neither setter touches the
        /// other.
        /// </summary>
        public bool FullScreenVisuals
        {
            set { AddExecutionStep(new ExecutionStep("set_FullScreenVisuals", new object[] { value })); 
            fullScreenVisuals_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_FullScreenVisuals", fullScreenVisuals_)); 
            return fullScreenVisuals_; }
        }
        #endregion

        #region VisualsEnabled
        /// <summary>
        /// Logged in both directions like FullScreenVisuals.
        /// </summary>
        public bool VisualsEnabled
        {
            set { AddExecutionStep(new ExecutionStep("set_VisualsEnabled", new object[] { value })); 
            visualsEnabled_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_VisualsEnabled", visualsEnabled_)); 
            return visualsEnabled_; }
        }
        #endregion

        #region CurrentEncoder
        /// <summary>
        /// Assigning an encoder logs it. The Encoders collection is not checked, so any encoder, or
        /// null, is accepted.
        /// </summary>
        public IITEncoder CurrentEncoder
        {
            set { AddExecutionStep(new ExecutionStep("set_CurrentEncoder", new object[] { value })); 
            currentEncoder_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_CurrentEncoder", currentEncoder_)); 
            return currentEncoder_; }
        }
        #endregion

        #region PlayerPosition
        /// <summary>
        /// Any int is stored and logged with no range check, including negatives and values past
        /// the current track's length. The default is zero.
        /// </summary>
        public int PlayerPosition
        {
            set { AddExecutionStep(new ExecutionStep("set_PlayerPosition", new object[] { value })); 
            playerPosition_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_PlayerPosition", playerPosition_)); 
            return playerPosition_; }
        }
        #endregion

        #region PlayerState
        /// <summary>
        /// Unlike PlayerPosition, writes are silent, so the test controls the state the code under
        /// test sees without extra steps. Play, Pause and Stop do not change it.
        /// </summary>
        public ITPlayerState PlayerState
        {
            get { AddExecutionStep(new ExecutionStep("get_PlayerState", playerState_)); 
            return playerState_; }
            set { playerState_ = value; }
        }
        #endregion

        #region Mute
        /// <summary>
        /// Both accessors log, so a test can assert on the exact value muted or unmuted.
        /// </summary>
        public bool Mute
        {
            set { AddExecutionStep(new ExecutionStep("set_Mute", new object[] { value })); 
            mute_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_Mute", mute_)); 
            return mute_; }
        }
        #endregion

        #region SoundVolume
        /// <summary>
        /// Stores any int without clamping and raises no OnSoundVolumeChangedEvent; a test that
        /// wants subscribers notified calls RaiseOnSoundVolumeChangedEvent separately.
        /// </summary>
        public int SoundVolume
        {
            set { AddExecutionStep(new ExecutionStep("set_SoundVolume", new object[] { value })); 
            soundVolume_ = value; }
            get { AddExecutionStep(new ExecutionStep("get_SoundVolume", soundVolume_)); 
            return soundVolume_; }
        }
        #endregion

        #region Windows
        /// <summary>
        /// Returns the seeded window collection or null; only the read is logged.
        /// </summary>
        public IITWindowCollection Windows
        {
            get { AddExecutionStep(new ExecutionStep("get_Windows", windows_)); 
            return windows_; }
            set { windows_ = value; }
        }
        #endregion

        #region Visuals
        /// <summary>
        /// Seed-and-log pattern; the mock builds no collection itself.
        /// </summary>
        public IITVisualCollection Visuals
        {
            get { AddExecutionStep(new ExecutionStep("get_Visuals", visuals_)); 
            return visuals_; }
            set { visuals_ = value; }
        }
        #endregion

        #region EQPresets
        /// <summary>
        /// Unaffected by CreateEQPreset, which neither adds to this collection nor replaces it.
        /// </summary>
        public IITEQPresetCollection EQPresets
        {
            get { AddExecutionStep(new ExecutionStep("get_EQPresets", eQPresets_)); 
            return eQPresets_; }
            set { eQPresets_ = value; }
        }
        #endregion

        #region Encoders
        /// <summary>
        /// Returns the seeded encoder collection, logged on each read.
        /// </summary>
        public IITEncoderCollection Encoders
        {
            get { AddExecutionStep(new ExecutionStep("get_Encoders", encoders_)); 
            return encoders_; }
            set { encoders_ = value; }
        }
        #endregion

        #region Sources
        /// <summary>
        /// The last seeded collection property; the read is logged and the setter is silent.
        /// </summary>
        public IITSourceCollection Sources
        {
            get { AddExecutionStep(new ExecutionStep("get_Sources", sources_)); 
            return sources_; }
            set { sources_ = value; }
        }
        #endregion

        #region OnDatabaseChangedEvent
        /// <summary>
        /// Subscribers are kept in a private event so that only this class can invoke them. The
        /// public event's accessors just add to and remove from it.
        /// </summary>
        private event _IiTunesEvents_OnDatabaseChangedEventEventHandler OnDatabaseChangedEvent_;
        public event _IiTunesEvents_OnDatabaseChangedEventEventHandler OnDatabaseChangedEvent
        {
            add { OnDatabaseChangedEvent_ += value; }
            remove { OnDatabaseChangedEvent_ -= value; }
        }

        /// <summary>
        /// Tests call this to simulate a database change. With no subscribers it does nothing.
        /// Handlers run on the caller's thread before it returns, and no step is logged.
        /// </summary>
        public void RaiseOnDatabaseChangedEvent(object deletedObjectIDs, object changedObjectIDs)
        {
            if (OnDatabaseChangedEvent_ != null) OnDatabaseChangedEvent_(deletedObjectIDs, changedObjectIDs);
        }
        #endregion

        #region OnPlayerPlayEvent
        private event _IiTunesEvents_OnPlayerPlayEventEventHandler OnPlayerPlayEvent_;
        public event _IiTunesEvents_OnPlayerPlayEventEventHandler OnPlayerPlayEvent
        {
            add { OnPlayerPlayEvent_ += value; }
            remove { OnPlayerPlayEvent_ -= value; }
        }

        /// <summary>
        /// Passes the track object as given to every subscribed handler, in subscription order.
        /// </summary>
        public void RaiseOnPlayerPlayEvent(object iTrack)
        {
            if (OnPlayerPlayEvent_ != null) OnPlayerPlayEvent_(iTrack);
        }
        #endregion

        #region OnPlayerStopEvent
        private event _IiTunesEvents_OnPlayerStopEventEventHandler OnPlayerStopEvent_;
        public event _IiTunesEvents_OnPlayerStopEventEventHandler OnPlayerStopEvent
        {
            add { OnPlayerStopEvent_ += value; }
            remove { OnPlayerStopEvent_ -= value; }
        }

        /// <summary>
        /// Simulates the player stopping; the mock's fields are not updated.
        /// </summary>
        public void RaiseOnPlayerStopEvent(object iTrack)
        {
            if (OnPlayerStopEvent_ != null) OnPlayerStopEvent_(iTrack);
        }
        #endregion

        #region OnPlayerPlayingTrackChangedEvent
        private event _IiTunesEvents_OnPlayerPlayingTrackChangedEventEventHandler OnPlayerPlayingTrackChangedEvent_;
        public event _IiTunesEvents_OnPlayerPlayingTrackChangedEventEventHandler OnPlayerPlayingTrackChangedEvent
        {
            add { OnPlayerPlayingTrackChangedEvent_ += value; }
            remove { OnPlayerPlayingTrackChangedEvent_ -= value; }
        }

        /// <summary>
        /// Subscribers receive the track argument, but currentTrack_ is left alone, so tests should
        /// seed CurrentTrack too if handlers read it.
        /// </summary>
        public void RaiseOnPlayerPlayingTrackChangedEvent(object iTrack)
        {
            if (OnPlayerPlayingTrackChangedEvent_ != null) OnPlayerPlayingTrackChangedEvent_(iTrack);
        }
        #endregion

        #region OnUserInterfaceEnabledEvent
        private event _IiTunesEvents_OnUserInterfaceEnabledEventEventHandler OnUserInterfaceEnabledEvent_;
        public event _IiTunesEvents_OnUserInterfaceEnabledEventEventHandler OnUserInterfaceEnabledEvent
        {
            add { OnUserInterfaceEnabledEvent_ += value; }
            remove { OnUserInterfaceEnabledEvent_ -= value; }
        }

        /// <summary>
        /// Takes no arguments, like its handler type; with no subscribers the call does nothing.
        /// </summary>
        public void RaiseOnUserInterfaceEnabledEvent()
        {
            if (OnUserInterfaceEnabledEvent_ != null) OnUserInterfaceEnabledEvent_();
        }
        #endregion

        #region OnCOMCallsDisabledEvent
        private event _IiTunesEvents_OnCOMCallsDisabledEventEventHandler OnCOMCallsDisabledEvent_;
        public event _IiTunesEvents_OnCOMCallsDisabledEventEventHandler OnCOMCallsDisabledEvent
        {
            add { OnCOMCallsDisabledEvent_ += value; }
            remove { OnCOMCallsDisabledEvent_ -= value; }
        }

        /// <summary>
        /// The reason value is passed to handlers as given.
        /// </summary>
        public void RaiseOnCOMCallsDisabledEvent(ITCOMDisabledReason reason)
        {
            if (OnCOMCallsDisabledEvent_ != null) OnCOMCallsDisabledEvent_(reason);
        }
        #endregion

        #region OnCOMCallsEnabledEvent
        private event _IiTunesEvents_OnCOMCallsEnabledEventEventHandler OnCOMCallsEnabledEvent_;
        public event _IiTunesEvents_OnCOMCallsEnabledEventEventHandler OnCOMCallsEnabledEvent
        {
            add { OnCOMCallsEnabledEvent_ += value; }
            remove { OnCOMCallsEnabledEvent_ -= value; }
        }

        /// <summary>
        /// Like the disabled event, this changes no field; it only calls subscribers.
        /// </summary>
        public void RaiseOnCOMCallsEnabledEvent()
        {
            if (OnCOMCallsEnabledEvent_ != null) OnCOMCallsEnabledEvent_();
        }
        #endregion

        #region OnQuittingEvent
        private event _IiTunesEvents_OnQuittingEventEventHandler OnQuittingEvent_;
        public event _IiTunesEvents_OnQuittingEventEventHandler OnQuittingEvent
        {
            add { OnQuittingEvent_ += value; }
            remove { OnQuittingEvent_ -= value; }
        }

        /// <summary>
        /// Raising this does not call Quit or its callback.
        /// </summary>
        public void RaiseOnQuittingEvent()
        {
            if (OnQuittingEvent_ != null) OnQuittingEvent_();
        }
        #endregion

        #region OnAboutToPromptUserToQuitEvent
        private event _IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler OnAboutToPromptUserToQuitEvent_;
        public event _IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler OnAboutToPromptUserToQuitEvent
        {
            add { OnAboutToPromptUserToQuitEvent_ += value; }
            remove { OnAboutToPromptUserToQuitEvent_ -= value; }
        }

        /// <summary>
        /// Another argument-free event, fired only when a test calls this method.
        /// </summary>
        public void RaiseOnAboutToPromptUserToQuitEvent()
        {
            if (OnAboutToPromptUserToQuitEvent_ != null) OnAboutToPromptUserToQuitEvent_();
        }
        #endregion

        #region OnSoundVolumeChangedEvent
        private event _IiTunesEvents_OnSoundVolumeChangedEventEventHandler OnSoundVolumeChangedEvent_;
        public event _IiTunesEvents_OnSoundVolumeChangedEventEventHandler OnSoundVolumeChangedEvent
        {
            add { OnSoundVolumeChangedEvent_ += value; }
            remove { OnSoundVolumeChangedEvent_ -= value; }
        }

        /// <summary>
        /// newVolume goes to handlers only and is not written to soundVolume_, so a later
        /// SoundVolume read still returns the seeded value.
        /// </summary>
        public void RaiseOnSoundVolumeChangedEvent(int newVolume)
        {
            if (OnSoundVolumeChangedEvent_ != null) OnSoundVolumeChangedEvent_(newVolume);
        }
        #endregion

    }
}

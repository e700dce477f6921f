/*
 * Provides a scripted iTunes URL track for tests: reads of most track properties, writes to a
 * subset of them, and calls to the four callback-backed methods are appended as named execution
 * steps through the inherited AddExecutionStep, so a test can assert on exactly what a caller
 * touched and in what order. Property values live in plain backing fields that tests preload
 * through the setters. GetITObjectIDs, Delete, Play and AddArtworkFromFile forward to optional
 * delegates assigned through write-only callback properties, and fall back to zeros, null or
 * nothing when none is set. The remaining text, shuffle, bookmark and podcast-feed members are
 * inert and never logged.
 */
using Calbelia.Testing;
using iTunesLib;

namespace Calbelia.StreamPoint.Source.Music.Engine.iTunes
{
    /// <summary>
    /// Each instance keeps its own field values and callbacks, and logs only through the inherited
    /// AddExecutionStep; no state is shared between instances.
    /// </summary>
    public class MockITURLTrack : AbstractMock, IITURLTrack
    {
        /// <summary>
        /// Whatever the delegate returns is both logged and handed back to the caller of
        /// AddArtworkFromFile unchanged.
        /// </summary>
        public delegate IITArtwork AddArtworkFromFileStringDelegate(string filePath);
        public delegate void DeleteDelegate();
        /// <summary>
        /// The callee must assign all four out parameters, and those four values become both the
        /// caller's results and the logged step's arguments.
        /// </summary>
        public delegate void GetITObjectIDsIntIntIntIntDelegate(out int sourceID, out int playlistID, out int trackID, out int databaseID);
        public delegate void PlayDelegate();

        /// <summary>
        /// These identity fields back the trackID, playlistID, sourceID and TrackDatabaseID
        /// properties only; GetITObjectIDs never reads them, so setting trackID to 5 still leaves
        /// GetITObjectIDs returning 0 unless its callback says otherwise.
        /// </summary>
        private int trackDatabaseID_ = 0;
        private int trackID_ = 0;
        private int playlistID_ = 0;
        private int sourceID_ = 0;
        private int index_ = 0;
        /// <summary>
        /// String fields without an initializer start as null, so reading an unassigned string
        /// property returns null and logs null as the step's value.
        /// </summary>
        private string name_;
        private IITArtworkCollection artwork_ = null;
        private int year_ = 0;
        private int volumeAdjustment_ = 0;
        private int trackNumber_ = 0;
        private int trackCount_ = 0;
        private string time_;
        private int start_ = 0;
        private int size_ = 0;
        private int sampleRate_ = 0;
        private int rating_ = 0;
        private int playOrderIndex_ = 0;
        /// <summary>
        /// DateTime fields start at default(DateTime), which is DateTime.MinValue, until a test
        /// assigns them.
        /// </summary>
        private System.DateTime playedDate_;
        private int playedCount_ = 0;
        private System.DateTime modificationDate_;
        private string kindAsString_;
        private string grouping_;
        private string genre_;
        private int finish_ = 0;
        private string eQ_;
        private bool enabled_ = false;
        private int duration_ = 0;
        private int discNumber_ = 0;
        private int discCount_ = 0;
        private System.DateTime dateAdded_;
        private string composer_;
        private bool compilation_ = false;
        private string comment_;
        private int bPM_ = 0;
        private int bitRate_ = 0;
        private string artist_;
        private string album_;
        private IITPlaylist playlist_ = null;
        /// <summary>
        /// Left unassigned, kind_ holds the enum's zero value.
        /// </summary>
        private ITTrackKind kind_;
        private string uRL_;
        private bool podcast_ = false;

        // methods
        private GetITObjectIDsIntIntIntIntDelegate getITObjectIDsIntIntIntIntCallBack_ = null;
        private DeleteDelegate deleteCallBack_ = null;
        private PlayDelegate playCallBack_ = null;
        private AddArtworkFromFileStringDelegate addArtworkFromFileStringCallBack_ = null;

        /// <summary>
        /// Write-only: assigning replaces any earlier callback, and assigning null puts
        /// GetITObjectIDs back to returning four zeros.
        /// </summary>
        public GetITObjectIDsIntIntIntIntDelegate GetITObjectIDsIntIntIntIntCallBack
        {
            set
            {
                this.getITObjectIDsIntIntIntIntCallBack_ = value;
            }
        }
        public void GetITObjectIDs(out int sourceID, out int playlistID, out int trackID, out int databaseID)
        {
            // C# requires out parameters to be assigned on every path, and zeroing them first
            // gives the no-callback case its result of 0, 0, 0, 0; when a callback is set it must
            // overwrite all four anyway.
            sourceID = 0;
            playlistID = 0;
            trackID = 0;
            databaseID = 0;
            if (this.getITObjectIDsIntIntIntIntCallBack_ != null)
            {
                this.getITObjectIDsIntIntIntIntCallBack_(out sourceID, out playlistID, out trackID, out databaseID);
            }
            // The step is logged after the callback, so it records the values actually returned: a
            // callback producing 1, 2, 3, 4 yields a GetITObjectIDs step with arguments 1, 2, 3,
            // 4.
            AddExecutionStep(new ExecutionStep("GetITObjectIDs", sourceID, playlistID, trackID, databaseID));
        }

        // properties

        public int TrackDatabaseID
        {
            get
            {
                // Every read is logged with the value returned, so two reads produce two separate
                // steps.
                AddExecutionStep(new ExecutionStep("get_TrackDatabaseID", trackDatabaseID_));
                return trackDatabaseID_;
            }
            set
            {
                // This setter does not log, so a test can arrange the value without adding a step;
                // only reads show up in the record.
                trackDatabaseID_ = value;
            }
        }

        public int trackID
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_trackID", trackID_));
                return trackID_;
            }
            set
            {
                trackID_ = value;
            }
        }

        public int playlistID
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_playlistID", playlistID_));
                return playlistID_;
            }
            set
            {
                playlistID_ = value;
            }
        }

        public int sourceID
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_sourceID", sourceID_));
                return sourceID_;
            }
            set
            {
                sourceID_ = value;
            }
        }

        public int Index
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Index", index_));
                return index_;
            }
            set
            {
                index_ = value;
            }
        }

        public string Name
        {
            set
            {
                // The write is logged before the field changes, with the new value; assigning the
                // same name twice produces two steps, since duplicates are not collapsed.
                AddExecutionStep(new ExecutionStep("set_Name", value));
                name_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Name", name_));
                return name_;
            }
        }

        // methods

        public DeleteDelegate DeleteCallBack
        {
            set
            {
                this.deleteCallBack_ = value;
            }
        }
        public void Delete()
        {
            // The callback runs before the step is logged, so any steps it causes on this mock
            // appear first, and if it throws, no Delete step is recorded at all.
            if (this.deleteCallBack_ != null)
            {
                this.deleteCallBack_();
            }
            AddExecutionStep(new ExecutionStep("Delete"));
        }
        public PlayDelegate PlayCallBack
        {
            set
            {
                this.playCallBack_ = value;
            }
        }
        public void Play()
        {
            // Same ordering as Delete: callback first, then the Play step, which is skipped if the
            // callback throws.
            if (this.playCallBack_ != null)
            {
                this.playCallBack_();
            }
            AddExecutionStep(new ExecutionStep("Play"));
        }
        public AddArtworkFromFileStringDelegate AddArtworkFromFileStringCallBack
        {
            set
            {
                this.addArtworkFromFileStringCallBack_ = value;
            }
        }
        public IITArtwork AddArtworkFromFile(string filePath)
        {
            // Without a callback the result is null; filePath, including a null one, is passed to
            // the callback as given.
            IITArtwork result = (this.addArtworkFromFileStringCallBack_ == null) ? null : this.addArtworkFromFileStringCallBack_(filePath);
            // Unlike the other steps, the argument is wrapped in an object array with the result
            // passed separately, and the result is logged even when it is null.
            AddExecutionStep(new ExecutionStep("AddArtworkFromFile", new object[] { filePath }, result));
            return result;
        }

        // properties

        public IITArtworkCollection Artwork
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Artwork", artwork_));
                return artwork_;
            }
            set
            {
                // Set silently, so preloading an artwork collection leaves no trace in the log.
                artwork_ = value;
            }
        }

        public int Year
        {
            set
            {
                // From here on, properties with a logging setter record both writes and reads,
                // letting a test check that a value was written and what it was.
                AddExecutionStep(new ExecutionStep("set_Year", value));
                year_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Year", year_));
                return year_;
            }
        }

        public int VolumeAdjustment
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_VolumeAdjustment", value));
                volumeAdjustment_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_VolumeAdjustment", volumeAdjustment_));
                return volumeAdjustment_;
            }
        }

        public int TrackNumber
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_TrackNumber", value));
                trackNumber_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_TrackNumber", trackNumber_));
                return trackNumber_;
            }
        }

        public int TrackCount
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_TrackCount", value));
                trackCount_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_TrackCount", trackCount_));
                return trackCount_;
            }
        }

        public string Time
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Time", time_));
                return time_;
            }
            set
            {
                // Time is assigned silently; only reads are logged.
                time_ = value;
            }
        }

        public int Start
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Start", value));
                // Any int is stored as given; Start and Finish are not checked against each other.
                start_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Start", start_));
                return start_;
            }
        }

        public int Size
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Size", size_));
                return size_;
            }
            set
            {
                // Size, SampleRate, PlayOrderIndex, ModificationDate, KindAsString, Duration,
                // DateAdded and BitRate follow the same silent-setter pattern as Time.
                size_ = value;
            }
        }

        public int SampleRate
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_SampleRate", sampleRate_));
                return sampleRate_;
            }
            set
            {
                sampleRate_ = value;
            }
        }

        public int Rating
        {
            set
            {
                // Any int, including negatives or values above any rating scale, is stored and
                // logged unchanged.
                AddExecutionStep(new ExecutionStep("set_Rating", value));
                rating_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Rating", rating_));
                return rating_;
            }
        }

        public int PlayOrderIndex
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_PlayOrderIndex", playOrderIndex_));
                return playOrderIndex_;
            }
            set
            {
                playOrderIndex_ = value;
            }
        }

        public System.DateTime PlayedDate
        {
            set
            {
                // The logged value is the DateTime itself, so comparisons in tests depend on
                // DateTime equality.
                AddExecutionStep(new ExecutionStep("set_PlayedDate", value));
                playedDate_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_PlayedDate", playedDate_));
                return playedDate_;
            }
        }

        public int PlayedCount
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_PlayedCount", value));
                playedCount_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_PlayedCount", playedCount_));
                return playedCount_;
            }
        }

        public System.DateTime ModificationDate
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_ModificationDate", modificationDate_));
                return modificationDate_;
            }
            set
            {
                modificationDate_ = value;
            }
        }

        public string KindAsString
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_KindAsString", kindAsString_));
                return kindAsString_;
            }
            set
            {
                kindAsString_ = value;
            }
        }

        public string Grouping
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Grouping", value));
                grouping_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Grouping", grouping_));
                return grouping_;
            }
        }

        public string Genre
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Genre", value));
                genre_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Genre", genre_));
                return genre_;
            }
        }

        public int Finish
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Finish", value));
                finish_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Finish", finish_));
                return finish_;
            }
        }

        public string EQ
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_EQ", value));
                eQ_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_EQ", eQ_));
                return eQ_;
            }
        }

        public bool Enabled
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Enabled", value));
                // Enabled starts false, so an unset mock reports the track as disabled.
                enabled_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Enabled", enabled_));
                return enabled_;
            }
        }

        public int Duration
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Duration", duration_));
                return duration_;
            }
            set
            {
                duration_ = value;
            }
        }

        public int DiscNumber
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_DiscNumber", value));
                // DiscNumber and DiscCount are stored independently; nothing ties one to the
                // other.
                discNumber_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_DiscNumber", discNumber_));
                return discNumber_;
            }
        }

        public int DiscCount
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_DiscCount", value));
                discCount_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_DiscCount", discCount_));
                return discCount_;
            }
        }

        public System.DateTime DateAdded
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_DateAdded", dateAdded_));
                return dateAdded_;
            }
            set
            {
                dateAdded_ = value;
            }
        }

        public string Composer
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Composer", value));
                composer_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Composer", composer_));
                return composer_;
            }
        }

        public bool Compilation
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Compilation", value));
                compilation_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Compilation", compilation_));
                return compilation_;
            }
        }

        public string Comment
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Comment", value));
                comment_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Comment", comment_));
                return comment_;
            }
        }

        public int BPM
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_BPM", value));
                bPM_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_BPM", bPM_));
                return bPM_;
            }
        }

        public int BitRate
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_BitRate", bitRate_));
                return bitRate_;
            }
            set
            {
                bitRate_ = value;
            }
        }

        public string Artist
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Artist", value));
                artist_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Artist", artist_));
                return artist_;
            }
        }

        public string Album
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Album", value));
                album_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Album", album_));
                return album_;
            }
        }

        public IITPlaylist Playlist
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Playlist", playlist_));
                return playlist_;
            }
            // Playlist starts null and is set silently; the getter logs the reference it returns.
            set
            {
                playlist_ = value;
            }
        }

        public ITTrackKind Kind
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Kind", kind_));
                return kind_;
            }
            // Kind is set silently; an unset mock reports the enum's zero value.
            set
            {
                kind_ = value;
            }
        }

        public string URL
        {
            set
            {
                // URL is logged on both write and read, like the metadata properties above.
                AddExecutionStep(new ExecutionStep("set_URL", value));
                uRL_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_URL", uRL_));
                return uRL_;
            }
        }

        public bool Podcast
        {
            set
            {
                AddExecutionStep(new ExecutionStep("set_Podcast", value));
                // Podcast starts false and is independent of the stub members below, which never
                // consult it.
                podcast_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Podcast", podcast_));
                return podcast_;
            }
        }

        public string Category
        {
            get
            {
                // Always null regardless of earlier writes, and never logged, so tests cannot
                // assert on this property.
                return null;
            }

            // Incoming values are discarded, so a following read still returns null.
            set
            {
            }
        }

        public string Description
        {
            get
            {
                // Same inert behaviour as Category: always null, writes dropped, nothing logged.
                return null;
            }

            set
            {
            }
        }

        public string Lyrics
        {
            get
            {
                // Same inert behaviour as Category.
                return null;
            }

            set
            {
            }
        }

        public string LongDescription
        {
            get
            {
                // Same inert behaviour as Category.
                return null;
            }

            set
            {
            }
        }

        public bool ExcludeFromShuffle
        {
            get
            {
                // Always false, and writes are ignored, so setting true has no visible effect.
                return false;
            }

            set
            {
            }
        }

        public bool RememberBookmark
        {
            get
            {
                // Always false, with writes ignored, like ExcludeFromShuffle.
                return false;
            }

            set
            {
            }
        }

        /// <summary>
        /// Does nothing and records no step; unlike Play or Delete, there is no callback hook to
        /// observe the call.
        /// </summary>
        public void UpdatePodcastFeeds()
        {
        }

        /// <summary>
        /// Does nothing and records no step.
        /// </summary>
        public void UpdatePodcastFeed()
        {
        }

        /// <summary>
        /// Does nothing and records no step.
        /// </summary>
        public void DownloadPodcastEpisode()
        {
        }
    }
}

/*
 * Stands in for a music application in tests. It records each property read and each Dispose call
 * as an execution step in its AbstractMock base, so a test can check which members were used.
 * Property setters only store the value and record nothing, so a test can configure the mock
 * without adding steps.
 */
#region

using System;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class MockMusicApplication : AbstractMock, IMusicApplication
    {
        public delegate void DisposeDelegate();

        private IMusicLibrary library_;
        private IMusicPlayer player_;
        private Version version_;
        private bool available_;
        private String name_;
        private MusicApplicationIds id_;
        /// <summary>
        /// Optional action run at the start of Dispose. It is null by default, in which case
        /// Dispose only records its step.
        /// </summary>
        private DisposeDelegate disposeCallBack_ = null;

        public DisposeDelegate DisposeCallBack
        {
            set { disposeCallBack_ = value; }
        }

        public void Dispose()
        {
            // The callback runs before the step is recorded, so if it throws, no Dispose step is
            // added.
            if (disposeCallBack_ != null)
            {
                disposeCallBack_();
            }

            AddExecutionStep(new ExecutionStep("Dispose"));
        }

        public IMusicLibrary Library
        {
            get
            {
                // Each getter records its step together with the value it is about to return, then
                // returns the field. Player, Version, Available, Name and Id all follow this
                // pattern.
                AddExecutionStep(new ExecutionStep("get_Library", library_));
                return library_;
            }
            set
            {
                library_ = value;
            }
        }

        public IMusicPlayer Player
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Player", player_));
                return player_;
            }
            set
            {
                player_ = value;
            }
        }

        public Version Version
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Version", version_));
                return version_;
            }
            set
            {
                version_ = value;
            }
        }

        public bool Available
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Available", available_));
                return available_;
            }
            set
            {
                available_ = value;
            }
        }

        public String Name
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Name", name_));
                return name_;
            }
            set
            {
                name_ = value;
            }
        }

        public MusicApplicationIds Id
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Id", id_));
                return id_;
            }
            set
            {
                id_ = value;
            }
        }
    }
}

/*
 * Test double for a music file that records reads of its preferred players, enabled flag and type
 * as execution steps in its AbstractMock base. Each read returns whatever the test stored.
 */
#region

using System;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Testing;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class MockMusicFile : AbstractMock, IMusicFile
    {
        private IMusicApplicationIdCollection preferedPlayers_;
        private bool enabled_;
        private string type_;

        public IMusicApplicationIdCollection PreferedPlayers
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_PreferedPlayers", preferedPlayers_));
                return preferedPlayers_;
            }
            set { preferedPlayers_ = value; }
        }

        public bool Enabled
        {
            set
            {
                // Enabled is the only setter here that records a step. It logs the new value
                // before storing it, so a test can check that the code under test changed the
                // flag.
                AddExecutionStep(new ExecutionStep("set_Enabled", new object[] {value}));
                enabled_ = value;
            }
            get
            {
                AddExecutionStep(new ExecutionStep("get_Enabled", enabled_));
                return enabled_;
            }
        }

        public string Type
        {
            get
            {
                AddExecutionStep(new ExecutionStep("get_Type", type_));
                return type_;
            }
            set { type_ = value; }
        }
    }
}

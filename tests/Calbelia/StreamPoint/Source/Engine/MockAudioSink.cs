/*
 * Stands in for an IAudioSink in tests. Every property keeps its value in a private field, and
 * each read records an execution step carrying the current value through AddExecutionStep
 * inherited from AbstractMock. Only Mute and Level record their writes, with the new value
 * recorded before the field changes. The other setters only store, so a test can arrange them
 * without adding steps.
 */
using Calbelia.StreamPoint.Source.Core;
using Calbelia.Testing;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Source.Engine
{
	public class MockAudioSink : AbstractMock, IAudioSink
	{
		private string volumeName_ = default(string);
		private bool mute_ = default(bool);
		private bool canChange_ = default(bool);
		private int level_ = default(int);
		private int maximum_ = default(int);
		private IMixer mixer_ = default(IMixer);

		#region IAudioSink Members

		public string VolumeName
		{
			// Writing VolumeName adds no step, so only reads by the code under test show up in the
			// record.
			set { volumeName_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_VolumeName", volumeName_));
				return volumeName_;
			}
		}

		public bool Mute
		{
			set
			{
				AddExecutionStep(new ExecutionStep("set_Mute", new object[] { value }));
				mute_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Mute", mute_));
				return mute_;
			}
		}

		public bool CanChange
		{
			set { canChange_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_CanChange", canChange_));
				return canChange_;
			}
		}

		public int Level
		{
			set
			{
				AddExecutionStep(new ExecutionStep("set_Level", new object[] { value }));
				level_ = value;
			}
			get
			{
				AddExecutionStep(new ExecutionStep("get_Level", level_));
				return level_;
			}
		}

		public int Maximum
		{
			set { maximum_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_Maximum", maximum_));
				return maximum_;
			}
		}

		public IMixer Mixer
		{
			set { mixer_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_Mixer", mixer_));
				return mixer_;
			}
		}

		private string friendlyName_ = default(string);
		public string FriendlyName
		{
			set { friendlyName_ = value; }
			get
			{
				AddExecutionStep(new ExecutionStep("get_FriendlyName", friendlyName_));
				return friendlyName_;
			}
		}

		#endregion

	}

}

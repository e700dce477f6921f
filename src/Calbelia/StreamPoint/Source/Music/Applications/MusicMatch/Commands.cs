namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>Commands of Musicmatch's remote object that need no answer.</summary>
	public sealed class Commands
	{
		private Commands() {}

		public const int Play = 100;
		public const int Pause = 101;
		public const int Stop = 102;
		public const int Forward = 103;
		public const int Rewind = 104;
		/// <summary>Data: the file to play.</summary>
		public const int PlayTrack = 105;
		/// <summary>Data: the station to play.</summary>
		public const int PlayRadio = 106;
		/// <summary>Data: 0 to 100.</summary>
		public const int Volume = 107;
		/// <summary>Toggles.</summary>
		public const int Mute = 108;
		/// <summary>Data: the index of the mixer in the GetMixers list.</summary>
		public const int SetOutputMixer = 109;
	}

	/// <summary>Questions to Musicmatch's remote object, answered with text.</summary>
	public sealed class Queries
	{
		private Queries() {}

		/// <summary>The output mixers, separated by ';'.</summary>
		public const int GetMixers = 200;
		public const int GetVolume = 201;
		/// <summary>Data: "saved" for the user's stations. The radio stations as XML.</summary>
		public const int GetRadios = 206;
	}

	/// <summary>What the program tells its registered window by itself (the LParam of the message).</summary>
	public sealed class Notifications
	{
		private Notifications() {}

		public const int Playing = 300;
		public const int Paused = 301;
		public const int Stopped = 302;
		public const int Finished = 303;
		/// <summary>Data: the error message.</summary>
		public const int Error = 304;
		/// <summary>Data: duration;remaining seconds;artist;genre.</summary>
		public const int Streaming = 305;
		public const int Closed = 306;
	}
}

namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region File type string definitions

    /// <summary>
    /// Upper-case labels for the audio file types the music source knows.
    /// </summary>
    public class FileTypes
    {
        public const string MP3  = "MP3"; // MPEG Layer-3
        public const string WMA  = "WMA"; // Windows Media Audio
        public const string WAV  = "WAV"; // Waveform Audio
        public const string OGG  = "OGG"; // OGG Vorbis
        public const string FLAC = "FLAC"; // Free Lossless Audio Codec
        public const string M4A  = "M4A"; // Apple codec
        public const string M4P  = "M4P"; // Apple codec (DRM-protected tracks)
    }

    #endregion
}

using System;
using System.IO;

using Calbelia.StreamPoint.DirectShow;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    /// <summary>
    /// SoundTester plays a short audio file to the specified audio output so that the user can hear 
    /// whether the audio output works.
    /// </summary>
    public class SoundTester : Disposable, ISoundTester
    {
        #region Class attributes


        #endregion Class attributes

        #region Instance attributes

        private AudioPlayback m_audioPlayback;
        private ISoundController m_soundController;

        #endregion Instance attributes


        /// <summary>
        /// Initializes a new instance of the <see cref="SoundTester"/> class.
        /// </summary>
        public SoundTester(Calbelia.StreamPoint.Source.Engine.ISoundController soundController)
        {
            m_audioPlayback = new AudioPlayback();            
            m_audioPlayback.Finished += new EventHandler(OnAudioPlayback_Finished);
            m_soundController = soundController;
        }


        /// <summary>
        /// Play a sound file to the specified audio output
        /// </summary>
        /// <param name="audioOutput">the specfied audio output</param>
        public void Play(IAudioOutput audioOutput)
        {
            string fileName = GetTestMusicFile();
            Play(fileName, audioOutput);
        }


        /// <summary>
        /// Play the sound file depended by the url to the specified audio output
        /// </summary>
        /// <param name="url">audio configuration file url</param>
        /// <param name="audioOutput">the specfied audio output</param>
        public void Play(string url, IAudioOutput audioOutput)
        {

            try
            {
                // Normal playback is suspended first and resumed by the Finished handler.
                m_soundController.SuspendPlay();
                // If the output device is unavailable, Finished never fires, so normal playback
                // is resumed in the catch block.
                m_audioPlayback.Play(url, audioOutput.AudioSink.FriendlyName);
            }
            catch (AudioPlaybackDeviceNotAvailableException)
            {
                m_soundController.ResumePlay();
            }
        }

        /// <summary>
        /// Release all resource 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base class Dispose is not called here.
            DisposePlayer();
        }


        /// <summary>
        /// Get audio configuration file to notify the specfied sound output
        /// </summary>
        /// <returns>the path of audio configuration file </returns>
        private string GetTestMusicFile()
        {
            // A missing test sound file is created in the configuration folder, otherwise the
            // first match is used.
            string[] file = Directory.GetFiles( Calbelia.StreamPoint.Core.Configuration.RootConfigurationFolderPath, Resources.TestSoundFileName);                      
            string filePath = string.Empty;
            if (file.GetLength(0) == 0)
            {
                filePath = Resources.CreateAndReturnTestSoundFileName(Calbelia.StreamPoint.Core.Configuration.RootConfigurationFolderPath);
            }
            else
            {
                filePath = file[0];
            }
            return filePath;
        }


        private string ParseFileType(string filePath)
        {
            // For "a.wav" this returns "WAV"; a file without an extension makes Substring throw.
            return (new FileInfo(filePath)).Extension.Substring(1).ToUpper();
        }


        /// <summary>
        /// Release the audio player
        /// </summary>
        private void DisposePlayer()
        {
            if (m_audioPlayback != null)
            {
                // The handler is detached before disposal so a late Finished event cannot resume
                // playback on a disposed tester.
                m_audioPlayback.Finished -= new EventHandler(OnAudioPlayback_Finished);
                m_audioPlayback.Dispose();
                m_audioPlayback = null;
            }
        }


        /// <summary>
        /// Resume the play on playing.
        /// </summary>
        private void OnAudioPlayback_Finished(object sender, EventArgs e)
        {
            m_soundController.ResumePlay();
        }
    }
}

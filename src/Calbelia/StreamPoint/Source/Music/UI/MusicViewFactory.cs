/*
 * Builds the music source's setup and settings views from a string id. The constructor fetches the
 * music component, sound controller and configuration once, and Make passes them, or one entry
 * from the music applications, to each view it creates.
 */
namespace Calbelia.StreamPoint.Source.Music.UI
{
	using System;

	using Calbelia.Diagnostics.DesignByContract;

	using Calbelia.StreamPoint.Core;
	using Calbelia.StreamPoint.Core.UI;
	using Calbelia.StreamPoint.Source.Music.Applications.Core;
	using Calbelia.StreamPoint.Source.Music.Engine;
	using Calbelia.StreamPoint.Source.Engine;

	public class MusicViewFactory : ViewFactory
	{
		IMusic m_musicComponent;
		ISoundController m_soundController;	
		IStreamPointConfiguration m_streamPointConfiguration;

		public MusicViewFactory(IStreamPoint streamPoint) : base(streamPoint)
		{
			// The keys "Music" and "Engine" must match source names in the stream point's Sources
			// collection.
			m_musicComponent = m_streamPoint.Sources["Music"] as IMusic;
			m_soundController = (m_streamPoint.Sources["Engine"] as IEngine).SoundController;
			m_streamPointConfiguration = m_streamPoint.Configuration;

			// These checks run only after all three lookups, so every view built by Make gets the
			// dependencies exactly as fetched here.
			Require.IsNotNull(m_musicComponent);
			Require.IsNotNull(m_soundController);
			Require.IsNotNull(m_streamPointConfiguration);
		}

		#region ViewFactory Methods

		public override Calbelia.StreamPoint.Core.UI.ViewBase Make(string viewId)
		{
			// Ids are compared exactly and case-sensitively, so callers must use the spellings in
			// these case labels as they stand.
			switch (viewId)
			{
				case "MusicLibrarySteup":
					return new LibrarySetupView(m_musicComponent, m_soundController);
				case "WindowsMediaPlayerSetup":
					// Each application setup view receives one Applications entry, chosen by its
					// MusicApplicationIds key, instead of the whole music component.
					return new WindowsMediaPlayerSetupView(m_musicComponent.Applications[MusicApplicationIds.WMP]);
				case "iTunestSetup":					
					return new ITunesSetupView(m_musicComponent.Applications[MusicApplicationIds.iTunes]);
				case "MusicmatchSetup":
					return new MusicmatchSetupView(m_musicComponent.Applications[MusicApplicationIds.MusicMatch]);
				case "FileSystemSetup":
					return new FileSystemSetupView(m_musicComponent.Applications[MusicApplicationIds.FileSystem]);
				case "LibraryUpdateSetup":
					return new LibraryUpdateSetupView(m_streamPointConfiguration, m_musicComponent);
				case "AudioOutputSetup":
                    return new AudioOutputSetupView(m_musicComponent, m_soundController);
                case "MusicLibrarySettings":
                    return new MusicLibraryConfigurationView(m_musicComponent, m_streamPointConfiguration, m_soundController);
				default:
					// Any id without a case ends here, null included, and the id itself becomes
					// the exception message.
					throw new NotSupportedException(viewId);
			}
		}

		#endregion
	}
}

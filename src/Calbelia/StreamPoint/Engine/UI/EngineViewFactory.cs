/*
 * Turns a view id into a newly built view for the engine's setup wizard and settings pages,
 * passing the settings views configuration taken from the IStreamPoint held by the base
 * ViewFactory; an unknown id throws NotSupportedException.
 */
namespace Calbelia.StreamPoint.Engine.UI
{
	using System;
	using	Calbelia.StreamPoint.Core;
	using	Calbelia.StreamPoint.Core.UI;
	using	Calbelia.StreamPoint.Device.MediaRemote;
	using	Calbelia.StreamPoint.Source.Music.Applications;
	using	Calbelia.StreamPoint.Source.Music.Engine;
	
	public class EngineViewFactory : ViewFactory
	{
		public EngineViewFactory(IStreamPoint streamPoint) : 
			base(streamPoint)
		{
		}
		
		public override ViewBase Make(string viewId)
		{
			switch (viewId)
			{
				case "WelcomeSteup" :
					return new WelcomeSetupView();
					
				case "FinalSetup" :
					return new FinalSetupView();
					
				case "AboutStreamPointSettings" :
					return new AboutStreamPointConfigurationView(	m_streamPoint.Configuration,
																	m_streamPoint.UpdateCoordinator);

				case	"AdvancedSettings"	:
					{
						// Both arguments are cast with as, so a configuration or Music source of
						// another type reaches AdvancedConfigurationView as null.
						MediaRemoteDeviceConfiguration mediaRemoteConfiguration = m_streamPoint.MediaRemoteConfiguration as MediaRemoteDeviceConfiguration;
						return new AdvancedConfigurationView(m_streamPoint.Sources["Music"] as IMusic,
																mediaRemoteConfiguration);
					}
					
				default 					:
					throw new NotSupportedException(viewId);
			}
		}
	}
}

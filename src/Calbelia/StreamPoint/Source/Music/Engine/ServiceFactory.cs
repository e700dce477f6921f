/*
 * Builds music application objects and the list of supported music files from the configuration
 * held by a configuration factory. Each configured application is created by type name, and any
 * that cannot be created is logged and left out.
 */
using System;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class ServiceFactory
	{
		[NonSerialized] static private Log Log = new Log();

		IConfigurationFactory m_configurationFactory;
		IMusic				  m_music;

		public ServiceFactory(IConfigurationFactory configurationFactory,
			                  IMusic music)
		{
			m_configurationFactory = configurationFactory;
			m_music                = music;
		}

		public IMusicApplicationCollection Applications
		{
			get 
			{
				// A new collection is built on each read, so every access runs the instantiation
				// again.
				IMusicApplicationCollection applications = new MusicApplicationCollection();

				foreach (IApplicationConfiguration applicationConfiguration in m_configurationFactory.Configuration.ApplicationConfigurations)
				{
					// The type name is the configuration Id with "Application" appended. The new
					// object gets the configuration and the music object as its two constructor
					// arguments.
					string[] applicationTypes = new string[] { applicationConfiguration.Id + "Application" };
					IMusicApplication application = new Instantiator().Instantiate(applicationTypes, new object[2]{applicationConfiguration, m_music}) as IMusicApplication;

					// This is null when the created object is not an IMusicApplication; it is
					// logged and skipped so the other applications still load.
					if (application == null)
					{
						Log.DoLog("Application '" + applicationConfiguration.Id + "' cannot be used, apparently it is not installed");
						continue;
					}

					applications.Add(applicationConfiguration.Id, application);
				}
				return applications;
			}
		}
		
		public IMusicFileCollection SupportedFiles
		{
			get 
			{
				return new MusicFileCollection(m_configurationFactory.Configuration.MusicFileConfigurations);
			}
		}

	}
}

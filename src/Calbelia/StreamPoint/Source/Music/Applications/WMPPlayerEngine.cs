/*
 * Hands out the player engine through the remoting Client, by CreateObject or GetObject. Each call
 * can return the engine typed as IWMPPlayerEngine, or take an EventHandler and return the
 * Client.Connection instead.
 */
using System;
using System.Runtime.Remoting;

using Calbelia.Runtime.Remoting;
using Calbelia.Runtime.Remoting.Configuration;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Source.Music.Applications
{
    public class WMPPlayerEngine
    {
		public const string ExecutableName = "Streampoint.WMPServer.exe";
	
        public static IWMPPlayerEngine Create()
        {
            // The cast throws InvalidCastException if the returned object does not implement
            // IWMPPlayerEngine.
            return (IWMPPlayerEngine)Client.CreateObject(ServiceTypes.WMPPlayerEngine);
        }

        public static IWMPPlayerEngine Get()
        {
            return (IWMPPlayerEngine)Client.GetObject(ServiceTypes.WMPPlayerEngine);
        }

        public static Client.Connection Create(EventHandler onObject)
        {
            return Client.CreateObject(ServiceTypes.WMPPlayerEngine, onObject);
        }

        public static Client.Connection Get(EventHandler onObject)
        {
            return Client.GetObject(ServiceTypes.WMPPlayerEngine, onObject);
        }
    }

    public class ServiceTypes
    {
        public static IServiceType WMPPlayerEngine
        {
            get
            {
                // A new LocalServiceType is built on every read, so each caller receives a
                // distinct instance.
                return new LocalServiceType(typeof(IWMPPlayerEngine));
            }
        }
    }
}

/*
 * Static helpers that obtain an IStreamPointEngine through Client, all keyed on a LocalServiceType
 * built from the interface type.
 */
using System;
using Calbelia.Runtime.Remoting;
using Calbelia.Runtime.Remoting.Configuration;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint
{
    public class StreamPointEngine
    {
        #region Properties

        /// <summary>
        /// Builds a fresh LocalServiceType on every read, so no instance is shared between calls.
        /// </summary>
        public static IServiceType ServiceType { get { return new LocalServiceType(typeof(IStreamPointEngine)); } }

        /// <summary>
        /// Nothing is cached here: each read calls Client.CreateObject, exactly as Create() does.
        /// </summary>
        public static IStreamPointEngine Instance { get { return (IStreamPointEngine)Client.CreateObject(ServiceType); } }

        #endregion

        #region Methods

        public static IStreamPointEngine Create()
        {
            return (IStreamPointEngine)Client.CreateObject(ServiceType);
        }

        public static IStreamPointEngine Get()
        {
            return (IStreamPointEngine)Client.GetObject(ServiceType);
        }

        /// <summary>
        /// The callback overloads return the Client.Connection instead of a cast engine, passing
        /// onObject on to Client.
        /// </summary>
        public static Client.Connection Create(EventHandler onObject)
        {
            return Client.CreateObject(ServiceType, onObject);
        }

        public static Client.Connection Get(EventHandler onObject)
        {
            return Client.GetObject(ServiceType, onObject);
        }

        #endregion
    }
}

/*
 * Creates an object from a list of candidate class names, trying each in turn and returning the
 * first one that can be built. Each name is resolved as a type in the namespace of Component,
 * inside the assembly that defines Component. The instance is built with the given constructor
 * arguments.
 */
using System;
using System.Reflection;

using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class Instantiator
    {
        /// <summary>
        /// Logging utility 
        /// </summary>
        [NonSerialized]
        private static Log Log = new Log();

        /// <summary>
        /// Earlier names win, so list the most specific class first. Returns null when no name
        /// yields an instance, and also for an empty array.
        /// </summary>
        public object Instantiate(string[] objectNames, params object[] parameters)
        {
            foreach (string objectName in objectNames)
            {
                object obj = Instantiate(objectName, parameters);
                if (obj != null)
                {
                    return obj;
                }
            }
            return null;
        }

        private object Instantiate(string objectName, params object[] parameters)
        {
            Type type = typeof(Component);
            Assembly asm = Assembly.GetAssembly(type);

            // Example: if Component lives in namespace N, the name XmlLibraryConfiguration is
            // looked up as N.XmlLibraryConfiguration.
            string fullName = string.Format("{0}.{1}", type.Namespace, objectName);

            Type objectType = asm.GetType(fullName);
            // A name that matches no type is a quiet miss, so the caller moves on to its next
            // candidate.
            if (objectType == null)
            {
                return null;
            }

            try
            {
                return Activator.CreateInstance(objectType, parameters);
            }
            catch (Exception ex)
            {
                // Constructor failures are logged as warnings and treated as a miss, just like an
                // unknown name. These include no constructor matching the argument types and an
                // exception thrown inside the constructor.
                Log.Warning(ex);
                return null;
            }
        }
    }
}

using System;
using System.Security.Permissions;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint
{
	/// <summary>
	/// This exception is raised when a configuration file is invalid.
	/// </summary>
	[Serializable]
	public class InvalidConfigurationException : ConfigurationException
	{
        /// <summary>
        /// Null unless a constructor that takes a node was used; the message and inner-exception
        /// constructors leave it unset.
        /// </summary>
        private XmlVarNode m_node;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public InvalidConfigurationException()
		{}

        /// <summary>
        /// Constructor with node.
        /// </summary>
        /// <param name="node">the node for which the exception has been raised</param>
        public InvalidConfigurationException(XmlVarNode node)
            : this()
		{
            // Chaining to the default constructor means this exception carries no message of its
            // own, only the node.
            m_node = node;
		}

		/// <summary>
		/// Constructor with message.
		/// </summary>
		/// <param name="message">Message inside the exception</param>
		public InvalidConfigurationException(string message)
			: base(message)
		{
		}

        /// <summary>
        /// Constructor with message and node.
        /// </summary>
        /// <param name="message">Message inside the exception</param>
        /// <param name="node">the node for which the exception has been raised</param>
        public InvalidConfigurationException(string message, XmlVarNode node)
            : base(message)
        {
            // The node is kept alongside the message so a handler can point at the offending
            // configuration element.
            m_node = node;
        }


        /// <summary>
        /// Constructor with message and inner exception.
        /// </summary>
        /// <param name="message">Message inside the exception</param>
        /// <param name="inner">Inner exception</param>
        public InvalidConfigurationException(string message, Exception inner)
            : base(message, inner)
		{
		}

        /// <summary>
        /// Constructor with message, inner exception and node.
        /// </summary>
        /// <param name="message">Message inside the exception</param>
        /// <param name="inner">Inner exception</param>
        /// <param name="node">the node for which the exception has been raised</param>
        public InvalidConfigurationException(string message, Exception inner, XmlVarNode node)
            : base(message, inner)
        {
            // All three pieces are kept: message and inner exception go to the base, the node
            // stays here.
            m_node = node;
        }

        /// <summary>
        /// Gets the Node where the exceptions happened (if any).
        /// </summary>
        public XmlVarNode Node
        {
            get
            {
                // May return null; callers must check before using the node.
                return m_node;
            }
        }
    }
}

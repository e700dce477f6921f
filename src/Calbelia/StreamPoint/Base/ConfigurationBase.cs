using System;
using System.Runtime.CompilerServices;
using System.Xml;
using System.ComponentModel;
using Calbelia.IO;
using Calbelia.Win32;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	public abstract class ConfigurationBase : IConfiguration
	{
		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationBase"/> class.
		/// </summary>
		public ConfigurationBase(string filePath)
		{ 
			// Load the file from hard drive
			XmlDocument xDoc = new XmlDocument();
			// A null resolver stops external DTDs and entities from being fetched while loading.
			xDoc.XmlResolver = null;
			xDoc.PreserveWhitespace = true;
			// Only this file-based constructor subscribes to session events. The xmlContent
			// constructor never reloads on user switch.
			xDoc.Load(filePath);

			// Initialize configuration
			m_xDoc = new XmlVarDocument(filePath, xDoc.OuterXml);
			

			// Initialize runs after m_xDoc is set, because overrides read from it.
			Initialize();

			SubscribeToSystemEvents();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationBase"/> class.
		/// </summary>
		public ConfigurationBase(string filePath, string xmlContent)
		{
            // Initialize configuration
			m_xDoc = new XmlVarDocument(filePath, xmlContent);
			Initialize();
		}

		#endregion // Constructors / Destructor


		#region Properties

		/// <summary>
		/// The loaded configuration document
		/// </summary>
		public XmlVarDocument Xml
		{
			get	{ return m_xDoc; }
		}

		/// <summary>
		/// The loaded configuration document root node
		/// </summary>
		public XmlVarNode Root
		{
			get	{ return m_xDoc; }
		}

		/// <summary>
		/// Version of the configuration file format
		/// </summary>
		public string Version
		{
			// m_version is created in Initialize. It reflects the document as of the last
			// Initialize or LoadXml.
			get { return m_version.InnerText; }
			set { m_version.InnerText = value; }
		}

		/// <summary>
		/// This method resolves the text contained in a node and its sub-nodes.
		/// </summary>
		/// <param name="specificationNode">Node hold in a variable to save memory copies (handler instead of node structure copy)</param>
		/// <returns> The resolved text </returns>
		public string ResolveInnerText(XmlVarNode specificationNode)
		{
			string result = string.Empty;

			foreach (XmlVarNode specificationPart in specificationNode.ChildNodes())
			{
				// Parts are joined in document order. For example, text "File" followed by a
				// Character node "3A" gives "File:".
				result += ResolveSingleNode(specificationPart);
			}

			return result;
		}

		/// <summary>
		/// Default resolver call.
		/// </summary>
		/// <param name="specificationNode"> Concerned node </param>
		/// <returns> The resolved text </returns>
		public string ResolveSingleNodeDefault(XmlVarNode specificationNode)
		{
			return ResolveSingleNode(specificationNode);
		}

		public bool Default
		{
			// The default attribute is "True" when missing. A value that is not a boolean throws
			// FormatException.
			get { return Convert.ToBoolean(m_xDoc.GetVariable("@default", Convert.ToString(true))); }
			set { m_xDoc.SetVariable("@default", value.ToString()); }
		}

		#endregion // Properties

		#region Methods

		/// <exception cref="XsdValidationException"/> XML does not satisfy the schema
		/// <exception cref="XmlException"/> Error while reading the XML
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Save()
		{
			// Verify path to file and create if necessary!!!
			PathServices.EnsureFolderExists(m_xDoc.FilePath);
			// Synchronized on this instance, so concurrent saves from several threads are
			// serialized.
			m_xDoc.Save();
		}

		/// <summary>
		/// Forcing configuration change to be applying
		/// </summary>
		[Description("Used by Monitor only")]
		public void ApplyChanges(XmlVarNode affectedNode)
		{
			RaiseChanged(affectedNode);
		}

		/// <summary>
		/// Replace the currently loaded configuration by an uploaded one
		/// </summary>
		[Description("Used by Monitor only")]
		public void LoadXml(string xmlContent)
		{
			// Replace the XML content
			m_xDoc.LoadXml(xmlContent);

			// Initialize must be rerun so wrapper nodes such as the version point into the
			// replaced content.
			Initialize();
		}

		/// <summary>
		/// Abstract initilize method overload
		/// </summary>
		protected virtual void Initialize()
		{
			m_version = new XmlVarString(m_xDoc.Xml, "@version");
		}
		#endregion // Methods

		#region Protected methods

		/// <summary>
		/// Single node resolver
		/// </summary>
		/// <param name="specificationNode"> Concerned XmlNode </param>
		/// <returns> The parsed node </returns>
		protected virtual string ResolveSingleNode(XmlVarNode specificationNode)
		{
			// switch on the type of the specification node
			switch (specificationNode.Xml.Name)
			{
				// for text type - return the node value
				case "#text":
					return specificationNode.InnerText;
				case "Resource":
					// resolve the resource node
					string resourceName = specificationNode.GetVariable("@ref");
					// A missing or empty assembly attribute selects the executing assembly's
					// table. That assembly must have been registered in ResourcePool, or an
					// ApplicationException is raised.
					string targetAssembly = specificationNode.GetVariable("@assembly", string.Empty);

					// if target assembly is not specified, use executing assembly
					Calbelia.Resources.IResourceTable table = targetAssembly.Length == 0 ?
						ResourcePool.GetResourceTable(System.Reflection.Assembly.GetExecutingAssembly()) :
						ResourcePool.GetResourceTable(targetAssembly);

					// append a number of spaces (chosen value) to the beginning of the string 
					// needed for displaying submenus aligned with application's menus
					string indent = specificationNode.GetVariable("@indent", "0");

					// return the resource
					return string.Empty.PadLeft(Convert.ToInt32(indent,10),' ') + table.GetString(resourceName);
				case "Character":
					// return the special character
					byte value = System.Convert.ToByte(specificationNode.InnerText, 16);
					return System.Convert.ToChar(value).ToString();
				default:
					// Unknown elements are resolved recursively through their children.
					return ResolveInnerText(specificationNode);
			}
		}

		/// <summary>
		/// Raises the <see cref="HasChanged"/> event.
		/// </summary>
		private void RaiseChanged(XmlVarNode affectedNode)
		{
			if (m_hasChanged == null) 
			{
				return;
			}
			
			// Raised synchronously on the caller's thread. For a user switch, that is the system
			// event thread.
			m_hasChanged(this, new ConfigurationChangeEventArgs(affectedNode));
		}
		#endregion // Methods
		
		#region Member Variables

		/// <summary>
		/// The loaded configuration document
		/// </summary>
		protected XmlVarDocument m_xDoc;

		/// <summary>
		/// Version of the configuration file format
		/// </summary>
		private XmlVarString m_version;

		/// <summary>
		/// Raised when XML content is changed by other processes
		/// </summary>
		private event ConfigurationChangeEventHandler m_hasChanged;

		/// <summary>
		/// Raised when XML content has changed
		/// </summary>
		[Description("Raised when xml has changed")]
		public event ConfigurationChangeEventHandler HasChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				m_hasChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				m_hasChanged -= value;
			}

		}

		#endregion // Member Variables

		/// <summary>Logger object.</summary>
		[System.NonSerializedAttribute]
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Method for subscription to OS system event
		/// </summary>
		private void SubscribeToSystemEvents()
		{
			// The static event keeps this instance alive until Dispose unsubscribes.
			SystemEvents.SessionEvent += new SystemEvents.SessionEventHandler(OnSessionEvent);
		}

		/// <summary>
		/// Method for un-subscription to OS system event
		/// </summary>
		private void UnsubscribeToSystemEvents()
		{
			SystemEvents.SessionEvent -= new SystemEvents.SessionEventHandler(OnSessionEvent);
		}

		/// <summary>
		/// Event handler for OS system logon and logoff event
		/// </summary>
		/// <param name="sender"> Object sending the event </param>
		/// <param name="e"> Session event args </param>
		private void OnSessionEvent(object sender, SystemEvents.SessionEventArgs e)
		{
			if (e.EventType == SystemEvents.SessionEventType.SwitchUser)
			{
				// Load xml from file
				XmlDocument xDoc = new XmlDocument();
				xDoc.XmlResolver = null;

				// Need to invoke the advanced xml parsing option to be able to
				// write & then read the serialized xpath-xsd node object
				xDoc.PreserveWhitespace = true;

				xDoc.Load(m_xDoc.FilePath);

				// Reload xml
				m_xDoc.LoadXml(xDoc.OuterXml);

				// Re-initialize theme
				Initialize();

				// Listeners are told the whole root changed, because any part may differ after the
				// reload.
				ApplyChanges(this.Root);
			}

		}


		#region IDisposable Members

		/// <summary>
		/// Unsubscribes from OS system events
		/// </summary>
		public void Dispose()
		{
			// Removing an equal delegate detaches the handler attached earlier. This is harmless
			// if none was attached.
			UnsubscribeToSystemEvents();
		}

		#endregion IDisposable Members
    
    }
}

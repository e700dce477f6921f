/*
 * Collects identifying values for a run into a small <SystemInfo/> XML document.
 * TestManager.Execute reads the fields as strings to build its version and user labels, and sends
 * InnerXml to the result service.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.ComponentTesting
{
	/// <summary>
	/// Summary description for SystemInfo.
	/// </summary>
    public class SystemInfo
    {
        public XmlVarString UserName;
        public XmlVarString Domain;
        public XmlVarString MachineName;
        public XmlVarString Configuration;
        public XmlVarString Version;
        public XmlVarString ScriptID;
        
        private XmlVarDocument m_xmlDoc;

        /// <summary>
        /// Constructor() 
        /// </summary>
        public SystemInfo()
        {
            m_xmlDoc          = new XmlVarDocument(null, "<SystemInfo/>");
            // User, domain and machine names are lower-cased, so the same account reports the same
            // text whatever capitalisation the environment returns.
            UserName          = new XmlVarString(m_xmlDoc.Xml, "UserName", Environment.UserName.ToLower());
            Domain            = new XmlVarString(m_xmlDoc.Xml, "Domain", Environment.UserDomainName.ToLower());
            MachineName       = new XmlVarString(m_xmlDoc.Xml, "MachineName", Environment.MachineName.ToLower());
            // Configuration and ScriptID are fixed strings, not values read from the build or the
            // environment.
            Configuration     = new XmlVarString(m_xmlDoc.Xml, "Configuration", "Release");
            Version           = new XmlVarString(m_xmlDoc.Xml, "Version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            ScriptID          = new XmlVarString(m_xmlDoc.Xml, "ScriptID", "xx-xxx");
        }

        public string OuterXml { get { return m_xmlDoc.OuterXml; } }

        public string InnerXml { get { return m_xmlDoc.InnerXml; } }

    }
}

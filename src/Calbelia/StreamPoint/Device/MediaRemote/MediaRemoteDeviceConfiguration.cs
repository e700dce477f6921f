/*
 * Device configuration backed by an XML document. Initialize resolves the main section nodes into
 * public fields and keeps private handles on the timeout, contrast and log nodes. Accessors read
 * and write attributes on those nodes, and every write saves the whole document at once. The four
 * timeout and contrast setters then raise MediaRemoteDeviceConfigurationChanged, tagged with the
 * type of the matching constant class, while ArtistView goes through the dynamic menu group
 * methods. Initialize must have run before any other member is used, because they all dereference
 * the node fields it fills.
 */
using System;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Device.Core;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class MediaRemoteDeviceConfiguration : DeviceConfiguration
	{
		/// <summary>
		/// Public, writable fields filled by Initialize; until it runs they are null.
		/// </summary>
		public XmlVarNode RootMenu;
		public XmlVarNode RenderingForms;
		public XmlVarNode Stencils;
		public XmlVarNode BindingLists;
		public XmlVarNode Dictionaries;
		public XmlVarNode CharacterMaps;
		public XmlVarNode Prompts;
		public XmlVarNode Acceleration;
		public XmlVarNode DynamicMenuGroups;
		private XmlVarNode m_keypadBacklightTimeoutNode;
		private XmlVarNode m_lcdDisplayLightTimeoutNode;
		private XmlVarNode m_contrastNode;
		private XmlVarNode m_sleepTimeoutNode;
        private XmlVarNode m_logNode;

		public event MediaRemoteDeviceConfigurationEventHandler MediaRemoteDeviceConfigurationChanged;

        public MediaRemoteDeviceConfiguration(string filePath) : base(filePath) { }

		protected override void Initialize()
		{
			// The base class runs its own initialization first, and the lookups below all read
			// m_xDoc.
			base.Initialize();

			RootMenu        = m_xDoc.SelectSingleNode("RootMenu");
			RenderingForms  = m_xDoc.SelectSingleNode("RenderingForms");
			Stencils        = m_xDoc.SelectSingleNode("Stencils");
			DynamicMenuGroups		= m_xDoc.SelectSingleNode("DynamicMenuGroups");
			BindingLists    = m_xDoc.SelectSingleNode("BindingLists");
			Dictionaries    = m_xDoc.SelectSingleNode("Dictionaries");
			CharacterMaps   = m_xDoc.SelectSingleNode("CharacterMaps");
			Acceleration    = m_xDoc.SelectSingleNode("Acceleration");
			Prompts         = m_xDoc.SelectSingleNode("Prompts");
			
            // These four lookups use a leading //, which in XPath matches the element at any
            // depth, while the section lookups above take bare child names.
            m_keypadBacklightTimeoutNode = m_xDoc.SelectSingleNode("//KeypadBacklightTimeout");
			m_lcdDisplayLightTimeoutNode = m_xDoc.SelectSingleNode("//LcdDisplayLightTimeout");
			m_sleepTimeoutNode = m_xDoc.SelectSingleNode("//SleepTimeout");
			m_contrastNode = m_xDoc.SelectSingleNode("//Contrast");
            
            m_logNode = m_xDoc.SelectSingleNode("LogSettings");

		}

        /// <summary>
        /// Returns the instance itself as a lock object; no member here takes that lock.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        public void ChangeLogSetting(string feature, bool enabled)
        {
            string id;
            // Only the first Log child whose @id matches is changed, and the comparison is
            // case-sensitive and culture-sensitive.
            foreach(XmlVarNode logNode in m_logNode.SelectNodes("Log"))
            {
                id = logNode.GetVariable("@id", string.Empty);
                if( string.Compare(id, feature) == 0)
                {
                    // bool.ToString writes "True" or "False", which IsLogSettingEnabled parses
                    // back. The document is saved only when a match was found.
                    logNode.SetVariable("@enabled", enabled.ToString());
                    m_xDoc.Save();
                    break;
                }
            }
        }

        public bool IsLogSettingEnabled(string feature)
        {
            // An unknown feature reports false.
            bool enabled = false;
            string id;

            foreach(XmlVarNode logNode in m_logNode.SelectNodes("Log"))
            {
                id = logNode.GetVariable("@id", string.Empty);
                if( string.Compare(id, feature) == 0 )
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case but throws
                    // FormatException for any other text.
                    enabled = Convert.ToBoolean(logNode.GetVariable("@enabled", string.Empty));
                    break;
                }
            }

            return enabled;
            
        }

        public void ChangeDynamicMenuBranch(string menuId, string groupId, string activeBranch)
        {
            foreach(XmlVarNode dynamicMenuNode in DynamicMenuGroups.SelectNodes("DynamicMenuGroup"))
            {
                XmlVarNode parentMenuNode = dynamicMenuNode.SelectSingleNode("ParentMenu");

                // A group matches only when its @id equals groupId and its ParentMenu @ref equals
                // menuId. The first match is updated and saved, and when nothing matches the file
                // is left untouched.
                if(string.Compare(groupId, dynamicMenuNode.GetVariable("@id", string.Empty)) == 0 && 
                   string.Compare(menuId, parentMenuNode.GetVariable("@ref", string.Empty)) == 0)
                {
                    XmlVarNode activeBranchNode = dynamicMenuNode.SelectSingleNode("ActiveBranch");
                    activeBranchNode.InnerText = activeBranch;
                    m_xDoc.Save();

                    break;
                }
            }
        }

        public string GetActiveDynamicMenuBranch(string menuId, string groupId)
        {
            // Stays empty when no group matches.
            string activeBranch = string.Empty;
            foreach(XmlVarNode dynamicMenuNode in DynamicMenuGroups.SelectNodes("DynamicMenuGroup"))
            {
                XmlVarNode parentMenuNode = dynamicMenuNode.SelectSingleNode("ParentMenu");

                if(string.Compare(groupId, dynamicMenuNode.GetVariable("@id", string.Empty)) == 0 && 
                    string.Compare(menuId, parentMenuNode.GetVariable("@ref", string.Empty)) == 0)
                {
                    XmlVarNode activeBranchNode = dynamicMenuNode.SelectSingleNode("ActiveBranch");
                    activeBranch = activeBranchNode.InnerText;

                    break;
                }
            }

            return activeBranch;
        }

        public string ArtistView
        {
            get { return GetActiveDynamicMenuBranch("MyMusic", "ArtistView"); }
            set
            {
                // Unlike the other setters, this one skips the update when the value is unchanged.
                // It also raises the event before writing, so a handler that reads ArtistView
                // still sees the old branch.
                if (ArtistView != value)
                {
                    RaiseMediaRemoteDeviceConfigurationChanged(
                        this, new MediaRemoteDeviceConfigurationEventArgs(typeof(ArtistView), value));   
                    ChangeDynamicMenuBranch("MyMusic", "ArtistView", value);
                }
            }
        }

        public string KeypadBacklight
        {
            get { return m_keypadBacklightTimeoutNode.GetVariable("@current");}
			set
			{
                // Write, save, then notify: handlers see the new value, and the event fires even
                // if that value was already current.
                m_keypadBacklightTimeoutNode.SetVariable("@current", value);
                m_xDoc.Save();
                RaiseMediaRemoteDeviceConfigurationChanged(this, new MediaRemoteDeviceConfigurationEventArgs(typeof(KeypadBacklight), value));   
			}
        }

		public string DefaultKeypadBacklight
		{
            // Defaults are only read here; nothing in this class writes @default.
            get { return m_keypadBacklightTimeoutNode.GetVariable("@default");}
		}

        public string LcdDisplayLightDuration
        {
            get { return m_lcdDisplayLightTimeoutNode.GetVariable("@current");}
			set 
			{
                m_lcdDisplayLightTimeoutNode.SetVariable("@current", value);
                m_xDoc.Save();
                RaiseMediaRemoteDeviceConfigurationChanged(this, new MediaRemoteDeviceConfigurationEventArgs(typeof(LcdDisplayLightDuration), value));   
			}
        }

		public string DefaultLcdDisplayLightDuration
		{
            get { return m_lcdDisplayLightTimeoutNode.GetVariable("@default");}
		}

        public string Contrast
        {
            get { return m_contrastNode.GetVariable("@current"); }
            set 
            {
                m_contrastNode.SetVariable("@current", value);
                m_xDoc.Save();
                // typeof(Contrast) names the Contrast constant class, not this property, because
                // type-name lookup ignores members that aren't types.
                RaiseMediaRemoteDeviceConfigurationChanged(this, new MediaRemoteDeviceConfigurationEventArgs(typeof(Contrast), value));   
            }
        }

		public string DefaultContrast
		{
            get { return m_contrastNode.GetVariable("@default"); }
		}

        public string SleepTimeout
        {
            get { return m_sleepTimeoutNode.GetVariable("@current"); }
            set
            {
                m_sleepTimeoutNode.SetVariable("@current", value);
                m_xDoc.Save();
                RaiseMediaRemoteDeviceConfigurationChanged(this, new MediaRemoteDeviceConfigurationEventArgs(typeof(SleepTimeout), value));   
            }
        }

		public string DefaultSleepTimeout
		{
            get { return m_sleepTimeoutNode.GetVariable("@default"); }
		}

        private void RaiseMediaRemoteDeviceConfigurationChanged(object sender, MediaRemoteDeviceConfigurationEventArgs e)
        {
            // No event is raised when nothing is subscribed.
            if(MediaRemoteDeviceConfigurationChanged != null) MediaRemoteDeviceConfigurationChanged(sender, e);
        }
	}
}

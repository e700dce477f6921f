/*
 * Turns binding specifications into binding lists; each binding pairs a hardware event code with
 * an array of actions. A BindingList node that only names a shared list by @ref resolves to that
 * shared list itself. One with Binding children gets a private list chained to the referenced list
 * and filled by FillBindingList, which BindingListsMemoryBuilder also uses for shared lists. Names
 * become byte codes through the HardwareEvents and Actions dictionaries, whose values are hex
 * strings.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
    using System;
    using Action = Calbelia.StreamPoint.Device.MediaRemote.Action;
    using System.Collections;
    using Calbelia.Menu;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Xml;

    internal sealed class BindingListMemoryBuilder : MemoryBuilderBase
    {
        #region Constructor

        BindingListMemoryBuilder()
        {
        } // BindingListMemoryBuilder

		public BindingListMemoryBuilder(IMediaRemoteDevice mediaRemote) : 
			base(mediaRemote)
		{
		} // BindingListMemoryBuilder

        #endregion // Constructor
        #region Methods

        /// <summary>
        /// The source item plays no part in a binding list.
        /// </summary>
        public
		override
		object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
        } // Build

        public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            string refBindingList = specificationNode.GetVariable("@ref", string.Empty);

            IBindingList bindingListRef = null;
            if (0 < refBindingList.Length)
            {
                bindingListRef = m_mediaRemote.SharedBindingLists[refBindingList];
                // A @ref that names no shared list is a configuration error rather than a silent
                // fallback.
                if (null == bindingListRef)
                {
                    throw new InvalidConfigurationException("@ref='" + refBindingList + "' does not exist.", specificationNode);
                }
            }

            IBindingList bindingList;
            // With no Binding children the node adds nothing of its own, so it returns the
            // referenced shared list, or null when there is no @ref either.
            if (0 == specificationNode.SelectNodes("Binding").Count)
            {
                bindingList = bindingListRef;
            }
            else
            {
                // The private list holds the node's own bindings and has the referenced list, if
                // any, as its next list.
                if (null == bindingListRef)
                {
                    bindingList = new PrivateBindingList();
                }
                else
                {
                    bindingList = new PrivateBindingList(bindingListRef);
                }

                FillBindingList(m_mediaRemote.Dictionaries["HardwareEvents"] as Hashtable, m_mediaRemote.Dictionaries["Actions"] as Hashtable, specificationNode, bindingList);
            }
            
            return bindingList;
        } // Build

        #endregion // Methods
        #region Implementation

        static public void FillBindingList(Hashtable hardwareEventDictionary, Hashtable actionDictionary, XmlVarNode bindingListNode, IBindingList bindingList)
        {
            // Clearing first means refilling an existing list replaces its bindings instead of
            // appending to them.
            bindingList.Clear();
            
            // Populate
            foreach (XmlVarNode bindingNode in bindingListNode.SelectNodes("Binding"))
            {
                string hardwareEventName = bindingNode.GetVariable("@hardwareEvent", string.Empty);
                if (hardwareEventName.Length == 0)
                {
                    throw new InvalidConfigurationException("XML attribute 'hardwareEvent' is either empty or does not exist.", bindingNode);
                }

                if (!hardwareEventDictionary.Contains(hardwareEventName))
                {
                    throw new InvalidConfigurationException("@hardwareEvent='" + hardwareEventName + "' does not exist in dictionary.", bindingNode);
                }
                byte hardwareEvent = Convert.ToByte(hardwareEventDictionary[hardwareEventName] as string, 16);

                ArrayList actions = new ArrayList();
                foreach (XmlVarNode actionNode in bindingNode.SelectNodes("Action"))
                {
                    string actionName = actionNode.GetVariable("@ref", string.Empty);
                    if (actionName.Length == 0)
                    {
                        throw new InvalidConfigurationException("@ref", actionNode);
                    }

                    if (!actionDictionary.Contains(actionName))
                    {
                        throw new InvalidConfigurationException("@ref='" + actionName + "' does not exist.", actionNode);
                    }

                    byte action;
                    // An optional @sequence value is passed on unchanged as the action's time
                    // window, only when it is non-empty.
                    string timeWindow = actionNode.GetVariable("@sequence", string.Empty);

                    byte keybahoOption = Convert.ToByte(0);
                    bool sequence = false;

                    try
                    {
                        string actionString = actionDictionary[actionName].ToString();
                        
                        // A 4-character value is one hex code. Any other length gives an action
                        // code from the first four characters and an option byte from the last
                        // four, and marks a sequence action. "00120003" gives action 0x12 and
                        // option 0x03. A value shorter than four characters fails in Substring and
                        // is reported as a configuration error.
                        if (actionString.Length != 4)
                        {
                            action = Convert.ToByte(actionString.Substring(0, 4), 16);
                            keybahoOption = Convert.ToByte(actionString.Substring(actionString.Length - 4, 4), 16);
                            sequence = true;
                        }
                        else
                        {
                            action = Convert.ToByte(actionString, 16);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidConfigurationException("Failed to get action code from its name='" + actionName + "')", ex, actionNode);
                    }

                    XmlVarNode paramsNode = actionNode.SelectSingleNode("Params");
                    if (paramsNode != null)
                    {
                        // Params is a comma-separated list of hex bytes parsed outside the try
                        // block, so a bad value surfaces as the Convert exception itself.
                        string[] paramsNodeText = paramsNode.InnerText.Split(',');
                        
                        if (sequence)
                        {
                            // A sequence action puts its option byte before the parameters: option
                            // 0x03 with Params "1,FF" gives 03 01 FF.
                            byte[] parameters = new byte[paramsNodeText.Length + 1];
                            parameters[0] = keybahoOption;
                            for (int i = 0; i < paramsNodeText.Length; ++i)
                            {
                                parameters[i + 1] = Convert.ToByte(paramsNodeText[i], 16);
                            }
                            
                            if (0 == timeWindow.Length)
                            {
                                actions.Add(new Action(actionName, action, parameters));
                            }
                            else
                            {
                                actions.Add(new Action(actionName, action, parameters, timeWindow));
                            }
                        }
                        else
                        {
                            byte[] parameters = new byte[paramsNodeText.Length];
                            
                            for (int i = 0; i < paramsNodeText.Length; ++i)
                            {
                                parameters[i] = Convert.ToByte(paramsNodeText[i], 16);
                            }

                            if (0 == timeWindow.Length)
                            {
                                actions.Add(new Action(actionName, action, parameters));
                            }
                            else
                            {
                                actions.Add(new Action(actionName, action, parameters, timeWindow));
                            }
                        }
                    }
                    else if (sequence)
                    {
                        // Without Params, a sequence action still carries its option byte as its
                        // only parameter.
                        byte[] parameters = new byte[1];
                        parameters[0] = keybahoOption;
                        if (0 == timeWindow.Length)
                        {
                            actions.Add(new Action(actionName, action, parameters));
                        }
                        else
                        {
                            actions.Add(new Action(actionName, action, parameters, timeWindow));
                        }
                    }
                    else
                    {
                        // A plain action without Params is built with no parameter array.
                        if (0 == timeWindow.Length)
                        {
                            actions.Add(new Action(actionName, action));
                        }
                        else
                        {
                            actions.Add(new Action(actionName, action, timeWindow));
                        }
                    }
                }

                // The actions keep the order of the Action children.
                bindingList.Add(new Binding(hardwareEvent, actions.ToArray(typeof(Action)) as IAction[]));
            }
        } // FillBindingList

        #endregion // Implementation
    } // BindingListMemoryBuilder
} // Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders

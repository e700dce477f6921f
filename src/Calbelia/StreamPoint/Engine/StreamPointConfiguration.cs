namespace Calbelia.StreamPoint.Engine
{
	using System;
	using System.Collections;
	using Calbelia.StreamPoint.Core;
	using Calbelia.StreamPoint.Xml;
	using Calbelia.StreamPoint.Base;
	using Calbelia.Diagnostics.Log;

	/// <summary>
	/// <para>Reads the StreamPoint configuration file used by the engine, only properties are exposed to properly abstract
	/// the client form the file content/setup.</para>
	/// </summary>
	public class StreamPointConfiguration : ConfigurationBase, IStreamPointConfiguration
	{
		/// <summary>
		/// Keyed by dialog id; filled only by Initialize, so these are null until the base class
		/// calls it.
		/// </summary>
		public Hashtable SetupWizardViews;
		public Hashtable HardwareSetupWizardViews;
		public Hashtable SettingsDialogs;

		private XmlVarNode updaterNode;
		private XmlVarNode updaterArgumentsNode;
		private XmlVarNode m_configured;
		private XmlVarNode m_optIn;
		/// <summary>
		/// <para>Class constructor. The settings are read from the configuration file on disk.</para>
		/// </summary>
		/// <param name="filePath">The configuration file with the settings associated
		/// with this configuration</param>
		public StreamPointConfiguration(string filePath) : base (filePath)
		{
		}

		public StreamPointConfiguration(string filePath, string content) : base (filePath, content)
		{
		}

		public string UpdateCommand
		{
			get { return updaterNode.GetVariable("Command"); }
		}

		public string ForMenuClickCommandArguments
		{
			get { return updaterArgumentsNode.GetVariable("ForMenuClick"); }
		}

		public string ForButtonClickCommandArguments
		{
			get { return updaterArgumentsNode.GetVariable("ForButtonClick"); }
		}

		public string ForAutomaticCommandArguments
		{
			get { return updaterArgumentsNode.GetVariable("ForAutomatic"); }
		}

		public StreamPointUpdateMode UpdateMode
		{
			// Parsed ignoring case on every read; a missing or unknown Mode throws.
			get { return (StreamPointUpdateMode) Enum.Parse(typeof(StreamPointUpdateMode), updaterNode.GetVariable("Mode"), true); }
			set { updaterNode.SetVariable("Mode", value.ToString()); }
		}

		public bool OptInRequired
		{
			// Throws unless the OptIn text is "True" or "False", in any case.
			get{return bool.Parse(m_optIn.InnerText);}
			set{m_optIn.InnerText = value.ToString();}
		}

		public IDialogInfo GetDialogInfo(string dialogId)
		{
			// the instantiated factory dialogs are not dished out in the proper order. the next call
			// doesn't split out dialogs into categories so we can't off the bat know which ones would
			// run in the setup wizard, which ones would belong in the settings dialogs. this is the
			// reason why we need the categorized hash tables.
			//
			IDialogInfo dialogInfo = null;

			// Checked in order: setup wizard, hardware wizard, then settings; an id in several
			// tables resolves to the first. Returns null when no table has it.
			if (SetupWizardViews.ContainsKey(dialogId))
				dialogInfo = SetupWizardViews[dialogId] as IDialogInfo;
			else if (HardwareSetupWizardViews.ContainsKey(dialogId))
				dialogInfo = HardwareSetupWizardViews[dialogId] as IDialogInfo;
			else if (SettingsDialogs.ContainsKey(dialogId))
				dialogInfo = SettingsDialogs[dialogId] as IDialogInfo;

			return dialogInfo;
		}

		public bool StreamPointConfigured
		{
			get 
			{ 
				// Only the exact lower-case "true" counts; "True" reads as false, so the setter
				// writes lower case.
				if (m_configured.InnerText == "true")
					return true;
				else
					return false;
			}
			set
			{
				if (value)
					m_configured.InnerText = "true";
				else
					m_configured.InnerText = "false";
			}
		}

		public int CheckEverySoManyDays
		{
			get 
			{
				// Both intervals are parsed on each read; a missing value throws.
				return int.Parse(updaterNode.GetVariable("CheckEverySoManyDays"));
			}
		}

		public int OnStartupCheckAfterSoManyMinutes
		{
			get 
			{
				return int.Parse(updaterNode.GetVariable("OnStartupCheckAfterSoManyMinutes"));
			}
		}

		public double LastCheckDate
		{
			get 
			{
				// Stored as a plain number, not a date; value.ToString uses the current culture,
				// so reading back on a machine with another decimal separator may differ.
				return Convert.ToDouble(updaterNode.GetVariable("LastCheckDate"));
			}
			set
			{
				updaterNode.SetVariable("LastCheckDate", value.ToString());
			}
		}

		/// <summary>
		/// <para>This method loads the updater settings, the configured flag and the dialog
		/// definitions from the configuration file.  The SetupDialogs section lists the
		/// dialog factories; the SetupWizard, HardwareSetupWizard and SettingsDialogs
		/// sections hold View nodes that refer to those dialogs by id.</para>
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize ();

			updaterNode = Root.SelectSingleNode("/Root//UpdaterSettings");
			updaterArgumentsNode = Root.SelectSingleNode("/Root//UpdaterSettings//CommandArguments");
			m_optIn = Root.SelectSingleNode("/Root//UpdaterSettings//OptIn");
			m_configured = Root.SelectSingleNode("/Root//StreamPointConfigured");

			// Factories must be collected before any View is parsed, because views resolve their
			// @ref against this table.
			ArrayList dialogs = Root.SelectNodes("/Root//SetupDialogs//SetupDialog");
			Hashtable setupDialogs = new Hashtable(dialogs.Count);
			foreach (XmlVarNode dialogNode in dialogs)
			{
				ParseDialogNode(setupDialogs, dialogNode);
			}

			ArrayList setupWizards = Root.SelectNodes("/Root//SetupWizard//View");
			SetupWizardViews = new Hashtable(setupWizards.Count);
			foreach (XmlVarNode dialogNode in setupWizards)
			{
				// Each View becomes a DialogDetail built on the view node, so Order, CommandPanel
				// and ConfiguredFlag come from the View, not the SetupDialog.
				ParseViewNode(setupDialogs, SetupWizardViews, dialogNode);
			}

			ArrayList hardwareSetupWizards = Root.SelectNodes("/Root//HardwareSetupWizard//View");
			HardwareSetupWizardViews = new Hashtable(hardwareSetupWizards.Count);
			foreach (XmlVarNode dialogNode in hardwareSetupWizards)
			{
				ParseViewNode(setupDialogs, HardwareSetupWizardViews, dialogNode);
			}

			ArrayList settingsDialogsArrayList = Root.SelectNodes("/Root//SettingsDialogs//View");
			SettingsDialogs = new Hashtable(settingsDialogsArrayList.Count);
			foreach (XmlVarNode dialogNode in settingsDialogsArrayList)
			{
				ParseViewNode(setupDialogs, SettingsDialogs, dialogNode);
			}

			// The factory table is only needed while parsing and is dropped afterwards.
			setupDialogs.Clear();
			setupDialogs = null;
		}

		private struct DialogFactoryInfo
		{
			public string Id;
			public string AssemblyName;
			public string FactoryName;
		}

		private void ParseDialogNode(Hashtable setupDialogs, XmlVarNode dialogNode)
		{
			DialogFactoryInfo dialogInfo = new DialogFactoryInfo();
			dialogInfo.Id = dialogNode.GetVariable("@id");
			dialogInfo.AssemblyName = dialogNode.GetVariable("Assembly");
			dialogInfo.FactoryName = dialogNode.GetVariable("Factory");
			// A repeated @id makes Hashtable.Add throw, aborting the whole load.
			setupDialogs.Add(dialogInfo.Id, dialogInfo);
		}

		private void ParseViewNode(Hashtable setupDialogs, Hashtable views, XmlVarNode viewNode)
		{
			string dialogId = viewNode.GetVariable("@ref");
			// A view referring to an unknown dialog id is skipped without notice.
			if (!setupDialogs.Contains(dialogId))
				return;
			DialogFactoryInfo dialogFactoryInfo = (DialogFactoryInfo)setupDialogs[dialogId];
			DialogDetail dialogInfo = new DialogDetail(viewNode, dialogFactoryInfo.Id, dialogFactoryInfo.AssemblyName, dialogFactoryInfo.FactoryName);
			// The same dialog referenced twice within one section throws here, though it may
			// appear once in each section.
			views.Add(dialogInfo.DialogId, dialogInfo);
		}
	}
}

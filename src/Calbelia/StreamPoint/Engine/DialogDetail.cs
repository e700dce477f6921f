/*
 * Holds one dialog's factory details together with the XML view node it came from. The id,
 * assembly and factory names are passed in, while the order and command panel are read from the
 * node once at construction. The Configured flag is read from and written to the node on each
 * access.
 */
namespace Calbelia.StreamPoint.Engine
{
	using System;
	using Calbelia.StreamPoint.Core;
	using Calbelia.StreamPoint.Xml;
	using Calbelia.StreamPoint.Base;
	using Calbelia.Diagnostics.Log;

	/// <summary>
	/// <para>Data structure representing a dialogs information</para>
	/// </summary>
	public class DialogDetail : IDialogInfo
	{
		/// <summary>
		/// Free slot for callers to attach any object; nothing here reads it.
		/// </summary>
		private object m_tag;
		private XmlVarNode m_dialogNode;
		private string m_dialogId;
		private int m_order;
		private string m_assemblyFile;
		private string m_factoryTypeName;
		private string m_commandPanelName;

		protected DialogDetail()
		{
		}

		public DialogDetail(XmlVarNode dialogNode, string id, string assemblyName, string factoryName)
		{
			m_dialogNode = dialogNode;
			m_dialogId = id;
			string orderString = m_dialogNode.GetVariable("Order");
			// A missing Order (null) converts to 0, text such as "2" gives 2, and non-numeric text
			// throws FormatException.
			m_order = Convert.ToInt32(orderString);
			m_assemblyFile = assemblyName;
			m_factoryTypeName = factoryName;
			m_commandPanelName = m_dialogNode.GetVariable("CommandPanel");
		}

		public object Tag
		{
			get{return m_tag;}
			set{m_tag = value;}
		}

		public string DialogId
		{
			get{return m_dialogId;}
		}

		public int Order
		{
			get{return m_order;}
		}

		public string AssemblyFile
		{
			get{return m_assemblyFile;}
		}

		public string FactoryTypeName
		{
			get{return m_factoryTypeName;}
		}

		public string CommandPanelName
		{
			get{return m_commandPanelName;}
		}

		public bool Configured
		{
			get
			{
				string configured = m_dialogNode.GetVariable("ConfiguredFlag");
				// The comparison ignores case, so the "True" written by the setter through
				// bool.ToString reads back as true; a missing variable reads as false.
				if (configured != null && configured.ToUpper() == "TRUE")
					return true;
				return false;
			}

			set
			{
				m_dialogNode.SetVariable("ConfiguredFlag", value.ToString());
			}
		}
	}
}

/*
 * Base class for memory builders that turn XML specification nodes into built objects for a media
 * remote device. The two public Build overloads forward to the abstract ones with cancelable set
 * to false. Text resolution concatenates the resolved children of a node and passes non-text
 * elements to the device configuration.
 */
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	internal abstract class MemoryBuilderBase : IMemoryBuilder
	{
		/// <summary>
		/// One log instance is shared by every builder.
		/// </summary>
		protected static Log Log = new Log();

		protected IMediaRemoteDevice m_mediaRemote;
		
		public abstract object Build(XmlVarNode specificationNode, Base.IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable);
		public abstract object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable);

		protected MemoryBuilderBase() : base()
		{
		}

		public MemoryBuilderBase(IMediaRemoteDevice mediaRemote) : base()
		{
			m_mediaRemote = mediaRemote;
		}

		#region IMemoryBuilder Members

		public object Build(XmlVarNode specificationNode, Base.IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild)
		{
			return (this.Build(specificationNode, sourceItem, menuDepth, nbMenuLevelsToBuild, false));
		}

		public object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild)
		{
			return (this.Build(specificationNode, menuDepth, nbMenuLevelsToBuild, false));
		}

		#endregion

		protected string ResolveInnerText(XmlVarNode node, Base.IItem sourceItem)
		{
			string innerText = string.Empty;
			// Each child is resolved in document order and appended, so a node with no children
			// yields an empty string.
			foreach (XmlVarNode childNode in node.ChildNodes()) {
				innerText += this.ResolveSingleNode(childNode, sourceItem);
			}
			return (innerText);
		}

		protected string ResolveInnerText(XmlVarNode node)
		{
			return (this.ResolveInnerText(node, null));
		}

		protected virtual string ResolveSingleNode(XmlVarNode specificationNode, Base.IItem sourceItem)
		{
			switch (specificationNode.Xml.Name)
			{
				// Text nodes return their text directly; subclasses can override this method to
				// handle further element names.
				case "#text":
					return (specificationNode.InnerText);

				default:
					return (((Base.ConfigurationBase)m_mediaRemote.Configuration).ResolveSingleNodeDefault(specificationNode));
			}
		}

		protected MemoryBuilderSet MemoryBuilders {
			get {
				return (m_mediaRemote.MemoryBuilders);
			}
		}
	}
}

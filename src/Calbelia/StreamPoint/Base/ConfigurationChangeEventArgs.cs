namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for ConfigurationChangeEventArgs.
	/// </summary>
	public class ConfigurationChangeEventArgs : System.EventArgs
	{
		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationChangeEventArgs"/> class.
		/// </summary>
		public ConfigurationChangeEventArgs(Xml.XmlVarNode affectedNode)
		{
			// The node passed through ApplyChanges. After a user-switch reload it is the root.
			m_affectedNode = affectedNode;
		}

		#endregion // Constructors / Destructor
		#region Properties

		public Xml.XmlVarNode AffectedNode
		{
			get { return m_affectedNode; }
		}
		

		#endregion // Properties
		#region Member Variables

		private Xml.XmlVarNode m_affectedNode;

		#endregion // Member Variables
	}
}

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Signature for handlers receiving a PropertySpecEventArgs with the raising object.
	/// </summary>
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// The property of a PropertyBag that is read or written, and its value.
	/// </summary>
	public class PropertySpecEventArgs : System.EventArgs
	{
		private PropertySpec m_property;
		private object m_value;

		public PropertySpecEventArgs(PropertySpec property, object value)
		{
			m_property = property;
			m_value = value;
		}

		public PropertySpec Property
		{
			get { return m_property; }
		}

		public object Value
		{
			get { return m_value; }
			set { m_value = value; }
		}
	}
}

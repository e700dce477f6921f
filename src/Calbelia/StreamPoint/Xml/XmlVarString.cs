/*
 * A string variable over an element's text; a variable with no bound node reads as an empty
 * string.
 */
using System.Xml;

namespace Calbelia.StreamPoint.Xml
{
	/// <summary>
	/// Summary description for XmlVarString.
	/// </summary>
	public class XmlVarString : XmlVarElement
    {
		public XmlVarString(XmlNode MyNode, string Name)
            : base(MyNode, Name,null)
        {

        }
		
		public XmlVarString(XmlNode MyNode, string Name, string Default)
            : base(MyNode, Name,Default)
        {

        }
		/// <summary>
		/// The default applies only when the path is created, not on reads.
		/// </summary>
		public static implicit operator string(XmlVarString Var)
        {
            if (Var.m_XmlNode == null)
                return "";

            return Var.m_XmlNode.InnerText;
        }
	}
}

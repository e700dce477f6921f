/*
 * Treats an element's text as an integer stored as decimal text: missing or empty text reads as 0,
 * and increments write back in place.
 */
using System;
using System.Xml;

namespace Calbelia.StreamPoint.Xml
{
	/// <summary>
	/// Summary description for XmlVarInt.
	/// </summary>
	public class XmlVarInt : XmlVarElement
    {
		public XmlVarInt(XmlNode MyNode, string Name)
            : base(MyNode, Name,null)
        {
		}
		
		public XmlVarInt(XmlNode MyNode, string Name,int Default)
            : base(MyNode, Name, Default.ToString())
        {
		}
		
		public static implicit operator int(XmlVarInt Var)
        {
            if (Var.InnerText == null)       
                return 0;

            if (Var.InnerText =="")
                return 0;

            // Text that is not numeric, such as "abc", makes Convert.ToInt32 throw
            // FormatException.
            return Convert.ToInt32(Var.InnerText);
        }

        public static XmlVarInt operator++(XmlVarInt Var)
        {
            // The ++ operator needs a bound node, while Increment binds an unbound variable and
            // writes "1"; for example, "41" becomes "42".
            if (Var.m_XmlNode == null)
                throw new System.SystemException("Cannot autoincrement a XmlVarInt that has no node defined");

            Var.m_XmlNode.InnerText = ((int) Var + 1).ToString();
            return Var;
        }
		public void Increment()
		{
			if (m_XmlNode == null)
				Set("1");
			else
				m_XmlNode.InnerText = ((int) this + 1).ToString();
		}
	}
}

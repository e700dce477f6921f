/*
 * XmlUtils holds static helpers for XML: appending child elements, find-or-create writes keyed by
 * a relative XPath, reads that return an empty string when nothing matches, attribute upserts,
 * template resolution, indenting, syntax checks and escaping. XmlVarBase binds a variable to a
 * node found by XPath under a parent, creating the path with a default value on construction and
 * again on Reload. XmlVarElement, XmlVarBool01 and XmlVarData give typed access to that node's
 * text. XmlVarNode wraps an element for navigation and editing, and its registered children are
 * kept by XPath so that Reload can rebind them under a new parent. Every wrapper reads and writes
 * the live XmlNode, so an edit made through one wrapper is seen by any other wrapper on the same
 * node.
 */
using System;
using System.Collections;
using System.Xml;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace Calbelia.StreamPoint.Xml
{
	public class XmlUtils
	{
		/// <summary>
		/// The destination must be a node inside a document, because its OwnerDocument creates the
		/// new element; the element has an empty namespace and is appended after any existing
		/// children.
		/// </summary>
		public static XmlNode CreateNode(System.Xml.XmlNode XmlDestination, string Name)
		{
			XmlNode child = XmlDestination.OwnerDocument.CreateNode(XmlNodeType.Element, Name, "");
			XmlDestination.AppendChild(child);

			return child;
		}

		/// <summary>
		/// Setting InnerText escapes markup, so Value is stored as literal text and is not parsed.
		/// </summary>
		public static XmlNode CreateNode(XmlNode XmlDestination, string Name, string Value)
		{
			XmlNode child = CreateNode(XmlDestination, Name);
			child.InnerText = Value;

			return child;
		}

		/// <summary>
		/// Returns "" when the XPath matches nothing, so a missing node reads the same as an empty
		/// one.
		/// </summary>
		public static string InnerText(XmlNode MyNode, string XPath)
		{
			if (MyNode.SelectSingleNode(XPath) == null)  return "";
			return MyNode.SelectSingleNode(XPath).InnerText;
		}

		/// <summary>
		/// Upsert: the first node that Name selects is reused; otherwise a new element called Name
		/// is appended. Name is used both as the lookup XPath and as the element name, so only a
		/// plain child name works for both steps.
		/// </summary>
		public static XmlNode SetParameter(XmlDocument XmlDoc, XmlNode XmlDestination, string Name, string Value)
		{
			XmlNode child = XmlDestination.SelectSingleNode(Name);
			if (child == null)
			{
				// XmlDoc must be the document that owns XmlDestination, because AppendChild
				// rejects a node created by another document.
				child = XmlDoc.CreateNode(XmlNodeType.Element, Name, "");
				XmlDestination.AppendChild(child);
			}

			child.InnerText = Value;
			return child;
		}

		public static XmlNode SetParameter(XmlNode XmlDestination, string Name, string Value)
		{
			return SetParameter(XmlDestination.OwnerDocument, XmlDestination, Name, Value);
		}

		/// <summary>
		/// Uses the same find-or-create lookup as SetParameter, but Value is parsed as markup and
		/// replaces the child's content; malformed Value throws XmlException.
		/// </summary>
		public static XmlNode SetInnerXml(XmlNode XmlDestination, string Name, string Value)
		{
			XmlNode child = XmlDestination.SelectSingleNode(Name);
			if (child == null)
			{
				child = XmlDestination.OwnerDocument.CreateNode(XmlNodeType.Element, Name, "");
				XmlDestination.AppendChild(child);
			}

			child.InnerXml = Value;
			return child;
		}

		/// <summary>
		/// Has the same behaviour as InnerText; Resolve relies on it to read source nodes.
		/// </summary>
		public static string GetParameter(XmlNode XmlSource, string XPath)
		{
			if (XmlSource.SelectSingleNode(XPath) == null)  return "";
			return XmlSource.SelectSingleNode(XPath).InnerText;
		}

		/// <summary>
		/// Only the first match is removed, and it must be a direct child, because RemoveChild
		/// accepts only children of XmlDestination.
		/// </summary>
		public static void ClearParameter(XmlNode XmlDestination, string Name)
		{
			XmlNode child = XmlDestination.SelectSingleNode(Name);
			if (child != null)
				XmlDestination.RemoveChild(child);
		}

		public static XmlNode SetAttribute(XmlDocument XmlDoc,XmlNode XmlDestination, string Name, string Value)
		{
			XmlNode att = XmlDestination.SelectSingleNode("@" + Name);
			if (att == null)
			{
				att = XmlDoc.CreateNode(XmlNodeType.Attribute, Name, "");
				XmlDestination.Attributes.SetNamedItem(att);
			}

			att.InnerText = Value;
			return att;
		}

		public static XmlNode SetAttribute(XmlNode XmlDestination, string Name, string Value)
		{
			return SetAttribute(XmlDestination.OwnerDocument, XmlDestination, Name, Value);
		}

		/// <summary>
		/// Copies each child of the source as a name and text pair through SetParameter. A null
		/// source does nothing. Duplicate names overwrite the same destination child, so
		/// &lt;p&gt;&lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt;&lt;/p&gt; leaves &lt;a&gt;2&lt;/a&gt;.
		/// </summary>
		public static void SetParameters(XmlNode XmlSource, XmlDocument XmlDoc, XmlNode XmlDestination)
		{
			if (XmlSource != null)
				foreach (XmlNode child in XmlSource.ChildNodes)
					SetParameter(XmlDoc, XmlDestination, child.Name, child.InnerText);
		}

		/// <summary>
		/// Evaluates the expression with the node as context and converts the result with ToString;
		/// for example, count(*) over three children returns "3" and a boolean gives "True".
		/// </summary>
		public static string XPathEvaluate(XmlNode XmlSource, string XPath)
		{
			System.Xml.XPath.XPathNavigator xpathnavigator;
			string result;

			xpathnavigator = XmlSource.CreateNavigator();
			result = xpathnavigator.Evaluate(XPath).ToString();
			return result;
		}

		/// <summary>
		/// Builds a string by walking XmlData's children in order. Text nodes are appended
		/// literally. &lt;RegExp Source="xpath"&gt;pattern&lt;/RegExp&gt; appends capture group 1
		/// of the pattern matched against the source text. &lt;InnerText Source="xpath"/&gt;
		/// appends the source text. Any other child, including whitespace-only and CDATA nodes, is
		/// skipped. For example, "Ch &lt;RegExp Source="Title"&gt;(\d+)&lt;/RegExp&gt;" with Title
		/// "News 24" gives "Ch 24".
		/// </summary>
		public static string Resolve(XmlNode XmlData, XmlNode XmlReference)
		{
			string Result = "";

			foreach (XmlNode child in XmlData)
			{
				switch (child.Name)
				{
					case "#text":
						Result += child.InnerText;
						break;
					case "RegExp":
						// A missing Source attribute, or a Source path that selects nothing in
						// XmlReference, stops resolution with an exception instead of yielding an
						// empty piece.
						if(child.SelectSingleNode("@Source") == null)
							throw new Exception("Error resolving XMLNode " +XmlData.Name +". The <RegExp> tag is missing a 'Source' attribute");

						string XPath = child.SelectSingleNode("@Source").InnerText;
						if(XmlReference.SelectSingleNode(XPath) == null)
							throw new Exception("Error resolving XMLNode " +XmlData.Name +". The Source attribute point to node '" +XPath +"' which is not available in the XMLReference document");

						string Source = GetParameter(XmlReference, XPath);
						// An empty source appends nothing and the pattern is not run.
						if(Source != "")
						{
							string Pattern = child.InnerText;

							// The pattern is built on every call without options, so matching is
							// case-sensitive; when nothing matches, group 1 is empty and nothing
							// is appended.
							Regex   r       = new Regex(Pattern);
							Match   m       = r.Match(Source);

							Result += m.Groups[1].Value;
						}
						break;
					case "InnerText":
						if(child.SelectSingleNode("@Source") == null)
							throw new Exception("Error resolving XMLNode " +XmlData.Name +". The <InnerText> tag is missing a 'Source' attribute");

						string XPath2 = child.SelectSingleNode("@Source").InnerText;
						if(XmlReference.SelectSingleNode(XPath2) == null)
							throw new Exception("Error resolving XMLNode " +XmlData.Name +". The Source attribute point to node '" +XPath2 +"' which is not available in the XMLReference document");

						string Source2 = GetParameter(XmlReference, XPath2);
						Result += Source2;
						break;
				}
			}

			return Result;
		}

		/// <summary>
		/// Serializes the node with two-space indentation into a string.
		/// </summary>
		public static string WellFormedXmlText(XmlNode XmlSource)
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter XmlWrt = new XmlTextWriter(sw);

			// Indent the XML text.
			XmlWrt.Formatting = Formatting.Indented;
			XmlWrt.Indentation = 2;

			// Dump the results.
			XmlSource.WriteTo(XmlWrt);
			// Flush pushes the writer's buffered output into the StringWriter before it is read;
			// without it the result could be cut short.
			XmlWrt.Flush();
			return sw.ToString();
		}

		/// <summary>
		/// Parses the string first, so malformed input throws XmlException before any formatting is
		/// done.
		/// </summary>
		public static string WellFormedXmlText(string Source)
		{
			XmlDocument XmlDoc = new XmlDocument();

			XmlDoc.LoadXml(Source);
			return WellFormedXmlText(XmlDoc);
		}

		/// <summary>
		/// Parses only to test the text. The result comes back as the bool, and comment receives
		/// "Syntax OK" or the parser's error message.
		/// </summary>
		public static bool CheckSyntax(string source, ref string comment)
		{
			XmlDocument sampleDoc = new XmlDocument();
			try
			{
				sampleDoc.LoadXml(source);
				comment = "Syntax OK";
				return true;
			}
			catch(Exception e)
			{
				comment = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Transforms any illegal characters in the given string into their
		/// XML equivalent. For example, "Fish & Chips" becomes "Fish &amp; Chips"
		/// </summary>
		/// <param name="Input">The string to transform</param>
		/// <returns>A new string in which any illegal XML characters have been transformed.</returns>
		public static string ToText(string Input)
		{
			// The ampersand is replaced first; doing it later would turn the entities added by the
			// next lines into "&amp;lt;" and so on.
			Input = Input.Replace("&", "&amp;");
			Input = Input.Replace("<", "&lt;");
			Input = Input.Replace(">", "&gt;");
			Input = Input.Replace("'", "&apos;");
			// Only the pair LF then CR matches; a Windows "\r\n" is left alone here and later
			// becomes "&#13;&#10;". The "<br/>" added here is not escaped because the "<"
			// replacement has already run.
			Input = Input.Replace("\n\r", "<br/>");

			// Each character outside 32..127 becomes a decimal reference, e.g. tab (9) becomes
			// "&#9;" and 'é' (233) becomes "&#233;".
			char[] chars = Input.ToCharArray();
			// The result is rebuilt one character at a time by string concatenation.
			Input = "";

			foreach (char c in chars)
			{
				// Non-standard characters are written to the document using its
				// code instead. They have to be between 32 and 127, however
				if ((c > 31) && (c < 128))
					Input += c;
				else
					Input += "&#" + Convert.ToInt32(c) + ";";
			}

			return Input;
		}

		/// <summary>
		/// Returns input as an XPath string literal. Input containing both quote kinds becomes a
		/// concat() of the pieces split on single quotes, for example a'b"c becomes
		/// concat('a',"'",'b"c'). Input containing only single quotes is wrapped in double quotes,
		/// and input containing only double quotes is wrapped in single quotes. Input with no
		/// quotes is returned unchanged and unquoted, so the caller must add quotes itself.
		/// </summary>
		public static string SafeXpath(string input)
		{
			bool hasSingleQuote = input.IndexOf(@"'") > -1;
			bool hasDoubleQuote = input.IndexOf(@"""") > -1;
			StringBuilder resultBuilder = new StringBuilder();

			if (hasSingleQuote)
			{
				if (hasDoubleQuote)
				{
					string[] splittedInput = input.Split('\'');
					resultBuilder.Append("concat('");
					for (int i = 0; i < splittedInput.Length; i++)
					{
						if (i > 0)
						{
							resultBuilder.Append(@",""'"",'");
						}
						resultBuilder.Append(splittedInput[i] + @"'");
					}
					resultBuilder.Append(")");
					return resultBuilder.ToString();
				}
			}
			if (hasSingleQuote && !hasDoubleQuote)
			{
				resultBuilder.Append(@"""" + input + @"""");
				return resultBuilder.ToString();
			}
			if (!hasSingleQuote)
			{
				if (hasDoubleQuote)
				{
					resultBuilder.Append("'" + input + "'");
					return resultBuilder.ToString();
				}
			}

			return input;
		}
	}

    /// <summary>
	/// Summary description for XmlVarBase.
	/// </summary>
	public class XmlVarBase : MarshalByRefObject
    {
		/* Fields */
		protected System.Xml.XmlNode m_XmlNode;
		/// <summary>
		/// The context node the path is resolved under; m_XmlNode above is the bound node and stays
		/// null while the variable is deferred.
		/// </summary>
		protected System.Xml.XmlNode m_XmlParent;
		/// <summary>
		/// A relative path used to create the node and to find it again on Reload; when null, the
		/// variable binds to the parent itself.
		/// </summary>
		protected string   m_XPath;
		/// <summary>
		/// The text written when the path has to be created.
		/// </summary>
		protected string   m_Default;

		/* Constructeurs */
		public XmlVarBase(XmlNode MyNode)
		{
			// Binds an existing node and takes its parent from it. m_XPath stays null, so a later
			// Reload binds to whatever parent is passed in.
			m_XmlNode   = MyNode;
			m_XmlParent = m_XmlNode.ParentNode;
		}


		/// <summary>
		/// With a null parent the variable is left unbound, which RegisterChild uses for deferred
		/// children; otherwise the path is found, or created and filled with Default.
		/// </summary>
		public XmlVarBase(XmlNode ParentNode, string XPath,string Default)
		{
			m_Default   = Default;
			m_XPath     = XPath;
			m_XmlParent = ParentNode;

			if (ParentNode != null)
				m_XmlNode   = CreateNode(ParentNode,m_XPath,m_Default);
		}

		public override System.String ToString()
		{
			// An unbound variable reads as an empty string.
			if (m_XmlNode == null) return "";
			return m_XmlNode.InnerText;
		}

		#region Public methods
		/// <summary>
		/// Compares the wrapped nodes; XmlNode does not override Equals, so two wrappers are equal
		/// only when they wrap the same node instance.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(object.ReferenceEquals(obj, null))
				return false;

			XmlVarBase other = (XmlVarBase)obj;
			return other.Xml.Equals(this.Xml);
		}

		// Used to avoid the warning stating that the class override
		// equal and but not the hashcode
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		#endregion

		#region Public properties
		public string Identifier
		{
			// Gives a diagnostic label built from XmlNode.ToString, which is the node's type name,
			// followed by "[xpath]"; an unbound variable shows its parent followed by "???". For
			// example, a bound element with XPath "Freq" gives "System.Xml.XmlElement[Freq]".
			get { return m_XmlNode == null ? m_XmlParent.ToString() + "???" + (m_XPath == null ? "" : "["+m_XPath+"]") : m_XmlNode.ToString() + (m_XPath == null ? "" : "["+m_XPath+"]");}
		}
		public XmlNode Xml
		{
			get { return m_XmlNode;}
		}
		public string InnerText
		{
			// An unbound variable reads "", and writes to it are silently dropped;
			// XmlVarElement.Set is the write that creates the node.
			get { return m_XmlNode == null ? "" : m_XmlNode.InnerText; }
			set
			{
				if (m_XmlNode == null) return;
				m_XmlNode.InnerText = value;
			}
		}
		#endregion

		/// <summary>
		/// Rebinds under a new parent and recreates the path with the default if it is missing;
		/// text already present in the new tree is kept.
		/// </summary>
		public virtual void Reload(XmlNode XmlParent)
		{
			m_XmlParent = XmlParent;
			m_XmlNode   = CreateNode(XmlParent,m_XPath,m_Default);
		}

		/// <summary>
		/// Returns the value of a specific attribute of the current node
		/// </summary>
		/// <param name="Name">Attribute name</param>
		/// <returns>Attribute value</returns>
		public string GetAttribute(string Name)
		{
				// The node must be bound and the attribute must exist, because GetNamedItem yields
				// null for an unknown name and its text is then read.
				return m_XmlNode.Attributes.GetNamedItem(Name).InnerText;
		}
		/// <summary>
		/// Sets the value of a given paramater in the current node
		/// </summary>
		/// <param name="Name">Name of the paramater ot set</param>
		/// <param name="Value">Value to set</param>
		public void SetAttribute(string Name, string Value)
		{
				// Upsert: appends a new attribute when none has this name, otherwise overwrites
				// the existing attribute's value.
				if (m_XmlNode == null)
					throw new Exception("Cannot set an attribute to a node that has not been defined");

				if (m_XmlNode.Attributes[Name] == null)
				{
					XmlAttribute attribute = m_XmlNode.OwnerDocument.CreateAttribute(Name);
					attribute.InnerText = Value;
					m_XmlNode.Attributes.Append(attribute);
				}
				else
					m_XmlNode.Attributes.GetNamedItem(Name).InnerText = Value;
			}

		/// <summary>
		/// Find-or-create: a null XPath returns MyNode itself, and a path that already resolves
		/// returns the match without applying Default. Otherwise each '/' segment is descended into
		/// when it exists, created as an element when missing, or written as an attribute when it
		/// starts with "@". For example, &lt;cfg/&gt; with "Tuner/Freq" and Default "0" becomes
		/// &lt;cfg&gt;&lt;Tuner&gt;&lt;Freq&gt;0&lt;/Freq&gt;&lt;/Tuner&gt;&lt;/cfg&gt;, and Freq
		/// is returned.
		/// </summary>
		protected static XmlNode CreateNode(System.Xml.XmlNode MyNode, string XPath,  string Default)
		{
			if (XPath == null)
				return MyNode;

			if (MyNode.SelectSingleNode(XPath) == null)
			{
				System.Xml.XmlNode ParentNode = MyNode;
				string[] Names = XPath.Split('/');
				foreach(string ToCreate in Names)
				{
					if (ParentNode.SelectSingleNode(ToCreate) != null)
						ParentNode = ParentNode.SelectSingleNode(ToCreate);
					else
					{
						if (ToCreate.StartsWith("@"))
							ParentNode = XmlUtils.SetAttribute(ParentNode, ToCreate.Substring(1), Default);
						else
							ParentNode = XmlUtils.CreateNode(ParentNode, ToCreate);
					}
				}

				// The full path did not exist, so Default becomes the content of the last node on
				// the path.
				ParentNode.InnerText = Default;
				return ParentNode;
			}

			else
				return MyNode.SelectSingleNode(XPath);
		}

		/// <summary>
		/// RemoveAll drops the node's children and attributes, but the node stays in the tree and
		/// stays bound.
		/// </summary>
		public void Clear()
		{
			if (m_XmlNode != null)
				m_XmlNode.RemoveAll();
		}
	}

    /// <summary>
    /// An element variable whose node may be created on its first write.
    /// </summary>
    public class XmlVarElement : XmlVarBase
	{
		public XmlVarElement(XmlNode MyNode , string Name, string Default): base(MyNode, Name, Default)
        {
		}
		
		/// <summary>
		/// A deferred variable is bound on its first write by creating its path under the stored
		/// parent, and then Value is written.
		/// </summary>
		public void Set(string Value)
		{
			if (m_XmlNode == null)
				m_XmlNode = CreateNode(m_XmlParent, m_XPath,Value);

			m_XmlNode.InnerText = Value;
		}

		/// <summary>
		/// Returns true only for a bound node with non-empty text.
		/// </summary>
		public bool IsDefined()
        {
			if (m_XmlNode == null) return false;
			return m_XmlNode.InnerText != "";
		}
	}

    /// <summary>
    /// Stores a boolean as the text "1" or "0".
    /// </summary>
    public class XmlVarBool01 : XmlVarElement
    {
        public XmlVarBool01(XmlNode MyNode, string Name, bool Default)
            : base(MyNode, Name, Default ? "1" : "0")
        {
        }

        /// <summary>
        /// Only the exact text "1" is true; "true", " 1" and an unbound variable all read as false.
        /// </summary>
        public static implicit operator bool(XmlVarBool01 Var)
        {
            if (Var.m_XmlNode == null)
                return false;

            return Var.m_XmlNode.InnerText == "1";
        }

    }

    /// <summary>
    /// Keeps its value in a CDATA section under the node, so the text does not need to be escaped.
    /// </summary>
    public class XmlVarData : XmlVarBase
	{
		private System.Xml.XmlNode m_XmlData=null;

		/// <summary>
		/// The base creates the path with a null default, so the parent must be non-null. The last
		/// child is reused when it is a CDATA section; otherwise a new section holding Default is
		/// appended.
		/// </summary>
		public XmlVarData(XmlNode MyNode , string Name, string Default): base(MyNode, Name, null)
		{
			if (m_XmlNode.HasChildNodes && (m_XmlNode.LastChild.NodeType == XmlNodeType.CDATA))
				m_XmlData = m_XmlNode.LastChild;

			if (m_XmlData == null)
			{
				m_XmlData = m_XmlNode.OwnerDocument.CreateCDataSection(Default);
				((XmlCDataSection)m_XmlData).Value = Default;
				m_XmlNode.AppendChild(m_XmlData);
			}
		}

		/// <summary>
		/// Writes only into the CDATA section, so other children of the node are left as they are.
		/// </summary>
		public void Set(string Value)
		{
				((XmlCDataSection)m_XmlData).Value = Value;
		}

		public static implicit operator string(XmlVarData Var)
		{
			System.Xml.XmlCDataSection TOTO2;

			TOTO2 = (XmlCDataSection)Var.m_XmlData;
			return TOTO2.Value;
		}
	}

	/// <summary>
	/// Summary description for XmlVarNode.
	/// </summary>
	public class XmlVarNode : XmlVarBase
	{
		/// <summary>
		/// Created on first use and keyed by XPath; holds both XmlVarString and XmlVarNode
		/// children, and an XPath registered as one of these types must not be requested as the
		/// other, because the stored object is cast.
		/// </summary>
		SortedList m_RegisteredChilds;

		public XmlVarNode(XmlNode rootNode): base(rootNode)
		{
		}


		/// <summary>
		/// GetNode finds or creates the child before the base constructor binds it; the stored name
		/// then lets Reload find that child again under a new parent.
		/// </summary>
		public XmlVarNode(XmlVarNode xparent, string name)
			:
			base(GetNode(xparent,name))
		{
			m_XPath   = name;
			m_Default = "";
		}

		public string OuterXml
		{
			get { return m_XmlNode.OuterXml; }
		}

		public string InnerXml
		{
			get { return m_XmlNode.InnerXml; }
		}

		/// <summary>
		/// Adds a child to the current node.
		/// The child will receive any automatic update through the Reload
		/// function. Registered children are stored in a list.
		/// Most registered will be released when this parent node is released.
		/// Beware! If many thousands
		/// of children are registered at the same time, performance may be at stake.
		/// </summary>
		public XmlVarString RegisterChild(string xpath, string DefaultValue, bool RegisterNow)
		{
			if (m_RegisteredChilds == null)
				m_RegisteredChilds = new SortedList();

			// The default value is used only on first registration; a repeated xpath returns the
			// same instance.
			XmlVarString child = (XmlVarString ) m_RegisteredChilds[xpath];
			// Check if the child already exists
			if (child == null)
			{
				// Create the element
				if (RegisterNow)
					child = new XmlVarString(Xml,xpath, DefaultValue);
				else
					child = new XmlVarString(null,xpath, DefaultValue);

				// Add to the collection
				m_RegisteredChilds.Add(xpath, child);
			}
			// A deferred child stays unbound until Reload or its own Set creates the node.
			return child;
		}
		/// <summary>
		/// This child is always created immediately under the current node.
		/// </summary>
		public XmlVarNode RegisterChild(string xpath)
		{
			if (m_RegisteredChilds == null)
				m_RegisteredChilds = new SortedList();

			XmlVarNode child = (XmlVarNode ) m_RegisteredChilds[xpath];
			// Check if the child already exists
			if (child == null)
			{
				// Create the element
				child = new XmlVarNode(this,xpath);
				// Add to the collection
				m_RegisteredChilds.Add(xpath, child);
			}
			return child;
		}
	

		/// <summary>
		/// The node itself is rebound first, because each registered child then rebuilds its path
		/// under the new m_XmlNode. XmlVarDocument.LoadXml relies on this, so a child registered as
		/// "Tuner/Freq" is recreated with its default when the new content lacks it.
		/// </summary>
		public override void Reload(XmlNode XmlParent)
		{
			base.Reload(XmlParent);
			if (m_RegisteredChilds == null)
				return;

			foreach (XmlVarBase var in m_RegisteredChilds.Values)
				var.Reload(m_XmlNode);
		}

		/// <summary>
		/// Always appends a new element, even when one with the same name exists; the returned
		/// wrapper has no XPath.
		/// </summary>
		public XmlVarNode CreateNode(string Name)
		{
			XmlNode child = m_XmlNode.OwnerDocument.CreateElement(Name);
			m_XmlNode.AppendChild(child);

			return new XmlVarNode(child);
		}
		/// <summary>
		/// index counts element children only and must lie within 0 to Count-1, or be 0 when there
		/// are none. For children &lt;a/&gt;, a text node and &lt;b/&gt;, index 1 skips the text
		/// node and inserts before &lt;b/&gt;.
		/// </summary>
		public XmlVarNode InsertElement(int index, string Name)
		{
			Calbelia.Diagnostics.DesignByContract.Assert.InRange(index, 0, Elements().Count == 0 ? 0 : Elements().Count - 1);
			XmlNode newElement = m_XmlNode.OwnerDocument.CreateElement(Name);

			IEnumerator     ienum = m_XmlNode.GetEnumerator();
			int i = -1;
			bool endOfIEnum=false;
			do
			{
				endOfIEnum = ! ienum.MoveNext();
				if(!endOfIEnum && ienum.Current as XmlNode is System.Xml.XmlElement)
					i++;
			} while(!endOfIEnum && i < index);
			// The end of the children is reached only when there are no element children, because
			// the assert caps index at Count-1.
			if(endOfIEnum)
			{
				m_XmlNode.AppendChild(newElement);
			}
			else
			{
				m_XmlNode.InsertBefore(newElement, ienum.Current as XmlNode);
			}
			return new XmlVarNode(newElement);
		}

		/// <summary>
		/// Remove a node from the tree.
		/// </summary>
		public void RemoveNode( XmlVarNode XNode)
		{
			// XNode must wrap a direct child of this node; its wrapper keeps pointing at the node
			// after it is detached.
			Xml.RemoveChild(XNode .Xml);
		}

		public string Evaluate(string xpath)
		{
			System.Xml.XPath.XPathNavigator xpathnavigator;
			string result;

			xpathnavigator = m_XmlNode.CreateNavigator();
			result = xpathnavigator.Evaluate(xpath).ToString();
			return result;
		}

		/// <summary>
		/// Gets the value associated with a variable. 
		/// If the variable is not present, returns null.
		/// </summary>
		public string GetVariable(string xpath)
		{
			// A null default lets a caller tell a missing variable from an empty one.
			return GetVariable(xpath, null);
		}

		/// <summary>
		/// Gets the value associated with a variable. 
		/// If the variable is not present, returns the Default string.
		/// </summary>
		public string GetVariable(string xpath, string Default)
		{
			XmlNode var = m_XmlNode.SelectSingleNode(xpath);

			if (var == null)
				return Default;
			else
				return var.InnerText;
		}

		/// <summary>
		/// Gets the value associated with a variable. The namespaces are included in the xpath expression
		/// If the variable is not present, returns the Default string.
		/// </summary>
		public string GetVariable(string xpath, string Default, System.Xml.XmlNamespaceManager nameSpaceManager)
		{
			XmlNode var = m_XmlNode.SelectSingleNode(xpath, nameSpaceManager);

			if (var == null)
				return Default;
			else
				return var.InnerText;
		}

		/// <summary>
		/// Walks the path segments, reusing the first matching child or creating it. Unlike
		/// XmlVarBase.CreateNode, an existing final node has its text overwritten. For example,
		/// "Tuner/Freq" with "5" gives &lt;Tuner&gt;&lt;Freq&gt;5&lt;/Freq&gt;&lt;/Tuner&gt;.
		/// </summary>
		public void SetVariable(string xpath, string Value)
		{
			XmlVarNode NewNode;

			// Split the Xpath
			string[] NameList=xpath.Split ('/');

			XmlVarNode CurrentNode = this;
			foreach (string NewNodeName in NameList  )
			{
				// A segment containing '@' becomes an attribute named without its first character,
				// set on the current node, and the walk ends there; for example, "Tuner/@freq"
				// gives <Tuner freq="5"/>.
				if (NewNodeName.IndexOf('@') > -1)
				{
					CurrentNode.SetAttribute( NewNodeName.Remove(0,1),Value);
					return;
				}
				NewNode = CurrentNode.SelectSingleNode(NewNodeName);
				if (NewNode == null)
					NewNode = CurrentNode.CreateNode(NewNodeName);

				CurrentNode = NewNode;
			}

			// Setting InnerText replaces all existing content of the final element.
			CurrentNode.InnerText = Value;
		}

		/// <summary>
		/// Selects a list of nodes matching the XPath expression.
		/// </summary>
		public System.Collections.ArrayList SelectNodes(string xpath)
		{
			// Each match is wrapped in a new, unregistered XmlVarNode, so Reload does not update
			// it; when nothing matches the list is empty.
			System.Collections.ArrayList nodeList = new System.Collections.ArrayList();
			XmlNodeList nodes = m_XmlNode.SelectNodes(xpath);

			foreach (XmlNode nodeElement in nodes)
				nodeList.Add(new XmlVarNode(nodeElement));

			return nodeList;
		}

		/// <summary>
		/// Selects a list of nodes matching the XPath expression.
		/// </summary>
		public System.Collections.ArrayList SelectNodes(string xpath, XmlNamespaceManager nameSpaceManager)
		{
			System.Collections.ArrayList nodeList = new System.Collections.ArrayList();
			XmlNodeList nodes = m_XmlNode.SelectNodes(xpath, nameSpaceManager);

			foreach (XmlNode nodeElement in nodes)
				nodeList.Add(new XmlVarNode(nodeElement));

			return nodeList;
		}

		/// <summary>
		/// Recover the childs
		/// </summary>
		public System.Collections.ArrayList ChildNodes()
		{
			// Text, comment and whitespace children are wrapped too; Elements keeps only
			// XmlElement children.
			System.Collections.ArrayList nodeList = new System.Collections.ArrayList();

			foreach (XmlNode nodeElement in m_XmlNode)
				nodeList.Add(new XmlVarNode(nodeElement));

			return nodeList;
		}
		/// <summary>
		/// Recover the childs
		/// </summary>
		public System.Collections.ArrayList Elements()
		{
			System.Collections.ArrayList nodeList = new System.Collections.ArrayList();
			foreach (XmlNode nodeElement in m_XmlNode)
				if (nodeElement as System.Xml.XmlElement != null)
					nodeList.Add(new XmlVarNode(nodeElement));

			return nodeList;
		}
		/// <summary>
		/// Selects the first node matching the XPath expression.
		/// </summary>
		public XmlVarNode SelectSingleNode(string xpath)
		{
			XmlNode node = m_XmlNode.SelectSingleNode(xpath);
			if (node == null)
				return null;

			return new XmlVarNode(node);
		}
		/// <summary>
		/// Selects the first node matching the XPath expression.
		/// including the namespaces definition
		/// </summary>
		public XmlVarNode SelectSingleNode(string xpath, XmlNamespaceManager nameSpaceManager)
		{
			XmlNode node = m_XmlNode.SelectSingleNode(xpath, nameSpaceManager);
			if (node == null)
				return null;

			return new XmlVarNode(node);
		}

		/// <summary>
		/// Determines wether a node or infact Not
		/// </summary>
		public bool HasNode(string xpath)
		{
			return (!(m_XmlNode.SelectSingleNode(xpath) == null));
		}

		/// <summary>
		/// Returns the last match in document order, or null when nothing matches.
		/// </summary>
		public XmlVarNode SelectLastNode(string xpath)
		{
			XmlNodeList nodes = m_XmlNode.SelectNodes(xpath);

			if (nodes.Count == 0)
				return null;
			
			return new XmlVarNode(nodes.Item(nodes.Count-1));
		}

		/// <summary>
		/// Wraps the matches in one &lt;Index&gt; root so the result is a single element; for
		/// example, two &lt;a/&gt; matches give "&lt;Index&gt;&lt;a/&gt;&lt;a/&gt;&lt;/Index&gt;".
		/// </summary>
		public string SelectNodesOuterXml(string xpath)
		{
			string result = "<Index>";

			XmlNodeList nodes = m_XmlNode.SelectNodes(xpath);

			foreach (XmlNode nodeElement in nodes)
				result += nodeElement.OuterXml;

			result += "</Index>";

			return result;
			
		}

		/// <summary>
		/// The stylesheet is loaded from the file on every call, and XmlUrlResolver resolves
		/// references both while loading and while transforming.
		/// </summary>
		public string XslTransform(string XslFileName, System.Xml.Xsl.XsltArgumentList ArgList)
		{
			System.Xml.Xsl.XslTransform aTransformer = new System.Xml.Xsl.XslTransform();
			System.Xml.XmlResolver     res = new System.Xml.XmlUrlResolver();
			
			aTransformer.Load(XslFileName, res);
			StringWriter sw = new StringWriter();
			System.Xml.XPath.XPathNavigator xpathnavigator;

			// When the bound node is not the document element, its OuterXml is parsed into a new
			// document, so the stylesheet sees that node as the root and nothing outside it.
			if (m_XmlNode == m_XmlNode.OwnerDocument.DocumentElement)
				xpathnavigator = m_XmlNode.CreateNavigator();
			else
			{
				System.Xml.XmlDocument TempDoc = new XmlDocument();
				TempDoc.LoadXml(m_XmlNode.OuterXml);
				xpathnavigator = TempDoc.CreateNavigator();
			}


			aTransformer.Transform(xpathnavigator, ArgList, sw, res);
			return sw.ToString();

		}

		/// <summary>
		/// Static because it runs in the base constructor call, before this instance exists; name
		/// is used both as the lookup XPath and as the new element's name.
		/// </summary>
		private static XmlNode GetNode(XmlVarNode xparent, string name)
		{
			System.Xml.XmlNode testnode = xparent.Xml.SelectSingleNode(name);
			if(testnode == null)
			{
				testnode = xparent.CreateNode(name).Xml;
			}
			return testnode;
		}
        
    }
}

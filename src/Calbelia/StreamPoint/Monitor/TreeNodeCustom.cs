/*
 * Shows an arbitrary object in the monitor tree by reading attributes on its members through
 * reflection. The constructor adds one empty child per member that has any attribute, so a node
 * with such members can be expanded before its real children exist. Enumerate replaces those
 * children with real nodes for navigation members and for each element of collection properties.
 * ShowProperties builds a property bag whose get and set handlers read and write members again
 * through RetrieveLinkedObject. ShowContextMenu turns action attributes on the type and on its
 * methods into menu items.
 */
namespace Calbelia.StreamPoint.Monitor
{
	using System;
    using System.Drawing.Design;
    using System.Reflection;
	using System.Collections;
	using System.Windows.Forms;

	using Calbelia.IO;
	using Calbelia.StreamPoint.Text;
	using Calbelia.StreamPoint.Device.Core;
	using Calbelia.StreamPoint.Device.Vmm;

	public class TreeNodeCustom : System.Windows.Forms.TreeNode
	{
		object m_object;
		IDevice m_device;
		IMemoryDisplay m_memoryDisplay;
		
		private TreeNodeCustom()
		{

		}

		public TreeNodeCustom(string Name, object obj, IDevice device, IMemoryDisplay memoryDisplay) : base (Name)
		{
			m_object = obj;
			m_device = device;
			m_memoryDisplay = memoryDisplay;

			// A node for a null object gets no children and cannot be expanded.
			if( m_object != null)
			{
				foreach( MemberInfo memberInfo in m_object.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
				{
					object[] attrs = memberInfo.GetCustomAttributes(true);
					if (attrs.Length > 0)
					{
						this.Nodes.Add(new TreeNode());
					}
				}
			}
		}

		public bool ContainsText(string text)
		{
			return (this.Text.IndexOf(text, 0) != -1);
		}

		public TreeNodeCollection Enumerate()
		{
			// The empty children from the constructor are dropped first, and repeated calls do not
			// add duplicates.
			this.Nodes.Clear();
			foreach( MemberInfo memberInfo in m_object.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
			{
				foreach (Attribute attr in memberInfo.GetCustomAttributes(true))
				{
					if( attr is MonitorNavigationAttribute )
					{
						MonitorNavigationAttribute navigationAttr = (MonitorNavigationAttribute) attr;

						string attrName = navigationAttr.Name;

						// A method member is only invoked when it returns an IMemoryBlock;
						// otherwise the child node is built on null.
						object linkedObject = RetrieveLinkedObject(memberInfo, m_object);
						if( linkedObject is IMemoryBlock)
						{
							// A VirtualAddress of 0x1234 gives the suffix " [0x001234]".
							attrName += " [0x" + ((IMemoryBlock) linkedObject).VirtualAddress.ToString("X06") + "]" + ((linkedObject == null) ? " is null" : string.Empty);
						}
						TreeNode node = new TreeNodeCustom(attrName, linkedObject, m_device, m_memoryDisplay);
						this.Nodes.Add(node);
					}
					if( attr is MonitorCollectionAttribute )
					{
						MonitorCollectionAttribute collectionAttr = (MonitorCollectionAttribute) attr;
						// The collection attribute is assumed to sit on a property whose value is
						// enumerable; each element becomes its own child node.
						PropertyInfo propertyInfo = (PropertyInfo) memberInfo;

						foreach( object val in (IEnumerable) propertyInfo.GetValue(m_object, null))
						{
							string valText;
							if( val != null )
							{
								valText = val.GetType().Name;
								// A navigation attribute on the element's type replaces the type
								// name, and only the first one found is used.
								foreach (Attribute baseAttr in val.GetType().GetCustomAttributes(typeof(MonitorNavigationAttribute), true))
								{
									valText = ((MonitorNavigationAttribute) baseAttr).Name;
									break;
								}
								if( val is IMemoryBlock)
								{
									valText += " [0x" + ((IMemoryBlock) val).VirtualAddress.ToString("X06") + "]";
								}
							}
							else
							{
								// Null elements still get a node, labelled "Null", which has no
								// children.
								valText = "Null";
							}
							TreeNode node = new TreeNodeCustom(valText, val, m_device, m_memoryDisplay);
							this.Nodes.Add(node);

						}
					}
				}
			}
			return this.Nodes;
		}

		public void ShowProperties(PropertyGrid m_propertyGrid, System.Windows.Forms.TextBox txtProperties)
		{
			if (m_object == null)
			{
				m_propertyGrid.SelectedObject = null;
				return;
			}

			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(OnGetPropertyValue);
			bag.SetValue += new PropertySpecEventHandler(OnSetPropertyValue);

			foreach (MemberInfo memberInfo in m_object.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
			{
				foreach( MonitorPropertyAttribute propertyAttr in memberInfo.GetCustomAttributes(typeof(MonitorPropertyAttribute), true))
				{
					object linkedObject = RetrieveLinkedObject(memberInfo, m_object);
					// With no name in the attribute, the member's own name is used.
					string name = propertyAttr.Name == null ? memberInfo.Name : propertyAttr.Name;

					PropertySpec prop;

					// Members that hold a memory block get a modal editor and converter so another
					// object can be picked for them.
					if( linkedObject is IMemoryBlock )
					{
						prop = new PropertySpec(name, typeof(string), propertyAttr.Category, null, null, typeof(TypeEditorPtrObjectBase), typeof(PtrObjectBaseTypeConverter));
					}
					else
					{
						prop = new PropertySpec(name, typeof(string), propertyAttr.Category);
					}

					// Tag keeps the member so that the get and set handlers can find it again.
					prop.Tag = memberInfo;
					prop.DefaultValue = linkedObject == null ? "<null>" : "[" + linkedObject.GetType().Name + "]";
					prop.Description = "[" + m_object.GetType().Name + "]";

					bag.Properties.Add(prop);
				}
			}
			
			m_propertyGrid.SelectedObject = bag;
		}

		public void ShowContextMenu(ContextMenu contextMenu)
		{
			// Items from the previous node are removed even when this node's object is null.
			contextMenu.MenuItems.Clear();

			if (m_object == null)
			{
				return;
			}

			foreach( Attribute attr in m_object.GetType().GetCustomAttributes(true))
			{
				if( attr is MonitorActionAttribute)
				{
					MonitorActionAttribute actionAttr = (MonitorActionAttribute) attr;
					// Attributes on the type itself give an invoker with no method; those on
					// methods pass that method.
					MethodInvoker invoker = new MethodInvoker(m_object, null, actionAttr, this, m_device, m_memoryDisplay);
					MenuItem menuItem = new MenuItem(actionAttr.Text, new EventHandler(invoker.OnInvoke));
					contextMenu.MenuItems.Add(menuItem);
				}
			}

			BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
			foreach( MethodInfo methodInfo in m_object.GetType().GetMethods(flags))
			{
				foreach (Attribute attr in methodInfo.GetCustomAttributes(true))
				{
					if( attr is MonitorActionAttribute)
					{
						MonitorActionAttribute actionAttr = (MonitorActionAttribute) attr;
						MethodInvoker invoker = new MethodInvoker(m_object, methodInfo, actionAttr, this, m_device, m_memoryDisplay);
						MenuItem menuItem = new MenuItem(actionAttr.Text, new EventHandler(invoker.OnInvoke));
						contextMenu.MenuItems.Add(menuItem);
					}
				}
			}
		}

		private object RetrieveLinkedObject(MemberInfo memberInfo, object obj)
		{
			Type memoryBlockType = typeof(IMemoryBlock);
			// Methods are invoked without arguments; fields and properties are read directly; any
			// other member kind gives null.
			switch (memberInfo.MemberType)
			{
				case MemberTypes.Method:
					MethodInfo methodInfo = (MethodInfo) memberInfo;
					if( memoryBlockType.IsAssignableFrom(methodInfo.ReturnType))
					{
						return methodInfo.Invoke(obj, null);
					}
					break;
				case MemberTypes.Field:
					FieldInfo fieldInfo = (FieldInfo) memberInfo;
					return fieldInfo.GetValue(obj);
				case MemberTypes.Property:
					PropertyInfo propertyInfo = (PropertyInfo) memberInfo;
					return propertyInfo.GetValue(obj, null);
				default:
					break;
			}

			return null;
		}

		private void OnGetPropertyValue(object sender, PropertySpecEventArgs e)
		{
			MemberInfo memberInfo = (MemberInfo) e.Property.Tag;

			object linkedObject = RetrieveLinkedObject(memberInfo, m_object);
			if( linkedObject == null )
			{
				e.Value = "<null>";
				return;
			}
			// Every value reaches the grid as text, and a null member shows as "<null>".
			e.Value = linkedObject.ToString();
		}

		// This method can be called by the user to set Properties values from the Property Grid
		private void OnSetPropertyValue(object sender, PropertySpecEventArgs e)
		{
			MemberInfo memberInfo = (MemberInfo) e.Property.Tag;

			object linkedObject = RetrieveLinkedObject(memberInfo, m_object);
			
			// Only fields and properties can be written. The grid value is converted to the
			// member's type when it is not already of that type.
			switch (memberInfo.MemberType)
			{
				case MemberTypes.Field:
					FieldInfo fieldInfo = (FieldInfo) memberInfo;
					fieldInfo.SetValue(m_object, ConvertToMemberType(e.Value, fieldInfo.FieldType));
					break;
				case MemberTypes.Property:
					PropertyInfo propertyInfo = (PropertyInfo) memberInfo;
					propertyInfo.SetValue(m_object, ConvertToMemberType(e.Value, propertyInfo.PropertyType), null);
					break;
			}
		}

		private static object ConvertToMemberType(object value, Type type)
		{
			// A string "12" for an int member goes through the int converter and becomes 12; text
			// it cannot convert makes ConvertFrom throw.
			if (value == null || type.IsInstanceOfType(value))
				return value;
			return System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFrom(value);
		}
	}

	/// <summary>
	/// Opens a modal selection form for memory block properties; OK returns the form's result, and
	/// any other answer keeps the old value.
	/// </summary>
	public class TypeEditorPtrObjectBase : UITypeEditor
	{
		public TypeEditorPtrObjectBase()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			SelectObjectBaseForm form = new SelectObjectBaseForm();
			if (form.ShowDialog() == DialogResult.OK)
				return form.Result;

			return value;
		}
	}
}

/*
 * Lets a property grid edit properties that exist only as PropertySpec entries. Because
 * PropertyBag implements ICustomTypeDescriptor, the grid asks it rather than reflection for its
 * properties, and GetProperties wraps each spec in a PropertySpecDescriptor that carries its
 * category, description, editor and converter as attributes. The descriptors hold no values: a
 * read raises the bag's GetValue event and a write raises SetValue, so the bag's owner stores the
 * values and tells the specs apart by Name or Tag. The other descriptor queries fall back to
 * TypeDescriptor's defaults for the bag itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// One property that a PropertyBag shows in a property grid.
	/// </summary>
	public class PropertySpec
	{
		public string Name;
		public Type Type;
		public string Category;
		public string Description;
		/// <summary>
		/// DefaultValue is what a read returns when no handler sets a value, and what a reset
		/// writes back; null turns reset off.
		/// </summary>
		public object DefaultValue;
		/// <summary>
		/// EditorType is registered as an editor of base type UITypeEditor.
		/// </summary>
		public Type EditorType;
		public Type ConverterType;
		/// <summary>Left to the bag's owner, to find what the property stands for.</summary>
		public object Tag;

		public PropertySpec(string name, Type type, string category)
			: this(name, type, category, null, null)
		{
		}

		public PropertySpec(string name, Type type, string category, string description)
			: this(name, type, category, description, null)
		{
		}

		public PropertySpec(string name, Type type, string category, string description, object defaultValue)
			: this(name, type, category, description, defaultValue, null, null)
		{
		}

		/// <summary>
		/// The shorter overloads pass null for whatever they omit.
		/// </summary>
		public PropertySpec(string name, Type type, string category, string description, object defaultValue, Type editorType, Type converterType)
		{
			Name = name;
			Type = type;
			Category = category;
			Description = description;
			DefaultValue = defaultValue;
			EditorType = editorType;
			ConverterType = converterType;
		}
	}

	/// <summary>
	/// An object whose properties are those of its Properties list, for a property grid: the grid
	/// reads and writes them through the GetValue and SetValue events.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		/// <summary>
		/// Holds PropertySpec objects only: GetProperties casts every element, so any other type
		/// added here throws InvalidCastException there.
		/// </summary>
		private ArrayList m_properties = new ArrayList();

		public event PropertySpecEventHandler GetValue;
		public event PropertySpecEventHandler SetValue;

		/// <summary>The PropertySpec of each property, in display order.</summary>
		public ArrayList Properties
		{
			get { return m_properties; }
		}

		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			// With no handler, a read keeps the value the args started with, which is the default.
			if (GetValue != null)
				GetValue(this, e);
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			if (SetValue != null)
				SetValue(this, e);
		}

		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private PropertyBag m_bag;
			private PropertySpec m_spec;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attributes)
				: base(spec.Name, attributes)
			{
				m_bag = bag;
				m_spec = spec;
			}

			public override Type ComponentType
			{
				get { return m_bag.GetType(); }
			}

			public override bool IsReadOnly
			{
				// Every property is editable in the grid; whether a write takes effect is up to
				// the SetValue handler.
				get { return false; }
			}

			public override Type PropertyType
			{
				get { return m_spec.Type; }
			}

			public override bool CanResetValue(object component)
			{
				// Reset needs a non-null default that differs from the current value: with default
				// 5, a value of 7 allows it and a value of 5 does not; the check itself raises
				// GetValue.
				return m_spec.DefaultValue != null && !m_spec.DefaultValue.Equals(GetValue(component));
			}

			public override object GetValue(object component)
			{
				// The args start at the default, so a handler that leaves Value alone yields the
				// default.
				PropertySpecEventArgs e = new PropertySpecEventArgs(m_spec, m_spec.DefaultValue);
				m_bag.OnGetValue(e);
				return e.Value;
			}

			public override void ResetValue(object component)
			{
				SetValue(component, m_spec.DefaultValue);
			}

			public override void SetValue(object component, object value)
			{
				m_bag.OnSetValue(new PropertySpecEventArgs(m_spec, value));
			}

			public override bool ShouldSerializeValue(object component)
			{
				// A value equal to its default is not serialized, and the grid shows it in regular
				// rather than bold type.
				return CanResetValue(component);
			}
		}

		#region ICustomTypeDescriptor

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();
			foreach (PropertySpec spec in m_properties)
			{
				// The attributes argument is not consulted: every spec yields a descriptor, in
				// list order, with attributes only for its non-null settings.
				ArrayList attrs = new ArrayList();
				if (spec.Category != null)
					attrs.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null)
					attrs.Add(new DescriptionAttribute(spec.Description));
				if (spec.EditorType != null)
					attrs.Add(new EditorAttribute(spec.EditorType, typeof(UITypeEditor)));
				if (spec.ConverterType != null)
					attrs.Add(new TypeConverterAttribute(spec.ConverterType));
				descriptors.Add(new PropertySpecDescriptor(spec, this, (Attribute[])attrs.ToArray(typeof(Attribute))));
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(new Attribute[0]);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			// With no default property, the grid preselects none.
			return null;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// The grid passes this bag as the component to each descriptor, and each descriptor
			// goes to its own bag anyway.
			return this;
		}

		#endregion
	}
}

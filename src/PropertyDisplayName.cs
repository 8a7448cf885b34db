/*
 * Lets a property grid show a property under a caption given by an attribute instead of its code
 * name. The converter takes the browsable properties and wraps each one in a descriptor whose
 * DisplayName reads the attribute. Reads, writes, resets, editors and converters pass straight
 * through to the wrapped descriptor.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace LaUnch
{
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyDisplayNameAttribute : System.Attribute
	{
		string name;

		public PropertyDisplayNameAttribute(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return GetName(CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Ignores the culture and returns the constructor's text; Name goes through this virtual
		/// with the current culture, so an override can vary the text.
		/// </summary>
		public virtual string GetName(CultureInfo culture)
		{
			return name;
		}
	}

	/// <summary>
	/// Lets a PropertyGrid list the object's properties under their PropertyDisplayName text.
	/// </summary>
	public class PropertyDisplayConverter : TypeConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The list is filtered by the grid's attributes, and the true argument skips the
			// object's own custom type descriptor.
			PropertyDescriptorCollection src = TypeDescriptor.GetProperties(value, attributes, true);
			PropertyDescriptorCollection dst = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor pd in src)
			{
				// Properties marked non-browsable are left out rather than wrapped.
				if (pd.IsBrowsable)
					dst.Add(new DisplayNamePropertyDescriptor(pd));
			}
			return dst;
		}

		/// <summary>
		/// Passes everything on to the original descriptor but the name shown.
		/// </summary>
		private class DisplayNamePropertyDescriptor : PropertyDescriptor
		{
			PropertyDescriptor original;

			/// <summary>
			/// The base copy takes over the name and attributes.
			/// </summary>
			public DisplayNamePropertyDescriptor(PropertyDescriptor original)
				: base(original)
			{
				this.original = original;
			}

			public override string DisplayName
			{
				get
				{
					PropertyDisplayNameAttribute attr = original.Attributes[typeof(PropertyDisplayNameAttribute)] as PropertyDisplayNameAttribute;
					// Without the attribute the caption is the wrapped descriptor's own, so
					// unmarked properties look as before.
					if (attr != null)
						return attr.Name;
					return original.DisplayName;
				}
			}

			public override Type ComponentType { get { return original.ComponentType; } }
			public override bool IsReadOnly { get { return original.IsReadOnly; } }
			public override Type PropertyType { get { return original.PropertyType; } }
			public override TypeConverter Converter { get { return original.Converter; } }

			public override object GetEditor(Type editorBaseType)
			{
				return original.GetEditor(editorBaseType);
			}

			public override bool CanResetValue(object component)
			{
				return original.CanResetValue(component);
			}

			public override object GetValue(object component)
			{
				return original.GetValue(component);
			}

			public override void ResetValue(object component)
			{
				original.ResetValue(component);
			}

			public override void SetValue(object component, object value)
			{
				original.SetValue(component, value);
			}

			public override bool ShouldSerializeValue(object component)
			{
				return original.ShouldSerializeValue(component);
			}
		}
	}
}

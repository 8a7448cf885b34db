/*
 * Lets an enum's members be shown and typed as display names kept in attributes:
 * EnumDisplayNameConverter looks up EnumDisplayNameAttribute on each member field by reflection,
 * turns a member into its text in ConvertTo and turns text back into a member in ConvertFrom, and
 * hands any case it cannot match to the standard EnumConverter.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;

namespace LaUnch
{
	[AttributeUsage(AttributeTargets.All)]
	public class EnumDisplayNameAttribute : System.Attribute
	{
		string name;

		public EnumDisplayNameAttribute(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return GetName(CultureInfo.CurrentCulture); }
		}

		/// <summary>
		/// Returns the stored text for any culture; Name passes the current culture, so an override
		/// of this method can return localized text.
		/// </summary>
		public virtual string GetName(CultureInfo culture)
		{
			return name;
		}
	}

	public class EnumDisplayNameConverter : EnumConverter
	{
		public EnumDisplayNameConverter(Type type)
			: base(type)
		{
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
		{
			string s = valueToConvert as string;
			// Non-string input, and text that matches no member's display name, go to the base
			// converter. A member without the attribute yields null, so it never matches a string.
			if (s != null)
			{
				foreach (FieldInfo fi in EnumType.GetFields())
				{
					string dname = GetDisplayName(fi, culture);
					if (dname == s)
						return fi.GetValue(null);
				}
			}
			return base.ConvertFrom(context, culture, valueToConvert);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// Enum.GetName gives null for a value that is not one defined member, so that case
				// falls back to the base conversion.
				string name = Enum.GetName(EnumType, value);
				if (name != null)
				{
					FieldInfo fi = EnumType.GetField(name);
					string dname = GetDisplayName(fi, culture);
					if (dname != null)
						return dname;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		private string GetDisplayName(FieldInfo field, CultureInfo culture)
		{
			if (field == null)
				return null;
			Type mytype = typeof(EnumDisplayNameAttribute);
			Attribute attr = Attribute.GetCustomAttribute(field, mytype);
			EnumDisplayNameAttribute dattr = attr as EnumDisplayNameAttribute;
			if (dattr != null)
				return dattr.GetName(culture);
			else
				return null;
		}
	}
}

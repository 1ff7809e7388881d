// Stand-in for the host IDE's SDK: the property table that the host fills by property name.
using System;
using System.Collections.Generic;

namespace Artech.Helper
{
	public class PropertySpec
	{
		public virtual string Name { get; }

		public PropertySpec(string name, Type type, string category, string description)
		{
			Name = name;
		}
	}

	public class PropertyTable
	{
		protected Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public virtual List<PropertySpec> Properties { get; } = new List<PropertySpec>();

		public virtual object this[string name]
		{
			get { return m_Values.TryGetValue(name, out object value) ? value : null; }
			set { m_Values[name] = value; }
		}
	}
}

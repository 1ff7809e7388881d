using System.Collections.Generic;
using System.Xml;

namespace PuntoExe.Patterns.PXOAV.Helpers
{
	/// <summary>
	/// The pattern's global configuration, loaded from its settings.
	/// </summary>
	public class GlobalOAVConfig
	{
		public static GlobalOAVConfig Config;

		protected Dictionary<string, string> m_SystemAttributes = new Dictionary<string, string>();

		public static void FromXml(PXOAVSettings settings)
		{
			GlobalOAVConfig config = new GlobalOAVConfig();
			foreach (XmlElement systemAttribute in settings.ToXmlDocument().SelectNodes("/Settings/SystemAttributes/SystemAttribute[@Attribute]"))
				config.m_SystemAttributes[systemAttribute.GetAttribute("Name")] = systemAttribute.GetAttribute("Attribute");
			Config = config;
		}

		/// <summary>
		/// The attribute that the settings give for a system attribute, or its own name where they give none.
		/// </summary>
		public virtual string SystemAttribute(string name)
		{
			string attribute;
			return m_SystemAttributes.TryGetValue(name, out attribute) ? attribute : name;
		}
	}
}

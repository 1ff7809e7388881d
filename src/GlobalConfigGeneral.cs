using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// The general configuration shared by the patterns, loaded from a settings document.
	/// </summary>
	public class GlobalConfigGeneral
	{
		public static GlobalConfigGeneral Config;

		protected XmlDocument m_Document;

		public static void FromXml(XmlDocument document)
		{
			GlobalConfigGeneral config = new GlobalConfigGeneral();
			config.m_Document = document;
			Config = config;
		}
	}
}

using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;

namespace PuntoExe.Patterns.PXOAV
{
	/// <summary>
	/// The pattern instance, read from the instance's pattern part.
	/// </summary>
	public class PXOAVInstance
	{
		protected XmlDocument m_Document;

		public static PXOAVInstance Load(PatternInstance instance)
		{
			PXOAVInstance result = new PXOAVInstance();
			result.m_Document = instance.PatternPart.ToXmlDocument();
			return result;
		}

		/// <summary>
		/// The element at the given element's InternalPath, or null where the instance has none there.
		/// </summary>
		public virtual T GetElement<T>(PatternInstanceElement element) where T : ProcedureElement, new()
		{
			XmlNode node = m_Document.SelectSingleNode(element.InternalPath);
			if (node == null)
				return null;
			T result = new T();
			result.Node = node;
			return result;
		}
	}

	public class ProcedureElement
	{
		public virtual XmlNode Node { get; set; }
	}

	/// <summary>
	/// The pattern's settings in a model.
	/// </summary>
	public class PXOAVSettings
	{
		public const string PatternName = "PXOAV";

		protected XmlDocument m_Document;

		public static PXOAVSettings Get(KBModel model)
		{
			PXOAVSettings result = new PXOAVSettings();
			result.m_Document = model.PatternSettings[PatternName];
			return result;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			return m_Document;
		}
	}
}

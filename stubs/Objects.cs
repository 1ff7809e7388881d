// Stand-in for the host IDE's SDK: knowledge base objects, models and pattern instances.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Artech.Architecture.Common.Objects
{
	public class KBModel
	{
		/// <summary>Each pattern's settings document, by pattern name.</summary>
		public virtual Dictionary<string, XmlDocument> PatternSettings { get; } = new Dictionary<string, XmlDocument>();
	}

	public class KBObject
	{
		public virtual KBModel Model { get; set; }
	}

	public class KBObjectPart
	{
	}
}

namespace Artech.Packages.Patterns.Objects
{
	using Artech.Architecture.Common.Objects;

	public class PatternInstance : KBObject
	{
		public virtual PatternInstancePart PatternPart { get; set; }
	}

	public class PatternInstancePart : KBObjectPart
	{
		protected string m_Xml;

		public PatternInstancePart(string xml)
		{
			m_Xml = xml;
		}

		public virtual XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(m_Xml);
			return document;
		}
	}

	public class PatternInstanceElement
	{
		/// <summary>An XPath into the instance's document.</summary>
		public virtual string InternalPath { get; set; }
	}
}

namespace Artech.Genexus.Common
{
	public static class PartType
	{
		/// <summary>The host's Procedure source part type.</summary>
		public static readonly Guid Procedure = new Guid("528d1c06-a9c2-420d-bd35-21dca83f12ff");
	}
}

/*
 * Renders a procedure part whose generated source rewrites each "[!id!]" marker in an input
 * formula into "[!code!]", looking each numeric id up in the records of the configured attribute
 * tables. The template engine fills Object, Part, Instance and Element in the property table, then
 * calls RenderCode, which loads the pattern settings before writing any attribute name into the
 * source. The factory at the end builds this template from its name.
 */
using System;
using System.IO;
using System.Resources;
using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using PuntoExe.Patterns.PXOAV;
using PuntoExe.Patterns.PXOAV.Helpers;
using PuntoExe.Patterns.PXTools.Helper;
using Artech.TemplateEngine;

namespace Artech.TemplateEngine
{
	/// <summary>
	/// Each typed property below stores its value in m_Properties under a string key, and the
	/// getter casts the stored value back to that property's type.
	/// </summary>
	[Serializable]
	public class DefinitionReturnFormulaAttId2CodeProcedureSource : Template, ITemplateInterface, ITemplateInfoInterface, IMainTemplateInterface
	{
		/// <summary>
		/// Returns true unconditionally.
		/// </summary>
		public virtual bool IsMainTemplate
		{
			get	
			{ 
				return true;
			}
		}
		/// <summary>
		/// These four properties read and write static fields, so a set on one instance changes the
		/// value every instance of this template sees.
		/// </summary>
		public virtual String DirectoryName 
		{
		   get { return myDirectoryName; }
		   set { myDirectoryName = value; }
		}
		public virtual String LanguageString 
		{
		   get { return myLanguageString; }
		   set { myLanguageString = value; }
		}
		public virtual String Description 
		{
		   get { return myDescription; }
		   set { myDescription = value; }
		}
		public virtual String TargetLanguage 
		{
		   get { return myTargetLanguage; }
		   set { myTargetLanguage = value; }
		}
		
		private static string myDirectoryName = @"P:\Patterns\Northwind\5.0\for MelmeLia\DktCompiler\PXOAV\";
		public static string myLanguageString = "C#";
		public static string myDescription = "Selection Web Form";
		public static string myTargetLanguage = "GX";
		/// <summary>
		/// Each instance starts with its own table of four property specs;
		/// CreateEmptyPropertiesTable replaces it with a fresh one, dropping any values set before.
		/// </summary>
		protected Artech.Helper.PropertyTable m_Properties = CreatePropertiesTable();
		public virtual Artech.Helper.PropertyTable PropertiesObject 
		{
			get {return m_Properties; }
			set {m_Properties = value; }
		}
		
		[System.ComponentModel.DescriptionAttribute("")] 
		public virtual Artech.Architecture.Common.Objects.KBObject Object
		{ 
			// The key must match a spec name registered in CreatePropertiesTable, and the cast
			// throws if a value of another type was stored under it.
			get {return (Artech.Architecture.Common.Objects.KBObject) m_Properties["Object"]; }
			set {m_Properties["Object"] = value; }
		}
		[System.ComponentModel.DescriptionAttribute("")] 
		public virtual Artech.Architecture.Common.Objects.KBObjectPart Part
		{ 
			get {return (Artech.Architecture.Common.Objects.KBObjectPart) m_Properties["Part"]; }
			set {m_Properties["Part"] = value; }
		}
		[System.ComponentModel.DescriptionAttribute("")] 
		public virtual Artech.Packages.Patterns.Objects.PatternInstance Instance
		{ 
			get {return (Artech.Packages.Patterns.Objects.PatternInstance) m_Properties["Instance"]; }
			set {m_Properties["Instance"] = value; }
		}
		[System.ComponentModel.DescriptionAttribute("")] 
		public virtual Artech.Packages.Patterns.Objects.PatternInstanceElement Element
		{ 
			get {return (Artech.Packages.Patterns.Objects.PatternInstanceElement) m_Properties["Element"]; }
			set {m_Properties["Element"] = value; }
		}
		
	public virtual void CreateEmptyPropertiesTable() 
	{
		m_Properties = CreatePropertiesTable();
	}
	
	public virtual void RenderCode(System.IO.TextWriter writer)
	{
		// Instance and Element must be set before rendering, since both are read here and
		// Instance.Model supplies the settings.
		PXOAVInstance config = PuntoExe.Patterns.PXOAV.PXOAVInstance.Load(Instance);
		PXOAVSettings settings = PXOAVSettings.Get(Instance.Model);
		ProcedureElement procedureElement = config.GetElement<ProcedureElement>(Element);
		// This load runs before the SystemAttribute lookups below, which read
		// GlobalOAVConfig.Config to get the attribute names written into the For Each.
		GlobalOAVConfig.FromXml(settings);
		GlobalConfigGeneral.FromXml(settings.ToXmlDocument());

		XmlDocument xmlPatternInstance = Instance.PatternPart.ToXmlDocument();
		XmlNode xmlElement = xmlPatternInstance.SelectSingleNode(Element.InternalPath);
		// The source goes inside CDATA within a Part element typed as a procedure, so the quotes
		// and brackets it contains need no XML escaping.
		Write(writer, "<Part type=\"");
		Write(writer, PartType.Procedure);
		Write(writer, "\">\r\n");
		Write(writer, "<Source><![CDATA[");
		Write(writer, "//AttId 2 AttCode");
		Write(writer, Environment.NewLine);
		Write(writer, "&Formula       = &FormulaIn");
		Write(writer, Environment.NewLine);
		Write(writer, "&PositionStart = &Formula.IndexOf(\"[!\")");
		Write(writer, Environment.NewLine);
		Write(writer, "&LoopControl   = 0");
		Write(writer, Environment.NewLine);
		// Each pass either turns one "[!id!]" marker into "[?code?]" or leaves it. The next scan
		// starts past that marker, so one that stays unresolved (its id not numeric, not positive,
		// or matching no record) is passed over; the counter still stops the loop at 1000 passes.
		Write(writer, "Do While &PositionStart > 0 And &LoopControl < 1000");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, "&LoopControl += 1");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		// Skipping the two characters of "[!" puts the start on the id, and &Length runs up to
		// "!]", so for "[!12!]" the id string is "12".
		Write(writer, "&PositionStart += 2");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, "&PositionEnd    = &Formula.IndexOf(\"!]\",&PositionStart)");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, "&Length         = &PositionEnd - &PositionStart");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, "&OAVAttributeIdStr = &Formula.Substring(&PositionStart,&Length)");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, "&OAVAttributeId\t   = &OAVAttributeIdStr.ToNumeric()");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		// Ids of zero or below, including text that converts to zero, skip the lookup and leave
		// the marker as it is.
		Write(writer, "If &OAVAttributeId > 0");
		Write(writer, Environment.NewLine);
		Write(writer, "\t\t");
		// The Where compares the configured id attribute with the parsed number, and Exit leaves
		// after the first matching record, so only that record's code is used.
		Write(writer, "For Each");
		Write(writer, Environment.NewLine);
		Write(writer, "\t\t\t");
		Write(writer, "Where ");
		Write(writer, GlobalOAVConfig.Config.SystemAttribute("OAVAttributeId"));
		Write(writer, " = &OAVAttributeId");
		Write(writer, Environment.NewLine);
		Write(writer, "\t\t\t");
		// Replace swaps every copy of this marker at once. It writes the trimmed code between "[?"
		// and "?]", so a later search for "[!" cannot match it again, even when the code is itself
		// a number; with code "AB", "[!12!]" becomes "[?AB?]".
		Write(writer, "&Formula = &Formula.Replace(\"[!\" + &OAVAttributeIdStr + \"!]\",\"[?\" + ");
		Write(writer, GlobalOAVConfig.Config.SystemAttribute("OAVAttributeCode"));
		Write(writer, ".Trim() + \"?]\")\t\t\t");
		Write(writer, Environment.NewLine);
		Write(writer, "\t\t\t");
		Write(writer, "Exit");
		Write(writer, Environment.NewLine);
		Write(writer, "\t\t");
		Write(writer, "EndFor");
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		Write(writer, "EndIf");
		Write(writer, Environment.NewLine);
		Write(writer, Environment.NewLine);
		Write(writer, "\t");
		// Searching from the current position moves past the marker just handled, whether it was
		// resolved or not.
		Write(writer, "&PositionStart = &Formula.IndexOf(\"[!\",&PositionStart)");
		Write(writer, Environment.NewLine);
		Write(writer, "EndDo");
		Write(writer, Environment.NewLine);
		// After the loop the temporary brackets turn back, so "[?AB?]" ends as "[!AB!]"; any "[?"
		// or "?]" already present in the input is changed the same way.
		Write(writer, "&Formula = &Formula.Replace(\"[?\",\"[!\")");
		Write(writer, Environment.NewLine);
		Write(writer, "&Formula = &Formula.Replace(\"?]\",\"!]\")");
		Write(writer, Environment.NewLine);
		Write(writer, Environment.NewLine);
		// Closes the CDATA, Source and Part opened before the procedure text.
		Write(writer, "]]>\r\n");
		Write(writer, "\t</Source>\r\n");
		Write(writer, "</Part>\r\n\r\n\r\n");
	}

	/// <summary>
	/// Registers the four specs, each with two empty strings; their names are the keys the typed
	/// properties read and write.
	/// </summary>
	private static Artech.Helper.PropertyTable CreatePropertiesTable() 
	{
		Artech.Helper.PropertyTable propertyTable = new Artech.Helper.PropertyTable();

			Artech.Helper.PropertySpec prop;
		
			prop = new Artech.Helper.PropertySpec("Object", typeof(Artech.Architecture.Common.Objects.KBObject),
                                                 "","");
			propertyTable.Properties.Add(prop);
			
			prop = new Artech.Helper.PropertySpec("Part", typeof(Artech.Architecture.Common.Objects.KBObjectPart),
                                                 "","");
			propertyTable.Properties.Add(prop);
			
			prop = new Artech.Helper.PropertySpec("Instance", typeof(Artech.Packages.Patterns.Objects.PatternInstance),
                                                 "","");
			propertyTable.Properties.Add(prop);
			
			prop = new Artech.Helper.PropertySpec("Element", typeof(Artech.Packages.Patterns.Objects.PatternInstanceElement),
                                                 "","");
			propertyTable.Properties.Add(prop);
			
		return propertyTable;
	}
		
	/// <summary>
	/// The body is empty, so calling it has no effect.
	/// </summary>
	public virtual void DisposeDomain() 
	{		
	}
		
	}
}

namespace Artech.TemplateEngine															
	{											
	[Serializable]						
	public class TemplatesClassesFactory	
	{
		/// <summary>
		/// The private constructor leaves the static method as the only way to use this class.
		/// </summary>
		private TemplatesClassesFactory() {}
		
		/// <summary>
		/// Returns a new template only when the name matches the class name exactly, and null for
		/// any other name, null included.
		/// </summary>
		public static Artech.TemplateEngine.Template GetTemplateInstance(string templateName)
		{
			if (templateName == "DefinitionReturnFormulaAttId2CodeProcedureSource") 
			{
				return new DefinitionReturnFormulaAttId2CodeProcedureSource();	
			}
			return null;
		}	
	
	}
	}

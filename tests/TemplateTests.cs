/*
 * Each test works the template the way the host does. It gets the template from
 * TemplatesClassesFactory by its exact name and puts the values into its PropertiesObject by
 * property name. It then renders the output into a StringWriter. The pattern's settings document
 * sits in a fresh KBModel that the pattern instance points to, so each render picks up only the
 * settings passed to it.
 */
using System.IO;
using System.Linq;
using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXOAV;
using Xunit;

public class TemplateTests
{
	/// <summary>
	/// The factory matches this name exactly: a lower-cased copy or any other name gives null.
	/// </summary>
	const string Name = "DefinitionReturnFormulaAttId2CodeProcedureSource";

	// Does what the host does: gets the template by name, fills it by property name, renders it.
	static string Render(string settingsXml)
	{
		XmlDocument settings = new XmlDocument();
		settings.LoadXml(settingsXml);
		KBModel model = new KBModel();
		// PXOAVSettings.Get reads the settings back from the model under this same key.
		model.PatternSettings[PXOAVSettings.PatternName] = settings;
		ITemplateInterface template = (ITemplateInterface)TemplatesClassesFactory.GetTemplateInstance(Name);
		// The part holds a Procedure element so that the InternalPath below selects a node;
		// PXOAVInstance.GetElement returns null when the path finds none.
		template.PropertiesObject["Instance"] = new PatternInstance { Model = model, PatternPart = new PatternInstancePart("<Instance><Procedure/></Instance>") };
		template.PropertiesObject["Element"] = new PatternInstanceElement { InternalPath = "/Instance/Procedure" };
		StringWriter writer = new StringWriter();
		template.RenderCode(writer);
		return writer.ToString();
	}

	[Fact]
	public void FactoryGivesTheTemplateForItsExactNameOnly()
	{
		Assert.IsType<DefinitionReturnFormulaAttId2CodeProcedureSource>(TemplatesClassesFactory.GetTemplateInstance(Name));
		Assert.Null(TemplatesClassesFactory.GetTemplateInstance(Name.ToLowerInvariant()));
		Assert.Null(TemplatesClassesFactory.GetTemplateInstance("Other"));
	}

	[Fact]
	public void RenderWritesTheProcedurePartWithTheAttributesThatTheSettingsName()
	{
		string code = Render("<Settings><SystemAttributes><SystemAttribute Name=\"OAVAttributeId\" Attribute=\"AttId\"/><SystemAttribute Name=\"OAVAttributeCode\" Attribute=\"AttCode\"/></SystemAttributes></Settings>");

		// The GUID is PartType.Procedure, and AttId and AttCode are the Attribute values that the
		// settings give for the system names OAVAttributeId and OAVAttributeCode.
		Assert.StartsWith("<Part type=\"528d1c06-a9c2-420d-bd35-21dca83f12ff\">\r\n<Source><![CDATA[//AttId 2 AttCode", code);
		Assert.Contains("Where AttId = &OAVAttributeId", code);
		Assert.Contains("\"[?\" + AttCode.Trim() + \"?]\")", code);
		// An unresolved marker is passed over, so the scan goes on past it to the later ones.
		Assert.Contains("&PositionStart = &Formula.IndexOf(\"[!\",&PositionStart)", code);
		// The end of the output is checked exactly, line breaks and tab included.
		Assert.EndsWith("]]>\r\n\t</Source>\r\n</Part>\r\n\r\n\r\n", code);
	}

	[Fact]
	public void RenderReloadsTheSettingsAndKeepsTheSystemNamesTheyDoNotMap()
	{
		// GlobalOAVConfig.FromXml builds a new dictionary and replaces Config, so this first
		// mapping must not carry over into the next render.
		Render("<Settings><SystemAttributes><SystemAttribute Name=\"OAVAttributeId\" Attribute=\"AttId\"/></SystemAttributes></Settings>");
		string code = Render("<Settings><SystemAttributes><SystemAttribute Name=\"OAVAttributeCode\" Attribute=\"AttCode\"/></SystemAttributes></Settings>");

		// OAVAttributeId is not mapped in the second settings, so SystemAttribute gives back the
		// name itself.
		Assert.Contains("Where OAVAttributeId = &OAVAttributeId", code);
		Assert.Contains("\"[?\" + AttCode.Trim()", code);
	}

	[Fact]
	public void HostFillsThePropertiesByNameAndReadsTheInfo()
	{
		DefinitionReturnFormulaAttId2CodeProcedureSource template = (DefinitionReturnFormulaAttId2CodeProcedureSource)TemplatesClassesFactory.GetTemplateInstance(Name);
		// The host fills the properties by these names, and the test checks them in this order.
		Assert.Equal(new[] { "Object", "Part", "Instance", "Element" }, template.PropertiesObject.Properties.Select(p => p.Name));

		PatternInstance instance = new PatternInstance();
		template.PropertiesObject["Instance"] = instance;
		template.Object = instance;
		Assert.Same(instance, template.Instance);
		Assert.Same(instance, template.PropertiesObject["Object"]);

		// Resetting the table drops the values set above, so both properties read null.
		template.CreateEmptyPropertiesTable();
		Assert.Null(template.Instance);
		Assert.Null(template.Object);

		Assert.True(((IMainTemplateInterface)template).IsMainTemplate);
		ITemplateInfoInterface info = template;
		Assert.Equal("C#", info.LanguageString);
		Assert.Equal("Selection Web Form", info.Description);
		Assert.Equal("GX", info.TargetLanguage);
		Assert.EndsWith(@"\PXOAV\", info.DirectoryName);
	}
}

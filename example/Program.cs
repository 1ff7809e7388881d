/*
 * Turns four arguments into a template run: the settings file goes into a model under the
 * pattern's name, the instance file and element XPath become the Instance and Element properties,
 * and rendered output goes to the console.
 */
using System;
using System.IO;
using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXOAV;

/// <summary>
/// Does the host IDE's part: gets the template by name, fills its properties by name and renders
/// it to standard output.
/// </summary>
public class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 4)
		{
			Console.Error.WriteLine("usage: TEMPLATE SETTINGS.xml INSTANCE.xml ELEMENT-XPATH");
			// Exit code 2 marks a usage error, apart from 1 for an unknown template name.
			return 2;
		}
		Template template = TemplatesClassesFactory.GetTemplateInstance(args[0]);
		if (template == null)
		{
			Console.Error.WriteLine("unknown template: " + args[0]);
			return 1;
		}
		XmlDocument settings = new XmlDocument();
		settings.Load(args[1]);
		KBModel model = new KBModel();
		// Keyed by PatternName because PXOAVSettings.Get reads a model's settings under that same
		// key.
		model.PatternSettings[PXOAVSettings.PatternName] = settings;

		ITemplateInterface templateInterface = (ITemplateInterface)template;
		templateInterface.PropertiesObject["Instance"] = new PatternInstance { Model = model, PatternPart = new PatternInstancePart(File.ReadAllText(args[2])) };
		templateInterface.PropertiesObject["Element"] = new PatternInstanceElement { InternalPath = args[3] };
		templateInterface.RenderCode(Console.Out);
		return 0;
	}
}

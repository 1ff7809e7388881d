// Stand-in for the host IDE's SDK: only the template engine members that the template calls.
using System.IO;

namespace Artech.TemplateEngine
{
	public class Template
	{
		public virtual void Write(TextWriter writer, object value)
		{
			writer.Write(value);
		}
	}

	public interface ITemplateInterface
	{
		Artech.Helper.PropertyTable PropertiesObject { get; set; }
		void CreateEmptyPropertiesTable();
		void RenderCode(TextWriter writer);
		void DisposeDomain();
	}

	public interface ITemplateInfoInterface
	{
		string DirectoryName { get; set; }
		string LanguageString { get; set; }
		string Description { get; set; }
		string TargetLanguage { get; set; }
	}

	public interface IMainTemplateInterface
	{
		bool IsMainTemplate { get; }
	}
}

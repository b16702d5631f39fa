using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Text;
using Microsoft.CSharp;

namespace C1.Data.Design
{
	/// <summary>
	/// Writes the data objects assembly of a schema: a public class per table with a public property per field.
	/// </summary>
	internal class CodeGenerator
	{
		private SchemaObjects.Schema m_schema;
		private string m_ns;
		private string m_outputPath;

		internal CodeGenerator(SchemaObjects.Schema schema, C1SchemaDef schemaDef, string ns, string binPath, string outputFile) {
			m_schema = schema;
			m_ns = ns;
			m_outputPath = Path.Combine(binPath, outputFile);
		}

		/// <summary>
		/// Compiles the source into the output file and returns it; the first compiler error is thrown. Class and
		/// property names are made valid and unique (a property never takes its class's name).
		/// </summary>
		internal string SourceCode() {
			CSharpCodeProvider provider = new CSharpCodeProvider();
			StringBuilder sb = new StringBuilder("namespace " + m_ns + " {\n");
			ArrayList classNames = new ArrayList();
			foreach (SchemaObjects.Table table in m_schema.Tables) {
				string className = new NameGenerator().MakeUniqueName(table.Name, true, classNames, null);
				classNames.Add(className);
				sb.Append("\tpublic class " + provider.CreateEscapedIdentifier(className) + " {\n");
				ArrayList propertyNames = new ArrayList();
				propertyNames.Add(className);
				foreach (SchemaObjects.Field field in table.Fields) {
					string propertyName = new NameGenerator().MakeUniqueName(field.Name, true, propertyNames, null);
					propertyNames.Add(propertyName);
					string type = provider.GetTypeOutput(new CodeTypeReference(field.DataType != null ? field.DataType : typeof(object)));
					sb.Append("\t\tpublic " + type + " " + provider.CreateEscapedIdentifier(propertyName) + " { get; set; }\n");
				}
				sb.Append("\t}\n");
			}
			string source = sb.Append("}\n").ToString();
			CompilerParameters parameters = new CompilerParameters();
			parameters.OutputAssembly = m_outputPath;
			CompilerResults results = provider.CompileAssemblyFromSource(parameters, source);
			if (results.Errors.HasErrors) throw new Exception(results.Errors[0].ToString());
			return source;
		}
	}
}

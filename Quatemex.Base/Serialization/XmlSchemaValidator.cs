/*
 * Checks XML text against a single schema supplied as text when the validator is created.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Quatemex.Base.Serialization
{
	public class XmlSchemaValidator
	{
		private readonly XmlSchemaSet _schema;

		public XmlSchemaValidator(string xmlSchema)
		{
			_schema = new XmlSchemaSet();
			_schema.Add("", XmlReader.Create(new StringReader(xmlSchema)));
		}

		public void Validate(string xml)
		{
			XDocument doc = XDocument.Load(new StringReader(xml));

			// The handler rethrows the first validation error or warning, so Validate returns
			// normally only when the document produces no findings.
			doc.Validate(_schema, (o, e) => { throw e.Exception; });
		}
	}
}

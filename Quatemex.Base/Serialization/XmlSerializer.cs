using System.IO;

namespace Quatemex.Base.Serialization
{
	/// <summary>
	///     Serializes same types of XML-documents
	/// </summary>
	public class XmlSerializer<T> : ISerializer<T>
	{
		private readonly System.Xml.Serialization.XmlSerializer _serializer;

		/// <summary>
		///     Constructor
		/// </summary>
		public XmlSerializer()
		{
			// The XmlSerializer is built once per instance and reused for every call.
			_serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
		}

		/// <summary>
		///     Returns an object of type T created from xml.
		/// </summary>
		/// <param name="s">An XML string.</param>
		public T Deserialize(string s)
		{
			// Throws when the XML does not match T.
			return (T) _serializer.Deserialize(new StringReader(s));
		}

		/// <summary>
		///     Returns an XML document representing the given object.
		/// </summary>
		/// <param name="obj">The object that will be serialized into an XML document.</param>
		public string Serialize(T obj)
		{
			// Output starts with an XML declaration that names UTF-16, the encoding of
			// StringWriter.
			using (var sw = new StringWriter())
			{
				_serializer.Serialize(sw, obj);
				return sw.ToString();
			}
		}
	}
}

/*
 * XML helpers for service responses: a quick root-type check based on closing tags, and
 * XmlSerializer deserialization that refuses DTDs.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace MiroZa.ProviderCore.Api
{
	public static class DeserializationHelper
    {
		/// <summary>
		/// Compares the first closing tag whose name starts with an uppercase letter against T's
		/// name; prefixed names never match.
		/// </summary>
		public static bool XmlIsTypeOf<T>(string xml)
		{
			var regex = new Regex(@"\s*<\/([A-Z]+[a-zA-Z]*)>\s*");
			Match match = regex.Match(xml);
			return match.Groups.Count > 1 && match.Groups[1].Value == typeof(T).Name;
		}

		internal static T Deserialize<T>(string xml)
		{
			var serializer = new XmlSerializer(typeof(T));
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			using (var reader = XmlReader.Create(new StringReader(xml), settings))
				return (T)serializer.Deserialize(reader);
		}
	}
}

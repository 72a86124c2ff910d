// Stand-in for the maker's text service (Sage.Business.CRE.TextService): the texts of a window or wizard,
// read by XPath from a text XML file. A text may be plain or RTF (kept in CDATA) and is returned as stored.
using System.Xml;

namespace Sage.Business.CRE
{
	public class TextService
	{
		private readonly XmlDocument _document = new XmlDocument();

		/// <summary>Loads the text XML file.</summary>
		public TextService(string xmlFile)
		{
			_document.Load(xmlFile);
		}

		/// <summary>The text of the first node the XPath selects, or an empty string when none matches.</summary>
		public string GetText(string xpath)
		{
			XmlNode node = _document.SelectSingleNode(xpath);
			return node == null ? string.Empty : node.InnerText;
		}
	}
}

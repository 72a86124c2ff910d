// Stand-in for the maker's formatting service, continued: custom field descriptions in display text.
using System.Xml;

namespace Sage.Business.CRE
{
	public partial class FormattingService
	{
		/// <summary>
		/// Replaces each custom field token (%Token%, see GlobalUtilities.ReplaceCustomTokens) with the
		/// field's description in this service's data folder; null stays null.
		/// </summary>
		public string ReplaceDescriptions(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			foreach (XmlElement field in Fields)
			{
				string token = "%" + field.GetAttribute("Token") + "%";
				if (text.Contains(token))
				{
					text = text.Replace(token, FieldDescription(field));
				}
			}
			return text;
		}
	}
}

/*
 * Localized strings by alias. The file Resources/Localization/<language>.xml of the machine's
 * language is read once, or English.xml when that language has none; an alias the file lacks is
 * returned as it is.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace Syladex
{
	public static class Localization
	{
		private static Dictionary<string, string> strings;

		public static string GetString(string alias)
		{
			if(strings == null)
			{
				strings = new Dictionary<string, string>();
				TextAsset file = (TextAsset)Resources.Load("Localization/" + Application.systemLanguage + ".xml");
				if(file == null)
				{
					file = (TextAsset)Resources.Load("Localization/English.xml");
				}
				foreach(XElement entry in XDocument.Parse(file.text).Root.Elements("string"))
				{
					strings[(string)entry.Attribute("alias")] = entry.Value;
				}
			}
			string text;
			return strings.TryGetValue(alias, out text) ? text : alias;
		}
	}
}

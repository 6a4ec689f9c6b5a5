/*
 * Load fills a table of link names and urls from game.xml's links element; OpenUrl then opens a
 * name's url in the browser, or logs an error when no link has that name.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// The named links of game.xml (help, rate, stonehenge), opened in the browser.
	/// </summary>
	public class UrlsInfo
	{
		private Dictionary<string, string> urls = new Dictionary<string, string>();

		public void Load(XElement gameEl)
		{
			XElement linksEl = gameEl.Element("links");
			if (linksEl == null)
			{
				return;
			}
			foreach (XElement linkEl in linksEl.Elements("link"))
			{
				// A later link with the same name replaces the earlier url, and a link without a
				// name is kept under the empty string.
				urls[linkEl.StringAttribute("name", string.Empty)] = linkEl.StringAttribute("url", string.Empty);
			}
		}

		public void OpenUrl(string name)
		{
			string url = null;
			if (urls.TryGetValue(name, out url))
			{
				Application.OpenURL(url);
			}
			else
			{
				Debug.LogError("UrlsInfo: no link named " + name);
			}
		}
	}
}

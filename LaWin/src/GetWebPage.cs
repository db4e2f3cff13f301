using System;
using System.IO;
using System.Net;

namespace LaWin
{
	/// <summary>
	/// Fetches web pages with an HTTP GET, through the configured proxy when it is in use.
	/// Errors are thrown to the caller.
	/// </summary>
	public class GetWebPage
	{
		/// <summary>
		/// When debugFile is not empty, that file is read instead of the page.
		/// </summary>
		public static StreamReader GetPageStream(string uri, string debugFile)
		{
			if (debugFile.Length > 0)
			{
				return new StreamReader(debugFile);
			}
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
			Configuration c = Configuration.LoadConfig();
			if (c.useProxy)
			{
				request.Proxy = new WebProxy(c.proxyUrl, int.Parse(c.proxyPort));
			}
			return new StreamReader(request.GetResponse().GetResponseStream());
		}

		public static string GetPage(string uri, string debugFile)
		{
			StreamReader s = GetPageStream(uri, debugFile);
			string page = s.ReadToEnd();
			s.Close();
			return page;
		}
	}
}

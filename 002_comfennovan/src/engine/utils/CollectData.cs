using System;
using System.Web;

namespace com.fennovan.engine.utils
{
	/// <summary>
	/// Builds the query string that RegisterToWebsite posts, and keeps the same data as one
	/// tab-separated line in dataLine for the installs record.
	/// </summary>
	public class CollectData
	{
		public string GET = "GET";
		public string dataLine = "";

		/// <summary>The URL-encoded query, or null when the method is not GET.</summary>
		public string GetParameterString(string method, string user, string password, string mode, string program, string version, string key, string comment)
		{
			if (!method.Equals(GET))
			{
				return null;
			}
			string[] names = { "user", "password", "mode", "program", "version", "key", "comment", "machine", "os", "date" };
			string[] values = { user, password, mode, program, version, key, comment, Environment.MachineName, Environment.OSVersion.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
			string query = "";
			dataLine = "";
			for (int i = 0; i < names.Length; i++)
			{
				query += (i == 0 ? "" : "&") + names[i] + "=" + HttpUtility.UrlEncode(values[i] ?? "");
				dataLine += (i == 0 ? "" : "\t") + values[i];
			}
			return query;
		}
	}
}

using System;
using System.Collections.Specialized;
using System.IO;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// Display strings, read once from the messages.properties file built into the assembly. A key
	/// that the file lacks is returned as it is.
	/// </summary>
	public class Messages
	{
		private static readonly NameValueCollection strings = load();

		private static NameValueCollection load()
		{
			NameValueCollection result = new NameValueCollection();
			using (Stream stream = typeof(Messages).Assembly.GetManifestResourceStream("messages.properties"))
			using (StreamReader reader = new StreamReader(stream))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int index = line.IndexOf('=');
					if (index > 0 && !line.StartsWith("#"))
					{
						result[line.Substring(0, index).Trim()] = line.Substring(index + 1);
					}
				}
			}
			return result;
		}

		public static string getString(string key)
		{
			return strings[key] ?? key;
		}
	}
}

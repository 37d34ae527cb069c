using System;
using System.Collections.Specialized;
using System.Text;
using com.fennovan.engine.core;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.mods.var
{
	/// <summary>
	/// Expands "$%name%$" references. A name is looked up as a task variable first (the file in the
	/// variables folder named by the part before "::"), then as a user variable, then as a system
	/// variable; a reference to an unknown name is left as it is.
	/// </summary>
	public class GetVariables
	{
		public static string[] systemVariables = new string[] {
			"DATE", "TIME", "YEAR", "MONTH", "DAY", "HOUR", "MINUTE", "SECOND",
			"COMPUTER_NAME", "USER_NAME", "MAIN_FOLDER", "TEMP_FOLDER"
		};

		public static string parseVariables(string text)
		{
			StringBuilder result = new StringBuilder();
			int position = 0;
			while (true)
			{
				int start = text.IndexOf("$%", position);
				int end = start < 0 ? -1 : text.IndexOf("%$", start + 2);
				if (end < 0)
				{
					break;
				}
				string value = getValue(text.Substring(start + 2, end - start - 2));
				result.Append(text, position, start - position);
				result.Append(value ?? text.Substring(start, end + 2 - start));
				position = end + 2;
			}
			return result.Append(text.Substring(position)).ToString();
		}

		/// <summary>The value of the variable, or null when no variable has that name.</summary>
		public static string getValue(string name)
		{
			System.Collections.ArrayList fileName = UtilityMethods.getTokens(name, "::");
			if (fileName.Count > 0 && System.IO.File.Exists(Paths.VARIABLES_FOLDER + System.IO.Path.DirectorySeparatorChar + fileName[0]))
			{
				NameValueCollection taskVariables = UtilityMethods.loadProperties(Paths.VARIABLES_FOLDER + System.IO.Path.DirectorySeparatorChar + fileName[0]);
				if (taskVariables != null && taskVariables[name] != null)
				{
					return taskVariables[name];
				}
			}
			NameValueCollection userVariables = UtilityMethods.loadProperties(Paths.USER_VARIABLES_FILEPATH);
			if (userVariables != null && userVariables[name] != null)
			{
				return userVariables[name];
			}
			return systemValue(name);
		}

		private static string systemValue(string name)
		{
			DateTime now = DateTime.Now;
			switch (name)
			{
				case "DATE": return now.ToString("yyyy-MM-dd");
				case "TIME": return now.ToString("HH:mm:ss");
				case "YEAR": return now.ToString("yyyy");
				case "MONTH": return now.ToString("MM");
				case "DAY": return now.ToString("dd");
				case "HOUR": return now.ToString("HH");
				case "MINUTE": return now.ToString("mm");
				case "SECOND": return now.ToString("ss");
				case "COMPUTER_NAME": return Environment.MachineName;
				case "USER_NAME": return Environment.UserName;
				case "MAIN_FOLDER": return Paths.MAIN_FOLDER;
				case "TEMP_FOLDER": return Paths.TEMP_FOLDER;
				default: return null;
			}
		}
	}
}

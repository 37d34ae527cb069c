/*
 * Provides shared helpers for key=value property files, string splitting and replacing, file-age
 * tests, folder listings and dated file names. Property loads, saves and merges, and folder walks,
 * all lock on the UtilityMethods type, so they run one at a time, and nested or recursive calls
 * re-enter the same lock. Properties wraps a loaded collection behind get and set calls.
 * AppendFilenameCode keeps settings and clock values in static fields, which
 * getDateTimeAppendSettings must fill before DateString and TimeString read them.
 */
using System;
namespace com.fennovan.engine.utils
{
	using Log = com.fennovan.engine.mods.log.Log;
	using Paths = com.fennovan.engine.core.Paths;
	using GetVariables = com.fennovan.engine.mods.var.GetVariables;
	
	public class UtilityMethods
	{
		
		/// <summary>
		/// Writes each SupportClass1.GetProperties entry, then the computer and user name, as
		/// aligned lines, replacing outputFile. Each key gets (longest key - own length + 1)
		/// spaces, so with a longest key of 5 the key "os" gets 4 spaces and its "=" lines up. The
		/// two extra keys use that same width, and one longer than it gets no space.
		/// </summary>
		public static void  utilSysProperties(System.IO.FileInfo outputFile)
		{
			try
			{
				System.Collections.Specialized.NameValueCollection props = SupportClass1.GetProperties();
				System.String outString = "";
				
				int maxKeyLength = 0;
				System.Collections.IEnumerator e = props.Keys.GetEnumerator();
				
				while (e.MoveNext())
				{
					int currLen = ((System.String) e.Current).Length;
					if (currLen > maxKeyLength)
					{
						maxKeyLength = currLen;
					}
				}
				
				System.Collections.IEnumerator e1 = props.Keys.GetEnumerator();
				while (e1.MoveNext())
				{
					System.String key = (System.String) e1.Current;
					System.String extraSpacer = "";
					int numExtraSpaces = maxKeyLength - key.Length;
					for (int i = 0; i <= numExtraSpaces; i++)
					{
						extraSpacer += " ";
					}
					outString += key + extraSpacer + "= " + props[key] + Paths.line;
				}
				
				System.String[] keys = new System.String[]{"Computer Name", "Username"};
				System.String[] vals = new System.String[]{Environment.MachineName, Environment.UserName};
				
				for (int i = 0; i < keys.Length; i++)
				{
					System.String extraSpacer = "";
					int numExtraSpaces = maxKeyLength - keys[i].Length;
					for (int j = 0; j <= numExtraSpaces; j++)
					{
						extraSpacer += " ";
					}
					outString += keys[i] + extraSpacer + "= " + vals[i] + Paths.line;
				}
				
				System.IO.StreamWriter writer = new System.IO.StreamWriter(outputFile.FullName, false, System.Text.Encoding.Default);
				writer.Write(outString.ToCharArray(), 0, outString.Length);
				writer.Close();
			}
			catch (System.Exception e2)
			{
				Log.debug(e2);
			}
		}
		
		/// <summary>
		/// Splits parameters on any of the characters in tokenizer. It returns null rather than
		/// an empty array when there are no tokens, and on an exception it returns whatever array
		/// had been built so far.
		/// </summary>
		public static System.String[] parseParams(System.String parameters, System.String tokenizer)
		{
			System.String[] outParams = null;
			try
			{
				SupportClass1.Tokenizer st = new SupportClass1.Tokenizer(parameters, tokenizer);
				int numTokens = st.Count;
				outParams = new System.String[numTokens];
				int i = 0;
				while (st.HasMoreTokens())
				{
					outParams[i] = st.NextToken();
					i++;
				}
				if (numTokens == 0)
				{
					outParams = null;
				}
				return outParams;
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				return outParams;
			}
		}
		
		/// <summary>
		/// Splits on the whole separator string and drops empty pieces. For "a::::b" with "::", the
		/// loop takes "a", skips the empty piece, and adds "b" after the loop, giving [a, b]. A
		/// null rowString is caught and yields an empty list.
		/// </summary>
		public static System.Collections.ArrayList getTokens(System.String rowString, System.String sep)
		{
			System.Collections.ArrayList returnList = new System.Collections.ArrayList();
			
			try
			{
				System.String colString = "";
				int index = 0;
				while ((index = rowString.IndexOf(sep, 0)) > - 1)
				{
					colString = rowString.Substring(0, index);
					rowString = rowString.Substring(index + sep.Length);
					if (colString.Length > 0)
					{
						returnList.Add(colString);
					}
				}
				if (rowString.Length > 0)
				{
					returnList.Add(rowString);
				}
			}
			catch (System.SystemException e)
			{
				Log.debug(e);
			}
			return returnList;
		}
		
		/// <summary>
		/// The splitting is the same as getTokens, but the list is wrapped by
		/// ArrayList.Synchronized with room for ten items.
		/// </summary>
		public static System.Collections.ArrayList getTokens2(System.String rowString, System.String sep)
		{
			System.Collections.ArrayList returnList = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
			
			try
			{
				System.String colString = "";
				int index = 0;
				while ((index = rowString.IndexOf(sep, 0)) > - 1)
				{
					colString = rowString.Substring(0, index);
					rowString = rowString.Substring(index + sep.Length);
					if (colString.Length > 0)
					{
						returnList.Add(colString);
					}
				}
				if (rowString.Length > 0)
				{
					returnList.Add(rowString);
				}
			}
			catch (System.SystemException e)
			{
				Log.debug(e);
			}
			return returnList;
		}
		
		/// <summary>
		/// Replaces occurrences left to right and resumes after the inserted text, so a replacement
		/// containing findString is not matched again. For "aXbX" with X to YY, a match at index 1
		/// gives "aYYbX" with the search resuming at 3, and a match at index 4 gives "aYYbYY". The
		/// loop stops after 101 passes, so at most 101 occurrences are replaced.
		/// </summary>
		public static System.String replaceString(System.String originalText, System.String findString, System.String replaceString)
		{
			if (originalText.Length <= 0)
				return "";
			if (findString.Equals(replaceString))
				return originalText;
			
			
			int index = 0;
			int prevEndIndex = 0;
			System.String newStr = originalText;
			
			int counter = 0;
			
			while (index != -1)
			{
				index = newStr.IndexOf(findString, prevEndIndex);
				
				if (index != -1)
				{
					if (index == 0)
					{
						newStr = replaceString + newStr.Substring(findString.Length);
						prevEndIndex = replaceString.Length;
					}
					else
					{
						System.String prefix = newStr.Substring(0, index);
						System.String suffix = newStr.Substring(index + findString.Length);
						
						//new String for loop consumption
						newStr = prefix + replaceString + suffix;
						
						prevEndIndex = prefix.Length + replaceString.Length;
					}
				}
				
				counter++;
				
				if (counter > 100)
					break;
			}
			
			return newStr;
		}
		
		/// <summary>
		/// Returns null when the file could not be read.
		/// </summary>
		public static System.Collections.Specialized.NameValueCollection loadProperties(System.String filePath)
		{
			lock (typeof(UtilityMethods))
			{
				try
				{
					return loadProperties(filePath, null);
				}
				catch (System.Exception e)
				{
					Log.log(Log.debugLogFileInfo, "Failed to read property file: " + new System.IO.FileInfo(filePath).Name);
					Log.debug(e);
					return null;
				}
			}
		}
		
		/// <summary>
		/// The method starts from a copy of defaults. Each line with "=" is split at its first "=".
		/// The key is trimmed on both sides and the value only on the left, so "a = b=c " gives key
		/// "a" and value "b=c ". Lines without "=" are skipped. Add appends, so a key seen twice,
		/// or in both defaults and the file, reads back comma-joined, as in "1,2".
		/// </summary>
		public static System.Collections.Specialized.NameValueCollection loadProperties(System.String filePath, System.Collections.Specialized.NameValueCollection defaults)
		{
			lock (typeof(UtilityMethods))
			{
				try
				{
					System.Collections.Specialized.NameValueCollection props;
					if (defaults == null)
					{
						props = new System.Collections.Specialized.NameValueCollection();
					}
					else
					{
						props = new System.Collections.Specialized.NameValueCollection(defaults);
					}
					
					System.IO.FileInfo file = new System.IO.FileInfo(filePath);
					// A missing file is handed to SupportClass1.FileSupport.CreateNewFile before
					// it is opened.
					if (!System.IO.File.Exists(file.FullName))
						SupportClass1.FileSupport.CreateNewFile(file);
					
					System.IO.FileStream fstream = new System.IO.FileStream(file.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
					System.IO.StreamReader reader = new System.IO.StreamReader(fstream);
					
					System.String line = "";
					while ((line = reader.ReadLine()) != null)
					{
						int index = line.IndexOf("=");
						if (index != - 1)
						{
							System.String key = line.Substring(0, index);
							key = key.Trim();
							
							// Leading whitespace is dropped from the value, so "key= value"
							// reads as "value".
							System.String val = line.Substring(index + 1);
							val = val.TrimStart();
							
							props.Add(key, val);
						}
					}
					
					reader.Close();
					fstream.Close();
					
					return props;
				}
				catch (System.Exception e)
				{
					// Any failure here, including one from the creation step, is logged with the
					// file name and returned as null.
					Log.log(Log.debugLogFileInfo, "Failed to read property file: " + new System.IO.FileInfo(filePath).Name);
					Log.debug(e);
					return null;
				}
			}
		}
		
		/// <summary>
		/// FileMode.Create truncates the file, which then gets one key=value line per key in
		/// collection order. Get(i) joins repeated values with commas and nothing is escaped, so
		/// leading spaces in a value are lost when loadProperties reads it back. A write failure is
		/// logged and returns false.
		/// </summary>
		public static bool saveProperties(System.Collections.Specialized.NameValueCollection prop, System.String filePath, System.String header)
		{
			lock (typeof(UtilityMethods))
			{
				try
				{
					System.IO.FileInfo file = new System.IO.FileInfo(filePath);
					
					System.IO.FileStream fstream = new System.IO.FileStream(file.FullName, System.IO.FileMode.Create);
					System.IO.StreamWriter writer = new System.IO.StreamWriter(fstream);
					for (int i = 0; i < prop.Count; i++)
					{
						writer.WriteLine(prop.GetKey(i) + "=" + prop.Get(i));
					}
					writer.Close();
					fstream.Close();
					
					return true;
				}
				catch (System.Exception e)
				{
					Log.debug(e);
					return false;
				}
			}
		}
		
		/// <summary>
		/// Adds props1 into props2 and returns props2 itself, so the caller's props2 changes.
		/// Shared keys end up comma-joined. A null props1 throws, the exception is logged, and
		/// props2 comes back unchanged.
		/// </summary>
		public static System.Collections.Specialized.NameValueCollection addProperties(System.Collections.Specialized.NameValueCollection props1, System.Collections.Specialized.NameValueCollection props2)
		{
			lock (typeof(UtilityMethods))
			{
				try
				{
					props2.Add(props1);
				}
				catch (System.Exception e)
				{
					Log.debug(e);
				}
				return props2;
			}
		}
		
		public static bool acceptDate(System.IO.FileInfo file, System.String fileDateCrit1, System.String fileDateValue, System.String fileDateCrit2)
		{
			System.DateTime fileDate = file.LastWriteTime;
			return acceptDate(ref fileDate, fileDateCrit1, fileDateValue, fileDateCrit2);
		}
		
		/// <summary>
		/// Units are minutes, hours or, for any other value, days. NEWER_THAN accepts when modified
		/// plus value is after now, so a file written at 10:00 with 30 MINUTE passes until 10:30.
		/// OLDER_THAN needs modified plus value before now. BETWEEN takes "from-to" or "from,to"
		/// and needs modified plus from before now and modified plus to after now, so a file
		/// written 3 days ago passes "2-5" in days. Bad numbers give false.
		/// </summary>
		public static bool acceptDate(ref System.DateTime modified, System.String fileDateCrit1, System.String fileDateValue, System.String fileDateCrit2)
		{
			try
			{
				System.DateTime now = System.DateTime.Now;
                System.DateTime modifiedDate = modified;
				if (fileDateCrit1.Equals(Choices.NEWER_THAN))
				{
					int value = System.Int32.Parse(fileDateValue);
					
					if (fileDateCrit2.Equals(Choices.MINUTE))
					{
						modifiedDate = modified.AddMinutes(value);
					}
					else if (fileDateCrit2.Equals(Choices.HOUR))
					{
						modifiedDate = modified.AddHours(value);
					}
					else
					{
						modifiedDate = modified.AddDays(value);
					}
					
					if (modifiedDate.CompareTo(now) > 0)
					{
						return true;
					}
				}
				
				if (fileDateCrit1.Equals(Choices.OLDER_THAN))
				{
					int value = System.Int32.Parse(fileDateValue);
					
					if (fileDateCrit2.Equals(Choices.MINUTE))
					{
						modifiedDate = modified.AddMinutes(value);
					}
					else if (fileDateCrit2.Equals(Choices.HOUR))
					{
						modifiedDate = modified.AddHours(value);
					}
					else
					{
						modifiedDate = modified.AddDays(value);
					}
					
					if (modifiedDate.CompareTo(now) < 0)
					{
						return true;
					}
				}
				
				if (fileDateCrit1.Equals(Choices.BETWEEN))
				{
					fileDateValue = fileDateValue.Replace('-', ',');
					SupportClass1.Tokenizer st = new SupportClass1.Tokenizer(fileDateValue, ",");
					int fromValue = System.Int32.Parse(st.NextToken());
					int toValue = System.Int32.Parse(st.NextToken());
					
					
					if (fileDateCrit2.Equals(Choices.MINUTE))
					{
						modifiedDate = modified.AddMinutes(fromValue);
					}
					else if (fileDateCrit2.Equals(Choices.HOUR))
					{
						modifiedDate = modified.AddHours(fromValue);
					}
					else
					{
						modifiedDate = modified.AddDays(fromValue);
					}
					if (modifiedDate.CompareTo(now) < 0)
					{
						if (fileDateCrit2.Equals(Choices.MINUTE))
						{
							// Only to - from is added to the already shifted time, so the total
							// offset is to.
							modifiedDate = modifiedDate.AddMinutes((toValue - fromValue));
						}
						else if (fileDateCrit2.Equals(Choices.HOUR))
						{
							modifiedDate = modifiedDate.AddHours((toValue - fromValue));
						}
						else
						{
							modifiedDate = modifiedDate.AddDays((toValue - fromValue));
						}
						if (modifiedDate.CompareTo(now) > 0)
						{
							return true;
						}
					}
				}
				return false;
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				Log.log(Log.outputLogFileInfo, "Failed to compare based on file modified date.  Error = " + e.Message);
				return false;
			}
		}
		
		/// <summary>
		/// Adds the full path of each entry SupportClass1.FileSupport.GetFiles returns into
		/// filePaths and returns that same list. Folders are listed too. With includeDirs set, a
		/// folder's contents follow it depth first. A null or non-folder root leaves the list
		/// unchanged. A failure inside a subfolder is logged by its own call, and the walk goes on.
		/// </summary>
		public static System.Collections.ArrayList listPaths(System.IO.FileInfo root, bool includeDirs, System.Collections.ArrayList filePaths)
		{
			lock (typeof(UtilityMethods))
			{
				try
				{
					if (root != null)
					{
						if (System.IO.Directory.Exists(root.FullName))
						{
							System.IO.FileInfo[] list = SupportClass1.FileSupport.GetFiles(root);
							for (int i = 0; i < list.Length; i++)
							{
								filePaths.Add(list[i].FullName);
								if (System.IO.Directory.Exists((list[i]).FullName))
								{
									if (includeDirs)
									{
										listPaths(list[i], true, filePaths);
									}
								}
							}
						}
					}
				}
				catch (System.Exception e)
				{
					Log.debug(e);
				}
				return filePaths;
			}
		}
		
		/// <summary>
		/// Each path, folders included, becomes a FileInfo. For a folder path FileInfo.Exists is
		/// false.
		/// </summary>
		public static System.IO.FileInfo[] listFiles(System.IO.FileInfo root, bool includeDirs)
		{
			lock (typeof(UtilityMethods))
			{
				System.Collections.ArrayList list = listPaths(root, includeDirs, new System.Collections.ArrayList());
				
				System.IO.FileInfo[] files = new System.IO.FileInfo[list.Count];
				
				try
				{
					for (int i = 0; i < list.Count; i++)
					{
						files[i] = new System.IO.FileInfo(list[i].ToString());
					}
				}
				catch (System.Exception e)
				{
					Log.debug(e);
				}
				return files;
			}
		}
		
		/// <summary>
		/// Each line holds name, last write time, "[DIR]" or the SupportClass1.FileLength value,
		/// and the permission mark, separated by five spaces, as in "a.txt     &lt;time&gt;
		/// 1024     rw". Only the first 100 entries are shown. On failure the exception text itself
		/// is returned.
		/// </summary>
		public static System.String outputLocalDirList(System.IO.FileInfo[] fileList, System.String localDir)
		{
			System.String output = "";
			try
			{
				int len = 0;
				System.String fileEntry = "";
				System.String lastMod = "";
				System.Globalization.DateTimeFormatInfo dtf = SupportClass1.GetDateTimeFormatInstance(2, 2, System.Globalization.CultureInfo.CurrentCulture);
				
				if (fileList.Length > 100)
				{
					output = "Listing 100 entries: " + localDir;
					len = 100;
				}
				else
				{
					output = "Directory listing: " + localDir;
					len = fileList.Length;
				}
				
				if (len == 0)
				{
					output = "No files in directory:" + localDir;
					return output;
				}
				
				for (int i = 0; i < len; i++)
				{
					System.DateTime date = fileList[i].LastWriteTime;
					lastMod = SupportClass1.FormatDateTime(dtf, date);
					System.String permissions = "";
					if (fileList[i].Exists)
					{
						permissions += "r";
					}
					if (SupportClass1.FileCanWrite(fileList[i]))
					{
						permissions += "w";
					}
					// The permission mark is always padded to two characters: "--" (a folder), "r-"
					// (a read-only file) or "rw".
					if (permissions.Length == 0)
					{
						permissions = "--";
					}
					if (permissions.Length == 1)
					{
						permissions += "-";
					}
					
					fileEntry = fileList[i].Name + "     " + lastMod;
					if (System.IO.Directory.Exists(fileList[i].FullName))
					{
						fileEntry += "     " + "[DIR]";
					}
					else
					{
						fileEntry += "     " + SupportClass1.FileLength(fileList[i]);
					}
					fileEntry += "     " + permissions;
					
					output = output + Paths.line + fileEntry;
				}
				return output;
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				return e.ToString();
			}
		}
	}
	
	/// <summary>
	/// Extends NameValueCollection but keeps its entries in the props field. The methods below work
	/// on props, while the inherited indexer and Count see the base collection, which they never
	/// fill.
	/// </summary>
	internal class Properties : System.Collections.Specialized.NameValueCollection
	{
		private System.Collections.Specialized.NameValueCollection props;
		
		public Properties()
		{
			props = new System.Collections.Specialized.NameValueCollection();
		}
		
		public System.Collections.Specialized.NameValueCollection getCollection()
		{
			return props;
		}
		
		public void setCollection(System.Collections.Specialized.NameValueCollection coll)
		{
			props = coll;
		}
		
		/// <summary>
		/// A failed load sets props to null, and later getProperty or setProperty calls then throw.
		/// </summary>
		public Properties loadProperties(System.String filePath)
		{
			props = UtilityMethods.loadProperties(filePath);
			return this;
		}
		
		/// <summary>
		/// Defaults come from the inner collection of defaultProps and are copied into the new
		/// load.
		/// </summary>
		public Properties loadProperties(System.String filePath, Properties defaultProps)
		{
			if (defaultProps == null)
			{
				props = UtilityMethods.loadProperties(filePath);
			}
			else
			{
				props = UtilityMethods.loadProperties(filePath, defaultProps.getCollection());
			}
			return this;
		}
		
		/// <summary>
		/// A key stored more than once comes back as its values joined by commas.
		/// </summary>
		public System.String getProperty(System.String key, System.String defaultValue)
		{
			System.String val = props[key];
			if (val == null)
			{
				return defaultValue;
			}
			return val;
		}
		
		public void  setProperty(System.String key, System.String val)
		{
			props[key] = val;
		}
	}
	
	/// <summary>
	/// Settings and clock values live in these static fields. Every appendToFilename call rewrites
	/// them, and all callers share them.
	/// </summary>
	public class AppendFilenameCode
	{
		
		/// <summary>
		/// The values stored under these keys are codes that getDateTimeAppendSettings turns into
		/// formats and separators.
		/// </summary>
		public static System.String DATE_FORMAT_KEY = "DATE_FORMAT";
		public static System.String YEAR_FORMAT_KEY = "YEAR_FORMAT";
		public static System.String DATE_TIME_SEP_KEY = "DATE_TIME_SEP";
		public static System.String DATE_COMP_SEP_KEY = "DATE_COMP_SEP";
		public static System.String TIME_COMP_SEP_KEY = "TIME_COMP_SEP";
		public static System.String INCLUDE_SECONDS_KEY = "INCLUDE_SECONDS";
		public const System.String APPEND_NONE = "AppendFilenameCode.APPEND_NONE";
		public const System.String APPEND_DATE = "AppendFilenameCode.APPEND_DATE";
		public const System.String APPEND_DATE_TIME = "AppendFilenameCode.APPEND_DATE_TIME";
		
		internal static System.String year;
		internal static System.String month;
		internal static System.String date;
		internal static System.String hour;
		internal static System.String min;
		internal static System.String sec;
		internal static System.String dateFormat, yearFormat;
		internal static System.String dateTimeSep, dateCompSep, timeCompSep;
		internal static System.String includeSeconds;
		internal static System.String dateString;
		internal static System.String timeString;
		
		/// <summary>
		/// Orders month M, date D and year Y by dateFormat, joined by dateCompSep. With "-", 0
		/// gives M-D-Y, 1 gives M-Y-D, 2 gives D-Y-M, 3 gives D-M-Y, 4 gives Y-D-M and 5 gives
		/// Y-M-D. An empty year drops its part and separator. Any other code leaves dateString as
		/// an earlier call set it, which is null the first time.
		/// </summary>
		private static System.String DateString
		{
			get
			{
				try
				{
					if (dateFormat.Equals("0"))
					{
						dateString = month + dateCompSep + date;
						if (!year.Equals(""))
						{
							dateString += dateCompSep + year;
						}
					}
					if (dateFormat.Equals("1"))
					{
						dateString = month;
						if (!year.Equals(""))
						{
							dateString += dateCompSep + year;
						}
						dateString += dateCompSep + date;
					}
					if (dateFormat.Equals("2"))
					{
						dateString = date;
						if (!year.Equals(""))
						{
							dateString += dateCompSep + year;
						}
						dateString += dateCompSep + month;
					}
					if (dateFormat.Equals("3"))
					{
						dateString = date + dateCompSep + month;
						if (!year.Equals(""))
						{
							dateString += dateCompSep + year;
						}
					}
					if (dateFormat.Equals("4"))
					{
						if (!year.Equals(""))
						{
							dateString = year + dateCompSep + date + dateCompSep + month;
						}
						else
						{
							dateString = date + dateCompSep + month;
						}
					}
					if (dateFormat.Equals("5"))
					{
						if (!year.Equals(""))
						{
							dateString = year + dateCompSep + month + dateCompSep + date;
						}
						else
						{
							dateString = month + dateCompSep + date;
						}
					}
					return dateString;
				}
				catch (System.Exception e)
				{
					Log.debug(e);
					return "";
				}
			}
			
		}
		
		/// <summary>
		/// Seconds are added only when includeSeconds is exactly "true", giving hh-mm or hh-mm-ss
		/// with "-".
		/// </summary>
		private static System.String TimeString
		{
			get
			{
				try
				{
					timeString = hour + timeCompSep + min;
					if (includeSeconds.Equals("true"))
					{
						timeString += timeCompSep + sec;
					}
				}
				catch (System.Exception e)
				{
					timeString = "";
					Log.debug(e);
				}
				return timeString;
			}
			
		}
		
		/// <summary>
		/// NONE or "true" in any case returns the name unchanged. Any other non-mode string goes to
		/// appendCustomizedFilename and then passes the date steps without matching either mode.
		/// Date text goes before the last ".", so with date DT, separator "_" and time TM,
		/// "report.txt" becomes "reportDT_TM.txt", and a name without "." gets it at the end.
		/// </summary>
		public static System.String appendToFilename(System.String filename, System.String append)
		{
			try
			{
				if (append.ToUpper().Equals(APPEND_NONE.ToUpper()) || append.ToUpper().Equals("true".ToUpper()))
				{
					return filename;
				}
				
				if (!(append.Equals(APPEND_NONE) || append.Equals(APPEND_DATE) || append.Equals(APPEND_DATE_TIME)))
				{
					filename = appendCustomizedFilename(filename, append);
				}
				
				// This must run before DateString and TimeString, which only combine these fields.
				getDateTimeAppendSettings();
				
				dateString = DateString;
				if (append.ToUpper().Equals(APPEND_DATE_TIME.ToUpper()))
					timeString = TimeString;
				
				int index = filename.LastIndexOf(".");
				if (index == -1)
				{
					if (append.ToUpper().Equals(APPEND_DATE.ToUpper()))
					{
						filename += dateString;
					}
					if (append.ToUpper().Equals(APPEND_DATE_TIME.ToUpper()))
					{
						filename += dateString + dateTimeSep + timeString;
					}
				}
				else
				{
					System.String prefix = filename.Substring(0, index);
					System.String suffix = filename.Substring(index);
					
					if (append.ToUpper().Equals(APPEND_DATE.ToUpper()))
					{
						filename = prefix + dateString + suffix;
					}
					if (append.ToUpper().Equals(APPEND_DATE_TIME.ToUpper()))
					{
						filename = prefix + dateString + dateTimeSep + timeString + suffix;
					}
				}
				
				return filename;
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				return filename;
			}
		}
		
		/// <summary>
		/// Missing keys default to "0" for the formats, "" for the separators and "false" for
		/// seconds. Single-digit clock values get a leading zero, so 7 becomes "07". If the file
		/// cannot be read, the null collection throws and the fields keep their earlier values.
		/// </summary>
		private static void  getDateTimeAppendSettings()
		{
			try
			{
				System.Collections.Specialized.NameValueCollection props = UtilityMethods.loadProperties(Paths.APPEND_FILENAME_SETTINGS_FILEPATH);
				dateFormat = (props[DATE_FORMAT_KEY] == null)?"0":props[DATE_FORMAT_KEY];
				yearFormat = (props[YEAR_FORMAT_KEY] == null)?"0":props[YEAR_FORMAT_KEY];
				dateTimeSep = (props[DATE_TIME_SEP_KEY] == null)?"":props[DATE_TIME_SEP_KEY];
				dateCompSep = (props[DATE_COMP_SEP_KEY] == null)?"":props[DATE_COMP_SEP_KEY];
				timeCompSep = (props[TIME_COMP_SEP_KEY] == null)?"":props[TIME_COMP_SEP_KEY];
				includeSeconds = (props[INCLUDE_SECONDS_KEY] == null)?"false":props[INCLUDE_SECONDS_KEY];
				
				System.Globalization.GregorianCalendar c = new System.Globalization.GregorianCalendar();
				year = System.Convert.ToString(SupportClass1.CalendarManager.manager.Get(c, 1));
				month = System.Convert.ToString(SupportClass1.CalendarManager.manager.Get(c, 2) + 1);
				if (month.Length == 1)
				{
					month = "0" + month;
				}
				date = System.Convert.ToString(SupportClass1.CalendarManager.manager.Get(c, 5));
				if (date.Length == 1)
				{
					date = "0" + date;
				}
				hour = System.Convert.ToString(SupportClass1.CalendarManager.manager.Get(c, 11));
				if (hour.Length == 1)
				{
					hour = "0" + hour;
				}
				min = System.Convert.ToString(SupportClass1.CalendarManager.manager.Get(c, 12));
				if (min.Length == 1)
				{
					min = "0" + min;
				}
				sec = System.Convert.ToString(SupportClass1.CalendarManager.manager.Get(c, 13));
				if (sec.Length == 1)
				{
					sec = "0" + sec;
				}
				
				// A format of 0 drops the year, 1 removes its first two characters so a four-digit
				// year becomes two, and any other value keeps it whole.
				if (yearFormat.Equals("0"))
				{
					year = "";
				}
				else if (yearFormat.Equals("1"))
				{
					year = year.Substring(2);
				}
				
				// Each separator code maps 1 to "_", 2 to "-", and anything else, including the
				// default, to nothing.
				if (dateTimeSep.Equals("1"))
				{
					dateTimeSep = "_";
				}
				else if (dateTimeSep.Equals("2"))
				{
					dateTimeSep = "-";
				}
				else
				{
					dateTimeSep = "";
				}
				
				if (dateCompSep.Equals("1"))
				{
					dateCompSep = "_";
				}
				else if (dateCompSep.Equals("2"))
				{
					dateCompSep = "-";
				}
				else
				{
					dateCompSep = "";
				}
				
				if (timeCompSep.Equals("1"))
				{
					timeCompSep = "_";
				}
				else if (timeCompSep.Equals("2"))
				{
					timeCompSep = "-";
				}
				else
				{
					timeCompSep = "";
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
		}
		
		/// <summary>
		/// Applies trimmed '+'-separated tokens in order. P1:: text goes in front, P2:: text before
		/// the last ".", and P3:: text at the end. P4:: and P5:: add the date or date and time, and
		/// any other token is appended as is. After each text token the whole name goes through
		/// GetVariables.parseVariables. For "a.txt" with "P1::x_ + P3::_y" the name becomes
		/// "x_a.txt", then "x_a.txt_y".
		/// </summary>
		private static System.String appendCustomizedFilename(System.String filename, System.String append)
		{
			try
			{
				SupportClass1.Tokenizer st = new SupportClass1.Tokenizer(append, "+");
				while (st.HasMoreTokens())
				{
					System.String token = st.NextToken().Trim();
					if (token.StartsWith("P1::"))
					{
						filename = token.Substring(4) + filename;
						filename = GetVariables.parseVariables(filename);
					}
					else if (token.StartsWith("P2::"))
					{
						int index = filename.LastIndexOf(".");
						if (index == -1)
						{
							filename += token.Substring(4);
						}
						else
						{
							System.String prefix = filename.Substring(0, index);
							System.String suffix = filename.Substring(index);
							filename = prefix + token.Substring(4) + suffix;
						}
						filename = GetVariables.parseVariables(filename);
					}
					else if (token.StartsWith("P3::"))
					{
						filename += token.Substring(4);
						filename = GetVariables.parseVariables(filename);
					}
					else if (token.StartsWith("P4::"))
					{
						// Text after P4:: or P5:: is ignored. The nested call reloads the settings
						// and clock into the shared fields.
						filename = appendToFilename(filename, APPEND_DATE);
					}
					else if (token.StartsWith("P5::"))
					{
						filename = appendToFilename(filename, APPEND_DATE_TIME);
					}
					else
					{
						filename += token;
						filename = GetVariables.parseVariables(filename);
					}
				}
				return filename;
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				return filename;
			}
		}
	}
}

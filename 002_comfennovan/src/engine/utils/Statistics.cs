/*
 * Keeps engine-wide counters in a properties file under the variables folder and sums them for
 * reporting. addValue reads the file, adds to one counter or creates it, and writes the whole file
 * back while holding a lock on the Statistics type. TotalFilesProcessed sums the seven file-count
 * keys from that file. TotalTaskInstancesRun loads every entry in the variables folder and sums
 * the values whose keys contain "::Instance". Values that fail to parse are left out of the sums.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Specialized;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.core;

namespace com.fennovan.engine.utils
{
	/// <summary> 
	/// This class defines some utilty methods required by the engine
	/// when it is running smoothly.
	/// </summary>
	public class Statistics
	{
		public const string totalFilesCopied = "TOTAL_FILES_COPIED";
		public const string totalFilesDeleted = "TOTAL_FILES_DELETED";
		public const string totalFilesTransferred = "TOTAL_FILES_TRANSFERRED";
		public const string totalFilesZipped = "TOTAL_FILES_ZIPPED";
		public const string totalFilesExtracted = "TOTAL_FILES_EXTRACTED";
		public const string totalFilesEncrypted = "TOTAL_FILES_ENCRYPTED";
		public const string totalFilesDecrypted = "TOTAL_FILES_DECRYPTED";

		private static readonly string statisticsFile = Paths.VARIABLES_FOLDER + Path.DirectorySeparatorChar + "engine_statistics";

		public static void  addValue(System.String variable, int val)
		{
			// Holding the lock across load, update and save stops two concurrent addValue calls
			// from each reading the old file and overwriting the other's increment.
			lock (typeof(Statistics))
			{
				try
				{
					bool flag = false;
					NameValueCollection properties = UtilityMethods.loadProperties(statisticsFile);

					// AllKeys is a copy, so setting a value below does not break the enumeration.
					IEnumerator keys = properties.AllKeys.GetEnumerator();

					while (keys.MoveNext())
					{
						String key = (String) keys.Current;
						if (key.Equals(variable))
						{
							flag = true;
							// A key whose value is null counts as 0. For example, a stored "5"
							// with val 3 is saved as "8". If the stored value is not an integer,
							// the parse throws and the catch ignores it. The key then keeps its
							// old value, and because flag is already true nothing is added.
							String s = (properties[key] != null?properties[key]:"0");
							try
							{
								int x = System.Int32.Parse(s);
								val += x;
								properties[key] = System.Convert.ToString(val);
							}
							catch (System.Exception ex)
							{
							}
						}
					}
			
					// A counter seen for the first time is created holding val itself.
					if (!flag)
						properties[variable] = System.Convert.ToString(val);

					UtilityMethods.saveProperties(properties, statisticsFile, "engine_stats");
				}
				catch (System.Exception e)
				{
					Log.debug(e);
				}
			}
		}
		
		public static int TotalTaskInstancesRun
		{
			get
			{
				try
				{
					int ret = 0;

					System.IO.FileInfo dir = new System.IO.FileInfo(Paths.VARIABLES_FOLDER);
					String[] children = System.IO.Directory.GetFileSystemEntries(dir.FullName);
					for (int i = 0; i < children.Length; i++)
					{
						// Get filename of file or directory
						NameValueCollection properties = UtilityMethods.loadProperties(Paths.VARIABLES_FOLDER + Path.DirectorySeparatorChar + Path.GetFileName(children[i]));
	
						IEnumerator keys = properties.Keys.GetEnumerator();
	
						while (keys.MoveNext())
						{
							String key = (String) keys.Current;
							// Every file or directory in the variables folder is loaded, including
							// the statistics file itself, but only keys containing "::Instance"
							// contribute.
							if (key.IndexOf("::Instance") > - 1)
							{
								String s = (properties[key] != null?properties[key]:"0");
								try
								{
									int x = System.Int32.Parse(s);
									ret += x;
								}
								catch (System.Exception ex)
								{
								}
							}
						}
					}
					return ret;
				}
				catch (System.Exception e)
				{
					// Any failure, such as a missing variables folder, yields 0 rather than a
					// partial sum.
					return 0;
				}
			}
		}


		public static int TotalFilesProcessed
		{
			get
			{
				int ret = 0;
				
				try
				{
					NameValueCollection properties = UtilityMethods.loadProperties(statisticsFile);
					IEnumerator keys = properties.Keys.GetEnumerator();
					while (keys.MoveNext())
					{
						String key = (String) keys.Current;
						if (key.Equals(totalFilesCopied) || key.Equals(totalFilesDeleted) || key.Equals(totalFilesZipped) || key.Equals(totalFilesExtracted) || key.Equals(totalFilesEncrypted) || key.Equals(totalFilesDecrypted) || key.Equals(totalFilesTransferred))
						{
							String s = (properties[key] != null?properties[key]:"0");
							try
							{
								int x = System.Int32.Parse(s);
								ret += x;
							}
							catch (System.Exception ex)
							{
							}
						}
					}
					return ret;
				}
				catch (System.Exception e)
				{
					// Unlike TotalTaskInstancesRun, a failure here returns whatever had been
					// summed before the error.
					return ret;
				}
			}

		}
	}
}

using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	
	public class ReadData
	{
		public const System.String DATA_FORMAT = "DATA_FORMAT";
		public const System.String TASK_DATA_FORMAT_7 = "TASK_DATA_FORMAT_7";
		public const System.String SCHEDULE_DATA_FORMAT_7 = "SCHEDULE_DATA_FORMAT_7";
		
		/// <summary> Returns the list of schedule files that are in the correct format.
		/// Files in another format are moved to the temp folder.</summary>
		/// <returns> ArrayList - the list of schedule files.
		/// 
		/// </returns>
        public static System.Collections.ArrayList ScheduleFiles
		{
			get
			{
				try
				{
					System.IO.FileInfo theDir = new System.IO.FileInfo(com.fennovan.engine.core.Paths.SCHEDULES_FOLDER);
					

					RecursiveList rl = new RecursiveList();
					rl.listFiles(theDir);
					System.Collections.ArrayList res = rl.FileList;
					
					// Walks backwards so that RemoveAt(i) does not shift the entries still to be
					// visited; a forward loop would skip the element after each removal.
					for (int i = res.Count - 1; i >= 0; i--)
					{
						System.IO.FileInfo f = (System.IO.FileInfo) res[i];
						System.Collections.Specialized.NameValueCollection props = com.fennovan.engine.utils.UtilityMethods.loadProperties(f.FullName);
						// A missing DATA_FORMAT key is treated as an empty string, so such files
						// always count as the wrong format and are rejected.
						System.String format = props[DATA_FORMAT] == null?"":props[DATA_FORMAT];
						
						if (!format.Equals(SCHEDULE_DATA_FORMAT_7))
						{
							res.RemoveAt(i);
							
							System.String fileName = f.Name;
							// Names containing ".properties" are dropped from the result but left
							// where they are; only other rejected files are moved.
							if (fileName.IndexOf(".properties") == - 1)
							{
								// Ticks since 1 Jan 0001 minus 621355968000000000 (the tick count
								// at 1 Jan 1970) gives ticks since 1970; dividing by 10000 turns
								// 100 ns ticks into milliseconds. The suffix keeps repeated moves
								// of the same file name from colliding in the temp folder.
								System.String timestamp = "_" + System.Convert.ToString((System.DateTime.Now.Ticks - 621355968000000000L) / 10000);
								System.String newFilePath = com.fennovan.engine.core.Paths.TEMP_FOLDER + System.IO.Path.DirectorySeparatorChar + fileName + timestamp;
								
								// A failed move is logged and skipped; the file is still left out
								// of the returned list, so one bad file does not stop the scan.
								try
								{
									f.MoveTo(newFilePath);
									com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.debugLogFileInfo, "Moved file with incorrect schedule data format to temp folder: " + newFilePath);
								}
								catch (System.Exception e)
								{
									com.fennovan.engine.mods.log.Log.debug(e);
									com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.debugLogFileInfo, "Failed to Move file with incorrect schedule data format to temp folder: " + newFilePath);
								}
							}
						}
					}
					
					return res;
				}
				catch (System.Exception e)
				{
					com.fennovan.engine.mods.log.Log.debug(e);
					// Any failure during listing or reading yields an empty list instead of an
					// exception, so callers always get a non-null list.
					return System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				}
			}
			
		}
		
		/// <summary> Returns the list of task files that are in the correct format.
		/// Files in another format are moved to the temp folder.</summary>
		/// <returns> ArrayList - the list of task files.
		/// 
		/// </returns>
        public static System.Collections.ArrayList TaskFiles
		{
			get
			{
				try
				{
					System.IO.FileInfo theDir = new System.IO.FileInfo(com.fennovan.engine.core.Paths.TASKS_FOLDER);
					

					RecursiveList rl = new RecursiveList();
					rl.listFiles(theDir);
					System.Collections.ArrayList res = rl.FileList;
					
					// Same backwards walk as for schedules, so removals do not skip entries.
					for (int i = res.Count - 1; i >= 0; i--)
					{
						System.IO.FileInfo f = (System.IO.FileInfo) res[i];
						System.Collections.Specialized.NameValueCollection props = com.fennovan.engine.utils.UtilityMethods.loadProperties(f.FullName);
						System.String format = props[DATA_FORMAT] == null?"":props[DATA_FORMAT];
						
						// Only files declaring exactly TASK_DATA_FORMAT_7 are kept; the comparison
						// is case-sensitive.
						if (!format.Equals(TASK_DATA_FORMAT_7))
						{
							
							res.RemoveAt(i);
							
							System.String fileName = f.Name;
							if (fileName.IndexOf(".properties") == - 1)
							{
								System.String timestamp = "_" + System.Convert.ToString((System.DateTime.Now.Ticks - 621355968000000000L) / 10000);
								System.String newFilePath = com.fennovan.engine.core.Paths.TEMP_FOLDER + System.IO.Path.DirectorySeparatorChar + fileName + timestamp;
								
								try
								{
									f.MoveTo(newFilePath);
									com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.debugLogFileInfo, "Moved file with incorrect task data format to temp folder: " + newFilePath);
								}
								catch (System.Exception e)
								{
									com.fennovan.engine.mods.log.Log.debug(e);
									com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.debugLogFileInfo, "Failed to Move file with incorrect task data format to temp folder: " + newFilePath);
								}
							}
						}
					}
					return res;
				}
				catch (System.Exception e)
				{
					com.fennovan.engine.mods.log.Log.debug(e);
					// Any failure yields an empty list instead of an exception, so callers always
					// get a non-null list.
					return System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				}
			
			}
			
		}

        /// <summary> Returns the value of the specified parameter in the file at the specified filepath.</summary>
        /// <param name="path">the path of the specified file.
        /// </param>
        /// <param name="par">the name of the parameter.
        /// </param>
        /// <returns> String - the value of the parameter, or an empty string.
        /// 
        /// </returns>
        public static System.String getPar(System.String path, System.String par)
		{
			try
			{
				System.IO.FileInfo f = new System.IO.FileInfo(path);
				// A directory path has no parameters, so it gives an empty value.
				if (System.IO.Directory.Exists(f.FullName))
				{
					return "";
				}

                // If the file is missing it is created empty and the empty value is returned; the
                // path exists on the next call.
                if ((!(System.IO.File.Exists(f.FullName)) && !(System.IO.Directory.Exists(f.FullName))) && SupportClass1.FileSupport.CreateNewFile(f))
				{
					return "";
				}


                System.Collections.Specialized.NameValueCollection props = com.fennovan.engine.utils.UtilityMethods.loadProperties(path);
				
				if (props == null)
				{
					return "";
				}
				// A missing key gives an empty string, never null.
				return props[par] == null?"":props[par];
			}
			catch (System.Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				return "";
			}
		}
		
		/// <summary> Returns the task parameters of the file at the specified filepath.</summary>
		/// <param name="taskPath">the path of the specified task file.
		/// </param>
		/// <returns> String[] - the parameters of the specified file.
		/// 
		/// </returns>
		public static System.String[] getTaskParameters(System.String taskPath)
		{
			// The size 51 fixes how many entries of Task.PARAMETERS are read; if that array holds
			// fewer than 51 names the lookup throws and null is returned.
			System.String[] retValue = new System.String[51];
			try
			{
				
				System.Collections.Specialized.NameValueCollection props = com.fennovan.engine.utils.UtilityMethods.loadProperties(taskPath);
				
				for (int i = 0; i < retValue.Length; i++)
				{
					System.String par = com.fennovan.engine.core.Task.PARAMETERS[i];
					// Missing parameters become empty strings, so every slot is non-null on
					// success.
					retValue[i] = props[par] == null?"":props[par];
				}
			}
			catch (System.Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				// Any failure returns null rather than a partly filled array; callers must check
				// for it.
				return null;
			}
			return retValue;
		}
		
		
		/// <summary> Returns the filepath for the task with the specified title.</summary>
		/// <param name="taskTitle">the title of the desired task file.
		/// 
		/// </param>
		/// <returns> String - the filepath of the specified task file.
		/// 
		/// </returns>
		public static System.String getTaskFilepath(System.String taskTitle)
		{
			try
			{
				System.IO.FileInfo theDir = new System.IO.FileInfo(com.fennovan.engine.core.Paths.TASKS_FOLDER);
				
				RecursiveList rl = new RecursiveList();
				rl.listFiles(theDir);
				System.Collections.ArrayList res = rl.FileList;

                // Returns the first file whose name matches exactly, in the order RecursiveList
                // lists them; names are compared case-sensitively and include any extension.
                for (int i = 0; i < res.Count; i++)
                {
                    System.String fileName = ((System.IO.FileInfo)res[i]).Name;
                    if (fileName.Equals(taskTitle))
                    {
                        return ((System.IO.FileInfo)res[i]).FullName;
                    }
                }

				// An empty string means no matching task file, and it is also returned when
				// listing fails.
				return "";
			}
			catch (System.Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
				return "";
			}
		}

        /// <summary> Returns the filepath for the schedule with the specified title.</summary>
        /// <param name="taskTitle">the title of the desired schedule file.
        /// 
        /// </param>
        /// <returns> String - the filepath of the specified schedule file.
        /// 
        /// </returns>
        public static System.String getScheduleFilepath(System.String taskTitle)
        {
            try
            {
                System.IO.FileInfo theDir = new System.IO.FileInfo(com.fennovan.engine.core.Paths.SCHEDULES_FOLDER);

                RecursiveList rl = new RecursiveList();
                rl.listFiles(theDir);
                System.Collections.ArrayList res = rl.FileList;

                // Same first-match exact-name lookup as for tasks, but within the schedules
                // folder.
                for (int i = 0; i < res.Count; i++)
                {
                    System.String fileName = ((System.IO.FileInfo)res[i]).Name;
                    if (fileName.Equals(taskTitle))
                    {
                        return ((System.IO.FileInfo)res[i]).FullName;
                    }
                }

                // An empty string means no matching schedule file, and it is also returned when
                // listing fails.
                return "";
            }
            catch (System.Exception e)
            {
                com.fennovan.engine.mods.log.Log.debug(e);
                return "";
            }
        }
	}
}

/*
 * Builds the list of variable names from three sources, and reads and writes task variables kept
 * in key=value files. System names come from GetVariables.systemVariables, user names from the
 * user variables file, and task names from every entry in the variables folder. setDynamicVariable
 * and deleteVariable choose the task file from the text before the first "::" and store the full
 * key inside it, so task1::count lives in the file task1 under the key task1::count. All file
 * access goes through UtilityMethods.loadProperties and saveProperties.
 */
using System;
namespace com.fennovan.engine.mods.var
{
	using Paths = com.fennovan.engine.core.Paths;
	using Log = com.fennovan.engine.mods.log.Log;
	using UtilityMethods = com.fennovan.engine.utils.UtilityMethods;
	
	public class VariableUtilities
	{
		
		/// <summary>
		/// The result is system names in declared order, then sorted user names, then sorted task
		/// names. If a step throws, the list keeps only what was added before it, so a failed user
		/// load leaves just the system names.
		/// </summary>
		public static System.Collections.ArrayList loadVariablesList()
		{
			System.Collections.ArrayList variables = new System.Collections.ArrayList();
			System.Collections.ArrayList userVariables = new System.Collections.ArrayList();
			System.Collections.ArrayList taskVariables = new System.Collections.ArrayList();
			
			try
			{
				variables = GetSystemVariablesList();
				userVariables = GetUserVariablesList();
				variables.AddRange(userVariables);
				
				taskVariables = GetTasksVariablesList();
				variables.AddRange(taskVariables);
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
			return variables;
		}
		
		public static System.Collections.ArrayList GetTasksVariablesList()
		{
			System.Collections.ArrayList variablesList = new System.Collections.ArrayList();
			// A folder entry loadProperties cannot read comes back null, props.Keys then throws,
			// and the catch logs it and moves to the next entry.
			System.IO.FileInfo variablesDir = new System.IO.FileInfo(Paths.VARIABLES_FOLDER);
			System.String[] fileList = System.IO.Directory.GetFileSystemEntries(variablesDir.FullName);
			for (int i = 0; i < fileList.Length; i++)
			{
				try
				{
					System.Collections.Specialized.NameValueCollection props = UtilityMethods.loadProperties(fileList[i]);
					System.Collections.IEnumerator e = props.Keys.GetEnumerator();
					while (e.MoveNext())
					{
						System.String key = (System.String) e.Current;
						variablesList.Add(key);
					}
				}
				catch (System.Exception e)
				{
					Log.debug(e);
				}
			}
			variablesList.Sort();
			return variablesList;
		}
		
		public static System.Collections.ArrayList GetUserVariablesList()
		{
			System.Collections.ArrayList variablesList = new System.Collections.ArrayList();
			// There is no catch here, so an unreadable user file makes props.Keys throw to the
			// caller.
			System.Collections.Specialized.NameValueCollection props = UtilityMethods.loadProperties(Paths.USER_VARIABLES_FILEPATH);
			System.Collections.IEnumerator e = props.Keys.GetEnumerator();
			while (e.MoveNext())
			{
				System.String key = (System.String) e.Current;
				variablesList.Add(key);
			}
			variablesList.Sort();
			return variablesList;
		}
		
		public static System.Collections.ArrayList GetSystemVariablesList()
		{
			System.Collections.ArrayList variablesList = new System.Collections.ArrayList();
			
			for (int i = 0; i < GetVariables.systemVariables.Length; i++)
			{
				variablesList.Add(GetVariables.systemVariables[i]);
			}
			return variablesList;
		}
		
		public static System.Collections.Specialized.NameValueCollection GetSystemProperties()
		{
			System.Collections.Specialized.NameValueCollection props = new System.Collections.Specialized.NameValueCollection();
			// Keys and values come from two separate GetEnvironmentVariables calls and are paired
			// by index.
			System.Collections.ArrayList keys = new System.Collections.ArrayList(System.Environment.GetEnvironmentVariables().Keys);
			System.Collections.ArrayList vals = new System.Collections.ArrayList(System.Environment.GetEnvironmentVariables().Values);
			for (int i = 0; i < keys.Count; i++)
			{
				props.Add(keys[i].ToString(), vals[i].ToString());
			}
			return props;
		}
		
		public static void  setDynamicVariable(System.String key, System.String variableValue)
		{
			try
			{
				if (variableValue == null)
				{
					Log.log(Log.debugLogFileInfo, "Null value.  Failed to set dynamic variable for: " + key);
					return ;
				}
				if (key == null)
				{
					Log.log(Log.debugLogFileInfo, "Null key.  Failed to set dynamic variable");
					return ;
				}
				
				// The file name is the part of the key before the first "::". "task1::count" is
				// stored in the file task1. An empty key throws here and is logged below.
				System.Collections.ArrayList tempList = UtilityMethods.getTokens(key, "::");
				System.String fileName = tempList[0].ToString();
				System.String file = Paths.VARIABLES_FOLDER + System.IO.Path.DirectorySeparatorChar + fileName;
				// A null result means the file could not be read.
				System.Collections.Specialized.NameValueCollection props = UtilityMethods.loadProperties(file);
				if (props != null)
				{
					// The indexer setter replaces any values already stored under the key.
					props[key] = variableValue;
					UtilityMethods.saveProperties(props, file, "TaskVariables");
				}
				else
				{
					//Corrupted file
					System.String failed_file = System.Environment.GetEnvironmentVariable("userprofile") + Paths.dir_sep + fileName;
					// The unreadable file is copied to the user profile folder under its name plus
					// HHmmss, so task1 copied at hour 14, minute 05, second 09 becomes
					// task1140509.
					failed_file += System.DateTime.Now.ToString("HHmmss");
					try
					{
						System.IO.File.Copy(file, failed_file);
					}
					catch (System.Exception e)
					{
						Log.debug(e);
					}
					// The file is then rewritten empty, and the value passed in is not stored on
					// this path.
					props = new System.Collections.Specialized.NameValueCollection();
					if (UtilityMethods.saveProperties(props, file, "TaskVariables"))
					{
						System.String msg = "Deleted corrupted task variable file: " + file;
						Log.log(Log.debugLogFileInfo, msg);
					}
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
		}
		
		public static void  deleteVariable(System.String var)
		{
			// An empty or separator-only key yields no tokens and returns without touching any
			// file.
			System.Collections.ArrayList tempList = UtilityMethods.getTokens(var, "::");
			if (tempList.Count < 1)
				return ;
			System.String fileName = tempList[0].ToString();
			System.String file = Paths.VARIABLES_FOLDER + System.IO.Path.DirectorySeparatorChar + fileName;
			
			try
			{
				System.Collections.Specialized.NameValueCollection props = UtilityMethods.loadProperties(file);
				
				if (props != null)
				{
					// Removing an absent key changes nothing, but the file is still rewritten.
					props.Remove(var);
					UtilityMethods.saveProperties(props, file, "TaskVariables");
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);
			}
		}
	}
}

/*
 * Reads and changes the timestamps or attributes of one file or directory, then publishes its
 * properties as dynamic variables. Run calls runTask(par), which sets up the log header and task
 * log file, parses the settings with loadTaskData, clears the seven "<title>::..." variables, and
 * then calls the parameterless runTask to do the work. The settings pass through
 * GetVariables.parseVariables, so they may contain variable references. The exit code is 0 on
 * success, 1 on any runtime failure, and 100 when the settings cannot be read; it is kept in
 * exitCode.
 */
using System;
using System.IO;
using System.Collections;

using com.fennovan.engine.core;
using com.fennovan.gui.mods.files;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;
using com.fennovan.engine.mods.var;

namespace com.fennovan.engine.mods.files
{
	public class FilePropertiesTask
	{
		/// <summary>
		/// Prefix "&lt;type&gt; - &lt;title&gt; - " added to every line written by logResponseData.
		/// </summary>
		private String header;

		private String taskType;
		private String taskTitle;
		private System.IO.FileInfo taskLogFile;
		/// <summary>
		/// Expected layout: [0] title, [1] path, [2] option, [3] timestamp type, [4] timestamp
		/// text, [5] comma-separated attribute names.
		/// </summary>
		private String[] par;

		private String path;
		private String option;

		private String timestamptype;
		private String timestamp;

		private System.IO.FileAttributes attributes;

		/// <summary>
		/// 0 success, 1 runtime failure, 100 settings error.
		/// </summary>
		public int exitCode;

		private com.fennovan.engine.core.TaskStopper taskStopper;

		public void Run()
		{
			// Runs on the calling thread and blocks until the task completes.
			exitCode = runTask(par);
		}
		public String[] parameterDescription = {"Task Title", "Filepath", "Initial text"};
		/// <summary>
		/// Only stores the arguments; nothing in par is read until Run.
		/// </summary>
		public FilePropertiesTask(String[] par, TaskStopper stopper)
		{
			this.par = par;
			this.taskStopper = stopper;
		}

		/// <summary>
		/// Returns 100 when the settings cannot be loaded, otherwise the exit code of runTask().
		/// </summary>
		internal virtual int runTask(String[] par)
		{
			exitCode = 0;

			this.taskType = Messages.getString(TaskTypes.FILE_DIRECTORY_PROPERTIES);
			this.taskTitle = par[0];
			this.header = taskType + " - " + taskTitle + " - ";
			// The per-task log is named after the raw title inside TASKLOGS_FOLDER; the title
			// itself is not passed through variable parsing.
			this.taskLogFile = new System.IO.FileInfo(Paths.TASKLOGS_FOLDER + Path.DirectorySeparatorChar + taskTitle);

			// Returning here skips cleanupVariables, so variables from an earlier run of this
			// title are left as they were.
			if (!loadTaskData(par))
			{
				return(100);	// error setting properties
			}

			// Clearing first means every later return of 1 leaves the variables empty rather than
			// stale.
			cleanupVariables();

			this.exitCode = runTask();

			return(this.exitCode);
		}

		private void cleanupVariables()
		{
			VariableUtilities.setDynamicVariable(this.taskTitle + "::FileName", "");
			VariableUtilities.setDynamicVariable(this.taskTitle + "::FilePath", "");
			VariableUtilities.setDynamicVariable(this.taskTitle + "::FileSize", "");

			VariableUtilities.setDynamicVariable(this.taskTitle + "::LastWrite", "");
			VariableUtilities.setDynamicVariable(this.taskTitle + "::LastAccess", "");
			VariableUtilities.setDynamicVariable(this.taskTitle + "::CreationTime", "");

			VariableUtilities.setDynamicVariable(this.taskTitle + "::Attributes", "");
		}

		/// <summary>
		/// Any exception, including an index error when par has fewer than six entries, is logged
		/// and reported as false.
		/// </summary>
		internal virtual bool loadTaskData(String[] par)
		{
			try
			{
				this.path = GetVariables.parseVariables(par[1]);
				this.option = GetVariables.parseVariables(par[2]);

				this.timestamptype = GetVariables.parseVariables(par[3]);
				this.timestamp = GetVariables.parseVariables(par[4]);

				
				String attribs = GetVariables.parseVariables(par[5]);

				// Reset so that attributes from an earlier load do not carry over.
				this.attributes = 0;

				// Tokens must equal the enum member names exactly, for example "ReadOnly,Hidden"
				// gives ReadOnly | Hidden. Unknown tokens are skipped, so if none match the result
				// stays 0.
				ArrayList tokens = com.fennovan.engine.utils.UtilityMethods.getTokens(attribs, ",");
				for (int i = 0; i < tokens.Count; ++i)
				{
					String attrib = (String) tokens[i];

					if (attrib.Equals(System.IO.FileAttributes.Archive.ToString()))
					{
						attributes |= System.IO.FileAttributes.Archive;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Compressed.ToString()))
					{
						attributes |= System.IO.FileAttributes.Compressed;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Device.ToString()))
					{
						attributes |= System.IO.FileAttributes.Device;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Directory.ToString()))
					{
						attributes |= System.IO.FileAttributes.Directory;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Encrypted.ToString()))
					{
						attributes |= System.IO.FileAttributes.Encrypted;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Hidden.ToString()))
					{
						attributes |= System.IO.FileAttributes.Hidden;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Normal.ToString()))
					{
						attributes |= System.IO.FileAttributes.Normal;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Offline.ToString()))
					{
						attributes |= System.IO.FileAttributes.Offline;
					}
					else if (attrib.Equals(System.IO.FileAttributes.ReadOnly.ToString()))
					{
						attributes |= System.IO.FileAttributes.ReadOnly;
					}
					else if (attrib.Equals(System.IO.FileAttributes.SparseFile.ToString()))
					{
						attributes |= System.IO.FileAttributes.SparseFile;
					}
					else if (attrib.Equals(System.IO.FileAttributes.System.ToString()))
					{
						attributes |= System.IO.FileAttributes.System;
					}
					else if (attrib.Equals(System.IO.FileAttributes.Temporary.ToString()))
					{
						attributes |= System.IO.FileAttributes.Temporary;
					}
				}
			}
			catch (System.Exception e)
			{
				Log.debug(e);

				logResponseData("Error in task settings: " + e.Message);
				
				return(false);
			}

			return(true);
		}

		/// <summary>
		/// Each message goes to the shared output log and to this task's own log file.
		/// </summary>
		internal virtual void logResponseData(String s)
		{
			s = header + s;

			Log.log(Log.outputLogFileInfo, s);
			Log.log(this.taskLogFile, s);
		}

		/// <summary>
		/// A path can be a file or a directory, so both info objects are built and tested.
		/// </summary>
		internal virtual int runTask()
		{
			try
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.path);
				System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(this.path);

				// Fails with 1 when the path is neither a file nor a directory.
				if (!fileInfo.Exists && !dirInfo.Exists)
				{
					logResponseData("Error: path does not exist: " + this.path);
					return(1);	// error
				}

				// An option that matches none of these branches changes nothing and goes straight
				// to publishing properties.
				if (this.option.Equals(FileDirectoryProperties.GET_PROPERTIES))
				{


				}
				else if (this.option.Equals(FileDirectoryProperties.SET_TIMESTAMP))
				{
					System.DateTime timestampDT;

					try
					{
						// DateTime.Parse uses the current culture, so the same text can parse
						// differently under other regional settings.
						timestampDT = System.DateTime.Parse(this.timestamp);
					}
					catch (System.Exception)
					{
						logResponseData("Error: failed to parse timestamp: " + timestamp);
						return(1);	// error
					}

					try
					{
						// A file is checked first, so a path that exists as a file never takes the
						// directory branch.
						if (fileInfo.Exists)
						{
							if (this.timestamptype.Equals(Choices.LAST_WRITE))
							{
								fileInfo.LastWriteTime = timestampDT;
							}
							else if (this.timestamptype.Equals(Choices.LAST_ACCESS))
							{
								fileInfo.LastAccessTime = timestampDT;
							}
							else if (this.timestamptype.Equals(Choices.CREATION_TIME))
							{
								fileInfo.CreationTime = timestampDT;
							}
							else
							{
								logResponseData("ERROR: invalid option: " + this.option);
								return(1);	// error
							}
						}
						else if (dirInfo.Exists)
						{
							if (this.timestamptype.Equals(Choices.LAST_WRITE))
							{
								dirInfo.LastWriteTime = timestampDT;
							}
							else if (this.timestamptype.Equals(Choices.LAST_ACCESS))
							{
								dirInfo.LastAccessTime = timestampDT;
							}
							else if (this.timestamptype.Equals(Choices.CREATION_TIME))
							{
								dirInfo.CreationTime = timestampDT;
							}
							else
							{
								logResponseData("ERROR: invalid option: " + this.option);
								return(1);	// error
							}
						}
					}
					catch (System.Exception)
					{
						// Exceptions from the timestamp setters, for example on a locked or
						// protected path, end the task with 1.
						logResponseData("ERROR: failed to set timestamp.  Check if directory or file is open");
						return(1);	// error
					}
				}
				else if (this.option.Equals(FileDirectoryProperties.SET_ATTRIBUTES))
				{
					try
					{
						if (fileInfo.Exists)
						{
							// This replaces the whole attribute set instead of adding to it:
							// ReadOnly parsed against a file marked Archive | ReadOnly leaves only
							// ReadOnly.
							fileInfo.Attributes = this.attributes;
						}
						else if (dirInfo.Exists)
						{
							dirInfo.Attributes = this.attributes;
						}
					}
					catch (System.Exception)
					{
						logResponseData("ERROR: failed to set file attributes: " + this.attributes.ToString());
						return(1);	// error
					}
				}

				if (fileInfo.Exists)
				{
					VariableUtilities.setDynamicVariable(this.taskTitle + "::FileName", fileInfo.Name);
					VariableUtilities.setDynamicVariable(this.taskTitle + "::FilePath", fileInfo.FullName);
					// FileSize is the length in bytes, written as a decimal string.
					VariableUtilities.setDynamicVariable(this.taskTitle + "::FileSize", Convert.ToString(fileInfo.Length));
					
					// Times are written with DateTime.ToString, so their format follows the
					// current culture.
					VariableUtilities.setDynamicVariable(this.taskTitle + "::LastWrite", fileInfo.LastWriteTime.ToString());
					VariableUtilities.setDynamicVariable(this.taskTitle + "::LastAccess", fileInfo.LastAccessTime.ToString());
					VariableUtilities.setDynamicVariable(this.taskTitle + "::CreationTime", fileInfo.CreationTime.ToString());
					
					VariableUtilities.setDynamicVariable(this.taskTitle + "::Attributes", fileInfo.Attributes.ToString());
				}
				else if (dirInfo.Exists)
				{
					VariableUtilities.setDynamicVariable(this.taskTitle + "::FileName", dirInfo.Name);
					VariableUtilities.setDynamicVariable(this.taskTitle + "::FilePath", dirInfo.FullName);
					// Directories have no length, so FileSize stays empty.
					VariableUtilities.setDynamicVariable(this.taskTitle + "::FileSize", "");
					
					VariableUtilities.setDynamicVariable(this.taskTitle + "::LastWrite", dirInfo.LastWriteTime.ToString());
					VariableUtilities.setDynamicVariable(this.taskTitle + "::LastAccess", dirInfo.LastAccessTime.ToString());
					VariableUtilities.setDynamicVariable(this.taskTitle + "::CreationTime", dirInfo.CreationTime.ToString());
					
					VariableUtilities.setDynamicVariable(this.taskTitle + "::Attributes", dirInfo.Attributes.ToString());
					
				}

				return(0);			// success
			}
			catch (System.Exception e)
			{
				Log.debug(e);

				logResponseData(e.Message);
				
				return(1);	// error
			}
		}
	}
}

/*
 * Checks the immediate subdirectories of a directory against a name filter and one of four
 * conditions: existence, the total size of their files, a timestamp compared with now, or their
 * file count. runTask(string[]) resets per-run state, reads the settings through loadTaskData,
 * clears the task's dynamic variables and then scans in runTask(). Results are published as
 * dynamic variables named by the task title plus "::" and a suffix, so later tasks can read them.
 * When any subdirectory matches, the exit code becomes -100 and the configured follow-up task, if
 * one is set, is started.
 */
namespace com.fennovan.engine.mods.monitor
{
	using System;
	using System.IO;
	using Messages = com.fennovan.engine.core.Messages;
	using Paths = com.fennovan.engine.core.Paths;
	using TaskStopper = com.fennovan.engine.core.TaskStopper;
	using GetVariables = com.fennovan.engine.mods.var.GetVariables;
	using TaskToRun = com.fennovan.engine.mods.var.TaskToRun;
	using VariableUtilities = com.fennovan.engine.mods.var.VariableUtilities;
	using Log = com.fennovan.engine.mods.log.Log;
	using Choices = com.fennovan.engine.utils.Choices;
	using FilenameFilter = com.fennovan.engine.utils.FilenameFilter;

	public class SubdirectoryMonitorTask
	{
		private string header;
		private string taskType;
		private string taskTitle;
		private FileInfo taskLogFile;
		private DateTime current;

		private string[] par;
		private string directory;
		private string foldernamefilter;
		private string tasktorun;
		private string option;
		private string fileSizeCriteria;
		private string fileDateType;
		private string fileDateCriteria;
		private string fileDatePeriod;
		private string fileNumberCriteria;
		private int fileSizeValue;
		private int fileDateValue;
		private int fileNumberValue;
		/// <summary>
		/// runTask() sets this whenever any subdirectory passes the chosen check. runTask(string[])
		/// resets it to false on each run and reads it afterwards to pick the exit code.
		/// </summary>
		private bool monitoringconditionsatisfied;

		public int exitCode;
		private TaskStopper taskStopper;

		public void Run()
		{
			exitCode = runTask(par);
		}

		/// <summary>
		/// Collects matching names joined by "|", e.g. "a|b|c". It is cleared at the start of each
		/// run, with the satisfied flag.
		/// </summary>
		private string subdirectorynames = "";

		public string[] parameterDescription = new string[]
		{
			"Task Title",
			"Directory",
			"Filename filter",
			"Task to run",
			"Option: file exists/file size/file date",
			"file size comparison criteria:  = != > < >= <=",
			"file size value (bytes)",
			"file date type:  last write / last access / creation time",
			"file date comparison criteria:  older than / newer than",
			"file date value",
			"file date period type:  day/hour/minute",
			"file total comparison criteria:  = != > < >= <=",
			"file total value"
		};

		public SubdirectoryMonitorTask(string[] par, TaskStopper stopper)
		{
			this.par = par;
			this.taskStopper = stopper;
		}

		/// <summary>
		/// Exit codes are 100 when the settings cannot be read, -100 when a subdirectory matched,
		/// and otherwise 0. Errors inside runTask() are only logged.
		/// </summary>
		virtual internal int runTask(string[] par)
		{
			exitCode = 0;
			// Both fields live on the instance, so they are reset here before a rerun; otherwise
			// matches from an earlier run would carry over.
			monitoringconditionsatisfied = false;
			subdirectorynames = "";
			current = DateTime.Now;
			taskType = Messages.getString("SUBDIRECTORY_MONITOR");
			taskTitle = par[0];
			header = taskType + " - " + taskTitle + " - ";

			this.taskLogFile = new FileInfo(Paths.TASKLOGS_FOLDER + System.IO.Path.DirectorySeparatorChar + taskTitle);

			if (!loadTaskData(par))
				return 100;

			// This runs after loadTaskData because it publishes the parsed directory as
			// FolderPath. The placeholders it writes stay in place for any value the scan does not
			// overwrite.
			cleanupVariables();
			runTask();

			if (monitoringconditionsatisfied)
			{
				VariableUtilities.setDynamicVariable(taskTitle + "::MonitoringConditionSatisfied", Convert.ToString(monitoringconditionsatisfied));

				exitCode = -100;
				// An empty task-to-run setting means a match only sets the variables and the exit
				// code.
				if (tasktorun.Length > 0)
				{
					TaskToRun t = new TaskToRun();
					t.runTask(tasktorun, this.taskLogFile);
				}
			}
			return exitCode;
		}

		/// <summary>
		/// Resets every result variable so readers never see values from a previous run. Name and
		/// path fall back to "No_FILE_FOUND", and date and totals fall back to empty strings.
		/// </summary>
		private void cleanupVariables()
		{
			VariableUtilities.setDynamicVariable(taskTitle + "::FolderPath", directory);
			VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryName", "No_FILE_FOUND");
			VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryPath", "No_FILE_FOUND");
			VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryDate", "");
			VariableUtilities.setDynamicVariable(taskTitle + "::TotalFiles", "");
			VariableUtilities.setDynamicVariable(taskTitle + "::TotalFileSize", "");
			VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryNames", "No_FILE_FOUND");
			VariableUtilities.setDynamicVariable(taskTitle + "::MonitoringConditionSatisfied", Convert.ToString(false));
		}

		/// <summary>
		/// The three numeric settings fall back to 1 when conversion fails, for example on an empty
		/// or non-numeric value, instead of failing the load. Any other exception, such as a
		/// missing text setting, is logged and makes the method return false.
		/// </summary>
		virtual internal bool loadTaskData(string[] par)
		{
			try
			{
				directory = GetVariables.parseVariables(par[1]);
				foldernamefilter = GetVariables.parseVariables(par[2]);
				tasktorun = GetVariables.parseVariables(par[3]);
				option = GetVariables.parseVariables(par[4]);
				fileSizeCriteria = GetVariables.parseVariables(par[5]);
				try
				{
					fileSizeValue = Convert.ToInt32(GetVariables.parseVariables(par[6]));
				}
				catch (Exception)
				{
					fileSizeValue = 1;
				}
				fileDateType = GetVariables.parseVariables(par[7]);
				fileDateCriteria = GetVariables.parseVariables(par[8]);
				try
				{
					fileDateValue = Convert.ToInt32(GetVariables.parseVariables(par[9]));
				}
				catch (Exception)
				{
					fileDateValue = 1;
				}
				fileDatePeriod = GetVariables.parseVariables(par[10]);
				fileNumberCriteria = GetVariables.parseVariables(par[11]);
				try
				{
					fileNumberValue = Convert.ToInt32(GetVariables.parseVariables(par[12]));
				}
				catch (Exception)
				{
					fileNumberValue = 1;
				}

			}
			catch (Exception e)
			{
				Log.debug(e);
				logResponseData("Error in task settings: " + e.Message);
				return false;
			}
			return true;
		}

		virtual internal void logResponseData(string s)
		{
			s = header + s;
			Log.log(Log.outputLogFileInfo, s);
			Log.log(taskLogFile, s);
		}

		/// <summary>
		/// Only the first level under directory is read. For each name accepted by FilenameFilter
		/// the chosen option applies, and each match overwrites SubdirectoryName and related
		/// variables, so those variables hold the last match in GetDirectories order. Returns 1 on
		/// an invalid directory or an exception, and 0 otherwise.
		/// </summary>
		virtual internal int runTask()
		{
			try
			{
				DirectoryInfo d = new DirectoryInfo(directory);
				// With DIR_EXISTS, a missing directory is not reported here; GetDirectories then
				// throws, and the catch below logs the exception and returns 1.
				if (!d.Exists && !option.Equals(Choices.DIR_EXISTS))
				{
					logResponseData("Invalid source directory");
					return 1;
				}

				DirectoryInfo[] flist = d.GetDirectories();

				for (int i = 0; i < flist.Length; i++)
				{
					if (FilenameFilter.accept(flist[i].Name, foldernamefilter))
					{
						// DIR_EXISTS matches are not added to subdirectorynames, so
						// SubdirectoryNames keeps No_FILE_FOUND under this option.
						if (option.Equals(Choices.DIR_EXISTS))
						{
							monitoringconditionsatisfied = true;
							VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryName", flist[i].Name);
							VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryPath", flist[i].FullName);
							VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryDate", flist[i].LastWriteTime.ToString());
							logResponseData("Subdirectory exists: " + flist[i].FullName);
						}
						else if (option.Equals(Choices.FILE_DATE))
						{
							// Check the date
							DateTime fileDate = flist[i].LastWriteTime;
							// Any date type other than last access or creation time uses the last
							// write time.
							if (fileDateType.Equals(Choices.LAST_ACCESS))
								fileDate = flist[i].LastAccessTime;
							else
								if (fileDateType.Equals(Choices.CREATION_TIME))
								fileDate = flist[i].CreationTime;
							// The age limit is added to the timestamp and the sum is compared with
							// now; any period other than minute or hour counts days. Example: a
							// folder written 2 hours ago with value 3 and HOUR gives a time 1 hour
							// ahead of now, which passes NEWER_THAN and fails OLDER_THAN.
							if (fileDatePeriod.Equals(Choices.MINUTE))
								fileDate = fileDate.AddMinutes(fileDateValue);
							else
								if (fileDatePeriod.Equals(Choices.HOUR))
								fileDate = fileDate.AddHours(fileDateValue);
							else
								fileDate = fileDate.AddDays(fileDateValue);
							DateTime now = DateTime.Now;
							if ((fileDateCriteria.Equals(Choices.NEWER_THAN) && fileDate.CompareTo(now) > 0) || (fileDateCriteria.Equals(Choices.OLDER_THAN) && fileDate.CompareTo(now) < 0))
							{
								monitoringconditionsatisfied = true;
								logResponseData("Subdirectory found which satisfies date criteria: " + flist[i].Name);
								VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryName", flist[i].Name);
								VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryPath", flist[i].FullName);
								// This stores the shifted date, not the subdirectory's own
								// timestamp.
								VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryDate", fileDate.ToString());
								if (subdirectorynames.Length == 0)
									subdirectorynames = flist[i].Name;
								else
									subdirectorynames = subdirectorynames + "|" + flist[i].Name;
							}
						}
						else if (option.Equals(Choices.FILE_SIZE))
						{
							// Only files directly in the subdirectory are summed; files in nested
							// folders are not counted.
							long size = getTotalFileSize(flist[i].FullName);
							// Each criterion string selects one of six comparisons. A criterion
							// matching none of the constants never passes.
							if ((fileSizeCriteria.Equals(Choices.GREATER) && size > fileSizeValue) || (fileSizeCriteria.Equals(Choices.LESS) && size < fileSizeValue) || (fileSizeCriteria.Equals(Choices.EQUAL) && size == fileSizeValue) || (fileSizeCriteria.Equals(Choices.NOT_EQUAL) && size != fileSizeValue) || (fileSizeCriteria.Equals(Choices.GREATER_THAN_OR_EQUAL) && size >= fileSizeValue) || (fileSizeCriteria.Equals(Choices.LESS_THAN_OR_EQUAL) && size <= fileSizeValue))
							{
								monitoringconditionsatisfied = true;
								logResponseData("Subdirectory found passing total file size criteria : " + flist[i].FullName);
								logResponseData("Total size of files: " + Convert.ToString(size));
								VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryName", flist[i].Name);
								VariableUtilities.setDynamicVariable(taskTitle + "::TotalFileSize", Convert.ToString(size));
								if (subdirectorynames.Length == 0)
									subdirectorynames = flist[i].Name;
								else
									subdirectorynames = subdirectorynames + "|" + flist[i].Name;
							}
						}
						else if (option.Equals(Choices.FILE_TOTAL))
						{
							int total = getTotalFiles(flist[i].FullName);
							if ((fileNumberCriteria.Equals(Choices.GREATER) && total > fileNumberValue) || (fileNumberCriteria.Equals(Choices.LESS) && total < fileNumberValue) || (fileNumberCriteria.Equals(Choices.EQUAL) && total == fileNumberValue) || (fileNumberCriteria.Equals(Choices.NOT_EQUAL) && total != fileNumberValue) || (fileNumberCriteria.Equals(Choices.GREATER_THAN_OR_EQUAL) && total >= fileNumberValue) || (fileNumberCriteria.Equals(Choices.LESS_THAN_OR_EQUAL) && total <= fileNumberValue))
							{
								monitoringconditionsatisfied = true;
								logResponseData("Subdirectory found passing total files criteria : " + flist[i].FullName);
								logResponseData("Total number files: " + Convert.ToString(total));
								VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryName", flist[i].Name);
								VariableUtilities.setDynamicVariable(taskTitle + "::TotalFiles", Convert.ToString(total));
								if (subdirectorynames.Length == 0)
									subdirectorynames = flist[i].Name;
								else
									subdirectorynames = subdirectorynames + "|" + flist[i].Name;
							}
						}
					}
				}

				// The list is written once, after the loop, so the joined value such as "a|b"
				// replaces the placeholder only if something matched.
				if (subdirectorynames.Length > 0)
				{
					VariableUtilities.setDynamicVariable(taskTitle + "::SubdirectoryNames", subdirectorynames);
				}
			}
			catch (Exception e)
			{
				Log.debug(e);
				logResponseData(e.Message);
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Counts only the files directly inside the given directory, not those in its
		/// subdirectories.
		/// </summary>
		private int getTotalFiles(string directory)
		{
			DirectoryInfo di = new DirectoryInfo(directory);
			FileInfo[] files = di.GetFiles();
			return files.Length;
		}

		/// <summary>
		/// Adds the byte lengths of the top-level files; an empty directory gives 0.
		/// </summary>
		private long getTotalFileSize(string directory)
		{
			DirectoryInfo di = new DirectoryInfo(directory);
			FileInfo[] files = di.GetFiles();
			long totalsize = 0;
			for (int i = 0; i < files.Length; i++)
			{
				totalsize += files[i].Length;
			}
			return totalsize;
		}
	}
}

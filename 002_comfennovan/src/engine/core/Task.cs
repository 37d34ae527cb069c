using System;
using System.Collections;
using System.IO;
using com.fennovan.engine.mods.archive;
using com.fennovan.engine.mods.files;
using com.fennovan.engine.mods.ftp.jscape;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.misc;
using com.fennovan.engine.mods.monitor;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.mods.web;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// Runs one saved task: reads its parameters, hands them to the module of its TASK_TYPE and
	/// returns the module's exit code. Running and recent runs are kept for the engine server.
	/// </summary>
	public class Task
	{
		/// <summary>The keys of the task parameters in a task file; key i is the number i.</summary>
		public static readonly string[] PARAMETERS = parameterKeys();

		private static readonly ArrayList running = ArrayList.Synchronized(new ArrayList());
		private static readonly ArrayList recent = ArrayList.Synchronized(new ArrayList());

		private static string[] parameterKeys()
		{
			string[] keys = new string[51];
			for (int i = 0; i < keys.Length; i++)
			{
				keys[i] = Convert.ToString(i);
			}
			return keys;
		}

		/// <summary>The titles of the tasks running now.</summary>
		public static ArrayList TasksRunning
		{
			get { return new ArrayList(running); }
		}

		/// <summary>The latest runs first, each as title, type, start, end and exit code.</summary>
		public static ArrayList RecentTasksInformation
		{
			get { return new ArrayList(recent); }
		}

		public static bool isTaskRunning(string taskTitle)
		{
			return running.Contains(taskTitle);
		}

		/// <summary>Runs the task file of that title; 1 when there is none.</summary>
		public int launchTask(string taskTitle)
		{
			string taskPath = ReadData.getTaskFilepath(taskTitle);
			if (taskPath.Length == 0)
			{
				logMessage(null, "Task not found: " + taskTitle);
				return 1;
			}
			return launchTask(taskPath, ReadData.getPar(taskPath, "TASK_TYPE"), taskTitle);
		}

		public int launchTask(string taskPath, string taskType, string taskTitle)
		{
			FileInfo taskLogFile = new FileInfo(Paths.TASKLOGS_FOLDER + Path.DirectorySeparatorChar + taskTitle);
			if (!new Registration().runPermit())
			{
				logMessage(taskLogFile, "Trial period has expired. Task not run: " + taskTitle);
				return 1;
			}
			if (Log.DelTaskLog && taskLogFile.Exists)
			{
				taskLogFile.Delete();
			}
			DateTime start = DateTime.Now;
			TaskStopper stopper = new TaskStopper(taskTitle);
			int exitCode;
			running.Add(taskTitle);
			try
			{
				exitCode = runModule(taskType, ReadData.getTaskParameters(taskPath), stopper, taskLogFile);
			}
			catch (Exception e)
			{
				Log.debug(e);
				logMessage(taskLogFile, Messages.getString(taskType) + " - " + taskTitle + " - " + e.Message);
				exitCode = 1;
			}
			finally
			{
				running.Remove(taskTitle);
				stopper.unregister();
			}
			recent.Insert(0, new ArrayList { taskTitle, taskType, start, DateTime.Now, exitCode });
			if (recent.Count > 500)
			{
				recent.RemoveAt(recent.Count - 1);
			}
			Log.log(Log.activityLogFileInfo, Messages.getString(taskType) + " - " + taskTitle + " - Exit code = " + exitCode);
			return exitCode;
		}

		private int runModule(string taskType, string[] par, TaskStopper stopper, FileInfo taskLogFile)
		{
			switch (taskType)
			{
				case TaskTypes.DELAY:
					return new DelayTask(par).runTask(par);
				case TaskTypes.VARIABLES_SET:
					return new SetVariableTask(par).setVariableTask(par);
				case TaskTypes.SET_TASK_PARAMETER:
					return new SetParameterTask(par).setParameterTask(par);
				case TaskTypes.VARIABLES_EXTRACT:
					return new VariableRenameTask(par).runTask(par);
				case TaskTypes.APPEND_FILES:
					stopper.register();
					return new AppendFilesTask(par, stopper).runTask(par);
				case TaskTypes.FILE_DIRECTORY_PROPERTIES:
					stopper.register();
					return new FilePropertiesTask(par, stopper).runTask(par);
				case TaskTypes.FILE_MONITOR:
					stopper.register();
					return new FileMonitorTask(par, stopper).runTask(par);
				case TaskTypes.SUBDIRECTORY_MONITOR:
					stopper.register();
					return new SubdirectoryMonitorTask(par, stopper).runTask(par);
				case TaskTypes.WEB_DOWNLOAD:
					stopper.register();
					return new WebDownloadTask(par, stopper).runTask(par);
				case TaskTypes.COPY:
					stopper.register();
					return runCopy(expand(par), stopper, taskLogFile);
				case TaskTypes.FTP:
					stopper.register();
					return runFtp(expand(par), stopper, taskLogFile);
				default:
					logMessage(taskLogFile, "No module runs task type '" + taskType + "': " + par[0]);
					return 1;
			}
		}

		/// <summary>
		/// COPY: the parameters follow CopyDirTree's constructor, then temp extension (copy through a
		/// temp file when set), folder filter, do not overwrite, do not copy empty files, critical
		/// folder check. Exit code 1 when any file failed.
		/// </summary>
		private int runCopy(string[] par, TaskStopper stopper, FileInfo taskLogFile)
		{
			CopyDirTree copy = new CopyDirTree(par[1], par[2], par[3], par[4], par[5], par[6], flag(par[7], false), flag(par[8], false), par[9], par[10], par[11], flag(par[12], false), taskLogFile);
			copy.tempExt = par[13];
			copy.tempFile = par[13].Length > 0;
			copy.folderFilter = par[14];
			copy.doNotOverwriteExistingTarget = flag(par[15], false);
			copy.doNotCopyEmptyFile = flag(par[16], true);
			copy.criticalFolderCheck = flag(par[17], true);
			copy.taskStopper = stopper;
			copy.DirSearch(copy.sourceDir, copy.includeDirs);
			return copy.failedFilenames.Length > 0 ? 1 : 0;
		}

		/// <summary>
		/// FTP: host, port, user and password, then one parameter per setting of FtpGetDirTree in the
		/// order its fields are declared.
		/// </summary>
		private int runFtp(string[] par, TaskStopper stopper, FileInfo taskLogFile)
		{
			Jscape.Ftp.Ftp ftp = new Jscape.Ftp.Ftp(par[1], par[3], PasswordEncDec.decodePassword(par[4]), Convert.ToInt32(par[2]));
			FtpGetDirTree tree = new FtpGetDirTree(ftp, par[6], par[5], taskLogFile);
			tree.FilenameFilter = par[7];
			tree.TransferType = par[8];
			tree.FtpOption = par[9];
			tree.AppendFilename = par[10];
			tree.Profile = par[11];
			tree.TempExtension = par[12];
			tree.LocalBackupDir = par[13];
			tree.RemoteBackupDir = par[14];
			tree.TransferModDateCompCrit1 = par[15];
			tree.TransferModDateValue = par[16];
			tree.TransferModDateCompCrit2 = par[17];
			tree.FilePermissions = par[18];
			tree.SubdirectoryName = par[19];
			tree.StagingFolder = par[20];
			tree.SubdirectoryFilter = par[21];
			tree.RenameFilename = par[22];
			tree.FtpLogging = flag(par[23], false);
			tree.TransferComparingSourceAndTarget = flag(par[24], false);
			tree.IncludeSubdirectories = flag(par[25], false);
			tree.TransferBasedOnModfiedDate = flag(par[26], false);
			tree.DeleteSourceFile = flag(par[27], false);
			tree.UseTempExtension = flag(par[28], false);
			tree.BackupLocal = flag(par[29], false);
			tree.BackupRemote = flag(par[30], false);
			tree.MaintainTimestamp = flag(par[31], false);
			tree.TransferBasedOnFtpLog = flag(par[32], false);
			tree.NamesOnlyListing = flag(par[33], false);
			tree.UseStaging = flag(par[34], false);
			tree.ResetTimestamp = flag(par[35], false);
			tree.FTPServerTimeOffset = par[36].Length == 0 ? 0 : Convert.ToInt32(par[36]);
			tree.taskStopper = stopper;
			try
			{
				ftp.Connect();
			}
			catch (Jscape.Ftp.FtpException e)
			{
				tree.outputData("Failed to connect to " + par[1] + ": " + e.Message);
				return 1;
			}
			tree.DirSearch(tree.RemoteDir, tree.IncludeSubdirectories);
			ftp.Disconnect();
			return tree.exitCode;
		}

		private static string[] expand(string[] par)
		{
			string[] expanded = new string[par.Length];
			for (int i = 0; i < par.Length; i++)
			{
				expanded[i] = GetVariables.parseVariables(par[i]);
			}
			return expanded;
		}

		/// <summary>"true" or "false" in any case; an empty value gives the default.</summary>
		private static bool flag(string value, bool defaultValue)
		{
			return value.Length == 0 ? defaultValue : Convert.ToBoolean(value);
		}

		private static void logMessage(FileInfo taskLogFile, string message)
		{
			Log.log(Log.outputLogFileInfo, message);
			Log.log(Log.activityLogFileInfo, message);
			Log.log(taskLogFile, message);
		}
	}
}

using System;
using System.Collections;
using System.IO;
using com.fennovan.engine.mods.files;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.misc;
using com.fennovan.engine.mods.var;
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
				default:
					logMessage(taskLogFile, "No module runs task type '" + taskType + "': " + par[0]);
					return 1;
			}
		}

		private static void logMessage(FileInfo taskLogFile, string message)
		{
			Log.log(Log.outputLogFileInfo, message);
			Log.log(Log.activityLogFileInfo, message);
			Log.log(taskLogFile, message);
		}
	}
}

/*
 * Runs one named task by hand: the constructor resolves its file path from the title, and Run logs
 * a header to three logs, launches the task, logs any trial-expiry warning and sends an email
 * notice; exceptions are logged rather than thrown.
 */
using System;
using System.IO;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.email;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	internal class manualRunTask
	{
		string taskPath = "";
		string taskTitle = "";

		/// <summary>
		/// Holds the launched task's result; stays 0 if Run fails before the launch.
		/// </summary>
		public int exitCode;
		internal System.IO.FileInfo taskLogFile;
		public manualRunTask(string taskTitle)
		{
			this.taskTitle = taskTitle;
			taskPath = ReadData.getTaskFilepath(taskTitle);
		}

		public void Run()
		{
			try
			{
				string taskType = ReadData.getPar(taskPath, "TASK_TYPE");
				string programName = Messages.getString(taskType) + " - " + taskTitle + " - " + Messages.getString("RunTask.manRun");
				// The per-task log is named after the task title.
				taskLogFile = new System.IO.FileInfo(Paths.TASKLOGS_FOLDER + Path.DirectorySeparatorChar + taskTitle);
				Log.log(Log.activityLogFileInfo, programName);
				Log.log(Log.outputLogFileInfo, programName);
				Log.log(taskLogFile, programName);
				Task task = new Task();
				exitCode = task.launchTask(taskPath, taskType, taskTitle);
				if (new Registration().expireWarning())
				{
					string exp = "Trial expires on:" + Registration.ExpireDate.ToString();
					Log.log(Log.outputLogFileInfo, exp);
					Log.log(Log.activityLogFileInfo, exp);
				}
				EmailNotifyCode.emailNotify(taskType, taskTitle, exitCode);
			}
			catch (Exception ex)
			{
				Log.debug(ex);
				Log.log(Log.outputLogFileInfo, ex.Message);
				Log.log(taskLogFile, ex.Message);
			}
		}
	}
}

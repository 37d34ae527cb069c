/*
 * Pauses the calling thread for a configured number of milliseconds as a DELAY task. Run passes
 * the stored parameters to runTask, which builds the log header and the task log path, reads the
 * delay through loadTaskData and then sleeps.
 */
using System;
using Messages = com.fennovan.engine.core.Messages;
using Paths = com.fennovan.engine.core.Paths;
using GetVariables = com.fennovan.engine.mods.var.GetVariables;
using Log = com.fennovan.engine.mods.log.Log;
using FileInfo = System.IO.FileInfo;
using System.IO;
using Thread = System.Threading.Thread;

namespace com.fennovan.engine.mods.misc
{
	internal class DelayTask
	{
		internal string header;
		internal FileInfo taskLogFile;
		internal string taskTitle;
		internal string[] par;

		public int exitCode;
		internal int time;

		public void Run()
		{
			runTask(par);
		}

		public string[] parameterDescription = new string[] {
		 	"Task Title", "Delay time"
		 };
		
		public DelayTask(string[] par)
		{
			this.par = par;
		}

		internal virtual int runTask(string[] par)
		{
			exitCode = 0;
			// Set the TaskType
			string taskType = "DELAY";
			taskTitle = par[0];
			header = Messages.getString(taskType) + " - " + taskTitle + " - ";

			// This must be set before loadTaskData runs, because its error path logs through
			// logResponseData using header and this file.
			taskLogFile = new FileInfo(Paths.TASKLOGS_FOLDER + System.IO.Path.DirectorySeparatorChar + taskTitle);

			if ((exitCode = loadTaskData(par)) == 100)
			{
				return exitCode;
			}

			System.Threading.Thread.Sleep(time);
			return exitCode;
		}

		internal virtual int loadTaskData(string[] par)
		{
			try
			{
				// Variables in par[1] are expanded first. An empty result, or a value
				// Convert.ToInt32 rejects such as "abc", falls back to 5000 ms.
				string sTime = GetVariables.parseVariables(par[1]);
				if (sTime.Length == 0)
					sTime = "5000";
				time = System.Convert.ToInt32(sTime);
			}
			catch (Exception e)
			{
				Log.debug(e);
				logResponseData(e.Message);
				time = 5000;
			}
			return 0;
		}

		internal virtual void logResponseData(string message)
		{
			message = header + message;
			Log.log(Log.outputLogFileInfo, message);
			Log.log(taskLogFile, message);
		}
	}
}

using System.IO;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.mods.var
{
	/// <summary>Runs the follow-up task of a monitor, as Task runs any task, and logs it to the monitor's task log.</summary>
	public class TaskToRun
	{
		public int runTask(string taskTitle, FileInfo taskLogFile)
		{
			Log.log(taskLogFile, "Running task: " + taskTitle);
			int exitCode = new Task().launchTask(taskTitle);
			Log.log(taskLogFile, "Task run: " + taskTitle + " , Exit Code = " + exitCode);
			return exitCode;
		}
	}
}

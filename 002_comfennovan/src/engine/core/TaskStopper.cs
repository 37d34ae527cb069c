using System;
using System.Collections;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// Lets a running task be asked to stop. Task registers one for each run of a task whose module
	/// takes a stopper; the module calls checkPoint() between files and stops on SHOULD_STOP.
	/// </summary>
	public class TaskStopper
	{
		private static readonly ArrayList stoppers = ArrayList.Synchronized(new ArrayList());

		public int SHOULD_STOP = 1;
		private readonly string taskTitle;
		private bool stopRequested;

		/// <summary>Set by the module once it has stopped on request.</summary>
		public bool TaskStopped;

		public TaskStopper(string taskTitle)
		{
			this.taskTitle = taskTitle;
		}

		/// <summary>The stoppers of the runs of that task still going.</summary>
		public static ArrayList getTaskStoppers(string taskTitle)
		{
			ArrayList result = new ArrayList();
			lock (stoppers.SyncRoot)
			{
				foreach (TaskStopper stopper in stoppers)
				{
					if (stopper.taskTitle.Equals(taskTitle))
					{
						result.Add(stopper);
					}
				}
			}
			return result;
		}

		internal void register()
		{
			stoppers.Add(this);
		}

		internal void unregister()
		{
			stoppers.Remove(this);
		}

		public void StopTask()
		{
			stopRequested = true;
		}

		/// <summary>SHOULD_STOP once a stop was requested, otherwise 0.</summary>
		public int checkPoint()
		{
			return stopRequested ? SHOULD_STOP : 0;
		}
	}
}

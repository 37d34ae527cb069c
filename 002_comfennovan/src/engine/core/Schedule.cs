using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Threading;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// The engine's armed schedules. A schedule file holds a task's keys plus the Schedule.* keys;
	/// at each run time the schedule's own file runs as a task and the next run is armed.
	/// </summary>
	public class Schedule
	{
		/// <summary>How schedule start dates are read.</summary>
		public static readonly IFormatProvider SCHEDULE_CALCULATION_DATE_FORMAT = CultureInfo.InvariantCulture;

		private static readonly Hashtable timers = new Hashtable();
		private static readonly Hashtable nextRuns = new Hashtable();
		private static readonly ArrayList recent = ArrayList.Synchronized(new ArrayList());

		/// <summary>Arms the schedule of that name for its next run; a schedule without one is left unarmed.</summary>
		public static void createSchedule(string scheduleName)
		{
			lock (timers)
			{
				cancelSchedule(scheduleName);
				string path = ReadData.getScheduleFilepath(scheduleName);
				NameValueCollection props = path.Length == 0 ? null : UtilityMethods.loadProperties(path);
				if (props == null)
				{
					Log.log(Log.outputLogFileInfo, "Schedule not found: " + scheduleName);
					return;
				}
				DateTime nextRun = new ScheduleCalculator().getNextRun(props);
				if (nextRun.CompareTo(DateTime.Now) <= 0)
				{
					Log.log(Log.outputLogFileInfo, "Schedule has no next run: " + scheduleName);
					return;
				}
				// A timer waits at most about 24 days; a later run is armed again when it fires.
				TimeSpan due = TimeSpan.FromMilliseconds(Math.Min((nextRun - DateTime.Now).TotalMilliseconds, int.MaxValue));
				timers[scheduleName] = new Timer(state => run(scheduleName, path, nextRun), null, due, Timeout.InfiniteTimeSpan);
				nextRuns[scheduleName] = nextRun;
				Log.log(Log.activityLogFileInfo, "Schedule created: " + scheduleName + " , next run = " + nextRun);
			}
		}

		private static void run(string scheduleName, string path, DateTime nextRun)
		{
			TimeSpan early = nextRun - DateTime.Now;
			if (early > TimeSpan.FromSeconds(1))
			{
				rearm(scheduleName);
				return;
			}
			if (early > TimeSpan.Zero)
			{
				Thread.Sleep(early);
			}
			DateTime start = DateTime.Now;
			string taskType = ReadData.getPar(path, "TASK_TYPE");
			int exitCode = new Task().launchTask(path, taskType, scheduleName);
			recent.Insert(0, new ArrayList { scheduleName, taskType, start, DateTime.Now, exitCode });
			if (recent.Count > 500)
			{
				recent.RemoveAt(recent.Count - 1);
			}
			rearm(scheduleName);
		}

		/// <summary>Arms the next run unless the schedule was cancelled meanwhile.</summary>
		private static void rearm(string scheduleName)
		{
			lock (timers)
			{
				if (timers.ContainsKey(scheduleName))
				{
					createSchedule(scheduleName);
				}
			}
		}

		public static void cancelSchedule(string scheduleName)
		{
			lock (timers)
			{
				if (timers.ContainsKey(scheduleName))
				{
					((Timer) timers[scheduleName]).Dispose();
					timers.Remove(scheduleName);
					nextRuns.Remove(scheduleName);
				}
			}
		}

		public static void cancelAll()
		{
			lock (timers)
			{
				foreach (string scheduleName in new ArrayList(timers.Keys))
				{
					cancelSchedule(scheduleName);
				}
			}
		}

		/// <summary>Arms every schedule file of the right format.</summary>
		public static void scheduleAll()
		{
			foreach (FileInfo file in ReadData.ScheduleFiles)
			{
				createSchedule(file.Name);
			}
		}

		/// <summary>Each armed schedule as its name and next run.</summary>
		public static ArrayList ActiveScheduleInformation
		{
			get
			{
				ArrayList information = new ArrayList();
				lock (timers)
				{
					foreach (string scheduleName in nextRuns.Keys)
					{
						information.Add(new ArrayList { scheduleName, nextRuns[scheduleName] });
					}
				}
				return information;
			}
		}

		/// <summary>The latest scheduled runs first, each as name, type, start, end and exit code.</summary>
		public static ArrayList RecentScheduleInformation
		{
			get { return new ArrayList(recent); }
		}
	}
}

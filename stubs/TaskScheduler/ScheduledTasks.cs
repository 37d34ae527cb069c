// Stand-in for the TaskScheduler library, which wraps the Windows Task Scheduler, a host this
// machine lacks: it reads job records from the folder "taskscheduler" under the current folder.
// A job <name>.job holds ExitCode=, NextRunTime= and MostRecentRunTime= lines (yyyy-MM-dd HH:mm:ss).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TaskScheduler
{
	public class ScheduledTasks : IDisposable
	{
		public static readonly string JobsFolder = Path.Combine(Environment.CurrentDirectory, "taskscheduler");

		/// <summary>The file names of the jobs, such as "backup.job".</summary>
		public string[] GetTaskNames()
		{
			if (!Directory.Exists(JobsFolder))
			{
				return new string[0];
			}
			List<string> names = new List<string>();
			foreach (string file in Directory.GetFiles(JobsFolder, "*.job"))
			{
				names.Add(Path.GetFileName(file));
			}
			return names.ToArray();
		}

		/// <summary>Opens the job of that name, given without ".job".</summary>
		public Task OpenTask(string name)
		{
			Dictionary<string, string> record = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(JobsFolder, name + ".job")))
			{
				int index = line.IndexOf('=');
				if (index > 0)
				{
					record[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
				}
			}
			return new Task(record);
		}

		public void Dispose()
		{
		}
	}

	/// <summary>One job record; a missing time reads as DateTime.MinValue.</summary>
	public class Task
	{
		private readonly Dictionary<string, string> record;

		internal Task(Dictionary<string, string> record)
		{
			this.record = record;
		}

		public int ExitCode
		{
			get { return record.ContainsKey("ExitCode") ? Convert.ToInt32(record["ExitCode"]) : 0; }
		}

		public DateTime NextRunTime
		{
			get { return time("NextRunTime"); }
		}

		public DateTime MostRecentRunTime
		{
			get { return time("MostRecentRunTime"); }
		}

		private DateTime time(string key)
		{
			return record.ContainsKey(key) ? DateTime.ParseExact(record[key], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : DateTime.MinValue;
		}

		public void Close()
		{
		}
	}
}

using System;
using System.Collections.Specialized;
using System.IO;
using com.fennovan.engine.core;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.mods.log
{
	/// <summary>
	/// Writes dated lines to the logs under data/logs and to the task logs. The settings set here
	/// by LogSettings are kept in Paths.LOG_SETTINGS_FILEPATH and read back by initialize().
	/// </summary>
	public class Log
	{
		public static FileInfo outputLogFileInfo = new FileInfo(Paths.LOGS_FOLDER + Path.DirectorySeparatorChar + "output.log");
		public static FileInfo activityLogFileInfo = new FileInfo(Paths.LOGS_FOLDER + Path.DirectorySeparatorChar + "activity.log");
		public static FileInfo debugLogFileInfo = new FileInfo(Paths.LOGS_FOLDER + Path.DirectorySeparatorChar + "debug.log");

		private const string MAX_LOG_SIZE_KEY = "MAX_LOG_SIZE";
		private const string TRIM_LOG_SIZE_KEY = "TRIM_LOG_SIZE";
		private const string LOGGING_DATE_FORMAT_KEY = "LOGGING_DATE_FORMAT";
		private const string DEL_TASK_LOG_KEY = "DEL_TASK_LOG";

		private static int maxLogSize = 200000;
		private static int trimLogSize = 50;
		private static string loggingDateFormat = "default";
		private static bool delTaskLog = false;

		static Log()
		{
			initialize();
		}

		/// <summary>A log longer than this many bytes is trimmed.</summary>
		public static int MaxLogSize
		{
			get { return maxLogSize; }
			set { maxLogSize = value; saveSetting(MAX_LOG_SIZE_KEY, value.ToString()); }
		}

		/// <summary>The share of MaxLogSize, in percent, that a trimmed log keeps (its newest lines).</summary>
		public static int TrimLogSize
		{
			get { return trimLogSize; }
			set { trimLogSize = value; saveSetting(TRIM_LOG_SIZE_KEY, value.ToString()); }
		}

		/// <summary>"default", or a pattern where YY is the year, pp the month and hh the hour.</summary>
		public static string LoggingDateFormat
		{
			get { return loggingDateFormat; }
			set { loggingDateFormat = value; saveSetting(LOGGING_DATE_FORMAT_KEY, value); }
		}

		/// <summary>When true, a task's log is cleared before each run of the task.</summary>
		public static bool DelTaskLog
		{
			get { return delTaskLog; }
			set { delTaskLog = value; saveSetting(DEL_TASK_LOG_KEY, value.ToString()); }
		}

		/// <summary>Reads the log settings file; missing or unreadable values keep their defaults.</summary>
		public static void initialize()
		{
			lock (typeof(Log))
			{
				NameValueCollection settings = UtilityMethods.loadProperties(Paths.LOG_SETTINGS_FILEPATH);
				if (settings == null)
				{
					return;
				}
				try
				{
					maxLogSize = settings[MAX_LOG_SIZE_KEY] == null ? maxLogSize : Convert.ToInt32(settings[MAX_LOG_SIZE_KEY]);
					trimLogSize = settings[TRIM_LOG_SIZE_KEY] == null ? trimLogSize : Convert.ToInt32(settings[TRIM_LOG_SIZE_KEY]);
				}
				catch (Exception e)
				{
					debug(e);
				}
				loggingDateFormat = settings[LOGGING_DATE_FORMAT_KEY] ?? loggingDateFormat;
				delTaskLog = settings[DEL_TASK_LOG_KEY] == null ? delTaskLog : settings[DEL_TASK_LOG_KEY].ToUpper().Equals("TRUE");
			}
		}

		private static void saveSetting(string key, string value)
		{
			lock (typeof(Log))
			{
				NameValueCollection settings = UtilityMethods.loadProperties(Paths.LOG_SETTINGS_FILEPATH) ?? new NameValueCollection();
				settings[key] = value;
				UtilityMethods.saveProperties(settings, Paths.LOG_SETTINGS_FILEPATH, "LOG_SETTINGS");
			}
		}

		/// <summary>Appends one dated line; a null file is ignored and a failure is never thrown.</summary>
		public static void log(FileInfo logFile, string message)
		{
			if (logFile == null)
			{
				return;
			}
			lock (typeof(Log))
			{
				try
				{
					File.AppendAllText(logFile.FullName, dateString(DateTime.Now) + " " + message + Environment.NewLine);
					trim(logFile.FullName);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>Writes the exception and its stack trace to the debug log.</summary>
		public static void debug(Exception e)
		{
			log(debugLogFileInfo, e.ToString());
		}

		private static string dateString(DateTime time)
		{
			if (loggingDateFormat.Equals("default") || loggingDateFormat.Length == 0)
			{
				return time.ToString();
			}
			return time.ToString(loggingDateFormat.Replace("YY", "yyyy").Replace("pp", "MM").Replace("hh", "HH"));
		}

		/// <summary>Keeps the newest TrimLogSize percent of MaxLogSize once the log grows past it.</summary>
		private static void trim(string path)
		{
			long length = new FileInfo(path).Length;
			if (length <= maxLogSize)
			{
				return;
			}
			byte[] content = File.ReadAllBytes(path);
			int keep = (int) Math.Min(content.Length, (long) maxLogSize * trimLogSize / 100);
			int start = content.Length - keep;
			// Start the kept part at a line boundary.
			while (start < content.Length && start > 0 && content[start - 1] != '\n')
			{
				start++;
			}
			byte[] kept = new byte[content.Length - start];
			Array.Copy(content, start, kept, 0, kept.Length);
			File.WriteAllBytes(path, kept);
		}
	}
}

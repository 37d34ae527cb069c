using System;
using System.IO;
using com.fennovan.engine.core;

namespace com.fennovan.engine.mods.ftp
{
	/// <summary>
	/// The FTP log of one task under data/ftplogs: a tab-separated line per transferred file
	/// (direction, source, target, source timestamp, transfer time, size).
	/// </summary>
	public class FtpLogger
	{
		private readonly string logPath;

		public FtpLogger(string name)
		{
			logPath = Paths.FTPLOGS_FOLDER + Path.DirectorySeparatorChar + name;
		}

		public void appendFtpLog(string line)
		{
			lock (typeof(FtpLogger))
			{
				File.AppendAllText(logPath, line + Environment.NewLine);
			}
		}

		/// <summary>False when the log holds a transfer of that source with the same timestamp.</summary>
		public bool sourceModified(string sourceFilepath, ref DateTime sourceTimestamp)
		{
			if (!File.Exists(logPath))
			{
				return true;
			}
			foreach (string line in File.ReadAllLines(logPath))
			{
				string[] fields = line.Split('\t');
				if (fields.Length > 3 && fields[1].Equals(sourceFilepath) && fields[3].Equals(sourceTimestamp.ToString()))
				{
					return false;
				}
			}
			return true;
		}
	}
}

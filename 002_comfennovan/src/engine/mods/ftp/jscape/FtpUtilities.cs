using System;
using System.IO;
using Paths = com.fennovan.engine.core.Paths;
using Messages = com.fennovan.engine.core.Messages;
using GetVariables = com.fennovan.engine.mods.var.GetVariables;
using Log = com.fennovan.engine.mods.log.Log;
using Choices = com.fennovan.engine.utils.Choices;

namespace com.fennovan.engine.mods.ftp.jscape
{
	internal class FtpUtilities
	{
		/// <summary>
		/// Returns true when the local file is missing, is at least as new as the remote date
		/// shifted by offset minutes, or when any error occurs.
		/// </summary>
		public virtual bool newerLocalFileExists(ref DateTime remoteDate, string localPath, int offset, FileInfo taskLogFile)
		{
			try
			{
				FileInfo localFile = new FileInfo(localPath);
				if (!(System.IO.File.Exists(localFile.FullName)))
				{
					return true;
				}

				DateTime localDate = localFile.LastWriteTime;

				// Report the dates
				string s = Messages.getString("FtpUtilities.filenameMsg") + " = " + localFile.Name + Messages.getString("FtpUtilities.locTimestampMsg") + " = " + localDate.ToString() + Messages.getString("FtpUtilities.remTimestampMsg") + " = " + remoteDate.ToString() + Messages.getString("FtpUtilities.offsetMsg") + " = " + Convert.ToString(offset);
				Log.log(Log.outputLogFileInfo, s);

				// Log to the task log file if given
				if (taskLogFile != null)
				{
					Log.log(taskLogFile, s);
				}

				// offset is in minutes and may be negative to correct for a clock or time zone
				// difference between server and local machine.
				DateTime adjustedRemoteDate = remoteDate.AddMinutes(offset);

				// Return true if local file is the same age or newer, otherwise false
				if (adjustedRemoteDate.CompareTo(localDate) <= 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Log.debug(e);
				return true;
			}
		}

		/// <summary>
		/// Changes ftp.RemoteDir as a side effect, which stays set for later calls on the same
		/// connection.
		/// </summary>
		public virtual bool newRemFile(Jscape.Ftp.Ftp ftp, ref DateTime localDate, string remoteDir, string remoteFilename, int offset, FileInfo taskLogFile)
		{
			try
			{
				ftp.RemoteDir = remoteDir;
				DateTime remoteDate = ftp.GetFileTimeStamp(remoteFilename);

				// Report the dates
				string s = Messages.getString("FtpUtilities.filenameMsg") + " = " + remoteFilename + Messages.getString("FtpUtilities.locTimestampMsg") + " = " + localDate.ToString() + Messages.getString("FtpUtilities.remTimestampMsg") + " = " + remoteDate.ToString() + Messages.getString("FtpUtilities.offsetMsg") + " = " + Convert.ToString(offset);
				Log.log(Log.outputLogFileInfo, s);

				// Log to the task log file if given
				if (taskLogFile != null)
				{
					Log.log(taskLogFile, s);
				}

				// True when the shifted remote stamp is no later than the local date; a failed
				// lookup also gives true.
				remoteDate = remoteDate.AddMinutes(offset);

				// Return true if remote file is not newer than the local date, otherwise false
				if (remoteDate.CompareTo(localDate) <= 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Log.debug(e);
				return true;
			}
		}
	}
}

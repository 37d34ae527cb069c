/*
 * Downloads one or more files over HTTP into a local directory as a configured task. Run stores
 * the result of runTask(par). That method names the task from par[0], loads and variable-expands
 * the remaining settings with loadTaskData, clears the task's FilesDownloaded and FilesFailed
 * dynamic variables, runs the downloads, then publishes the two counters. The parameterless
 * runTask builds one URL per name and passes each to downloadFile, which renames, appends,
 * optionally skips by timestamp or date criteria, saves the body and may copy the remote
 * Last-Modified time. Messages go through logResponseData to the shared output log and a per-task
 * log file.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.archive;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;
using com.fennovan.gui.mods.web;

namespace com.fennovan.engine.mods.web
{   
	public class WebDownloadTask
	{
		private System.String header;
		private System.String taskType;
		private System.String taskTitle;
		private System.IO.FileInfo taskLogFile;

		private System.String[] par;
		private System.Boolean maintainTimestamp;
		private System.Boolean fileDateCheck;

		private System.String webfolder;
		private System.String filenames;
		private System.String localdirectory;
		private System.String downloadoption;
		private System.String append;
		private System.String rename;

		private System.String fileDateCrit1;
		private System.String fileDateCrit2;
		private System.String fileDateValue;
		
		public  System.String[] parameterDescription = new System.String[]{"Task Title", "Filepath", "Initial text"};			
		public  System.Int32 exitCode;
		private System.Int32 filesdownloaded;
		private System.Int32 filesfailed;
		
		private com.fennovan.engine.core.TaskStopper taskStopper;
		
		public void  Run()
		{
			exitCode = runTask(par);
		}
		
		public WebDownloadTask(System.String[] par, com.fennovan.engine.core.TaskStopper stopper)
		{
			this.par = par;
			taskStopper = stopper;
		}
		
		/// <summary>
		/// Returns 100 when settings cannot be loaded, otherwise 0 or 1 from the download loop.
		/// par[0] is read outside any try block, so an empty array throws to the caller instead of
		/// being logged.
		/// </summary>
		internal virtual System.Int32 runTask(System.String[] par)
		{
			exitCode = 0;
			taskType = com.fennovan.engine.core.Messages.getString("WEB_DOWNLOAD");
			taskTitle = par[0];
			header = taskType + " - " + taskTitle + " - ";
			taskLogFile = new System.IO.FileInfo(com.fennovan.engine.core.Paths.TASKLOGS_FOLDER + System.IO.Path.DirectorySeparatorChar.ToString() + taskTitle);
			
			if (!loadTaskData(par))
				return 100;
			
			cleanupVariables();
			
			exitCode = runTask();
			
			com.fennovan.engine.mods.var.VariableUtilities.setDynamicVariable(taskTitle + "::FilesDownloaded", filesdownloaded.ToString());
			com.fennovan.engine.mods.var.VariableUtilities.setDynamicVariable(taskTitle + "::FilesFailed", filesfailed.ToString());
			
			return exitCode;
		}
		
		/// <summary>
		/// Blanking the counters first means a reader during the run does not see values published
		/// by an earlier run of the same title.
		/// </summary>
		private void  cleanupVariables()
		{
			com.fennovan.engine.mods.var.VariableUtilities.setDynamicVariable(taskTitle + "::FilesDownloaded", "");
			com.fennovan.engine.mods.var.VariableUtilities.setDynamicVariable(taskTitle + "::FilesFailed", "");
		}
		
		/// <summary>
		/// Expects at least twelve entries; a missing index or a non-boolean flag at par[5] or
		/// par[6] lands in the catch and yields false. The two date criteria at par[7] and par[9]
		/// are kept as written, without variable expansion.
		/// </summary>
		internal virtual System.Boolean loadTaskData(System.String[] par)
		{
			try
			{
				webfolder = GetVariables.parseVariables(par[1]);
				filenames = GetVariables.parseVariables(par[2]);
				localdirectory = GetVariables.parseVariables(par[3]);
				downloadoption = GetVariables.parseVariables(par[4]);
				maintainTimestamp = System.Convert.ToBoolean(GetVariables.parseVariables(par[5]));
				fileDateCheck = System.Convert.ToBoolean(GetVariables.parseVariables(par[6]));
				fileDateCrit1 = par[7];
				fileDateValue = GetVariables.parseVariables(par[8]);
				fileDateCrit2 = par[9];
				append = GetVariables.parseVariables(par[10]);
				rename = GetVariables.parseVariables(par[11]);
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				logResponseData("Error in task settings: " + e.Message);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Prefixes the type-and-title header and writes the same line to both logs; the task log
		/// is the file in the task-logs folder named after the title.
		/// </summary>
		internal virtual void  logResponseData(System.String s)
		{
			s = header + s;
			Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, s);
			Log.log(taskLogFile, s);
		}
		
		internal virtual System.Int32 runTask()
		{
			try
			{	
				exitCode = 0;
				// With names given, each is joined to the folder with exactly one slash, e.g.
				// folder "docs" or "docs/" with "a.txt|b.txt" requests docs/a.txt then docs/b.txt.
				// A failed file sets the result to 1 but the loop still moves on to the next name.
				if (filenames.Length > 0)
				{   
					ArrayList tokens = UtilityMethods.getTokens(filenames, "|");
					for (int i = 0; i < tokens.Count; i++)
					{
						if (webfolder.EndsWith("/"))
						{
							if (downloadFile(webfolder + tokens[i], tokens[i].ToString()) == 1)
							{									
								exitCode = 1;
							}
						}
						else
						{
							if (downloadFile(webfolder + "/" + tokens[i], tokens[i].ToString()) == 1)
							{
								exitCode = 1;
							}
						}
					}
				}
				else
				{
					// With no names, the folder value itself is fetched as a single page and saved
					// under the task title plus .htm.
					return downloadFile(webfolder, taskTitle + ".htm");
				}
				return exitCode;
			}
			catch (System.Exception e)
			{
				Log.debug(e);
				logResponseData(e.Message);
				return 1;
			}
		}
		
		private System.Int32 downloadFile(System.String url, System.String filename)
		{
			try
			{
				// Rename runs before append, so the appended code is added to the renamed name.
				if (rename.Length > 0)
					filename = CopyDirTree.getRenameFilename(filename, filename, rename);
				
				filename = AppendFilenameCode.appendToFilename(filename, append);
				
				System.String filepath = localdirectory + Paths.dir_sep + filename;			
				
				System.Net.HttpWebRequest request = (System.Net.HttpWebRequest) System.Net.WebRequest.Create(url);
				// The request is sent before either skip test, because both tests need the
				// response's Last-Modified time.
				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse) request.GetResponse();
				
				System.DateTime remoteTimestamp = response.LastModified;
				System.DateTime localTimestamp;
				
				if (downloadoption.Equals(WebDownload.DOWNLOAD_LOCAL_FILE_TIMESTAMP))
				{
					if (System.IO.File.Exists(filepath))
					{
						localTimestamp = System.IO.File.GetLastWriteTime(filepath);
						// CompareTo gives 0 or more when the local time is the same or later, so
						// an equal timestamp also skips. Skipped files return 0 and count as
						// neither downloaded nor failed.
						if (localTimestamp.CompareTo(remoteTimestamp) >= 0)
						{
							response.Close();
							logResponseData("Local timestamp is newer or equal to remote timestamp.  File will not be downloaded: " + url);
							return 0;
						}
					}
				}
				
				if (fileDateCheck)
				{
					if (!UtilityMethods.acceptDate(ref remoteTimestamp, fileDateCrit1, fileDateValue.ToString(), fileDateCrit2))
					{
						response.Close();
						logResponseData("File did not pass date modified criteria: " + url + " , Timestamp = " + remoteTimestamp.ToString());
						return 0;
					}
				}
				
				System.IO.Stream stream = response.GetResponseStream();
				
				// The body is saved byte for byte, so binary files stay intact.
				// Overwrites any existing file. Throws if the local directory does not exist.
				System.IO.FileStream sw = new System.IO.FileStream(filepath, System.IO.FileMode.Create);
				stream.CopyTo(sw);
				sw.Close();
				
				stream.Close();
				response.Close();
				
				logResponseData("Downloaded file: " + url);
				filesdownloaded++;
				
				// Set only after the file stream is closed, so no later write can replace the
				// copied time.
				if (maintainTimestamp)
				{
					System.IO.File.SetLastWriteTime(filepath, remoteTimestamp);
				}
				
				return 0;
			}
			catch (System.Exception e)
			{
				// Any exception from the request, the response or the disk is logged as a failure
				// for this URL, counted and reported as 1.
				Log.debug(e);
				logResponseData("Failed to download: " + url);
				logResponseData(e.Message);
				filesfailed++;
				return 1;
			}
		}
	}
}

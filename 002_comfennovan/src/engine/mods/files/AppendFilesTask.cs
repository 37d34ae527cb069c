/*
 * Appends the full text of one file to the end of another, with both paths taken from the task's
 * parameter array after variable expansion. Run calls runTask(par), which names the task log,
 * loads and expands the paths, clears this task's dynamic file variables and then does the append;
 * the result lands in exitCode.
 */
using System;
using System.IO;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.mods.files
{ 
	public class AppendFilesTask 
	{
		string header;
		private string taskType;
		private string taskTitle;
		private FileInfo taskLogFile = null;
		private string[] par = null;

		string appendToFilepath;
		string appendFromFilepath;

		/// <summary>
		/// 0 - normal
		/// 1 - failed
		/// </summary>
		public int exitCode = 0;

		TaskStopper taskStopper = null;

		public void Run() 
		{ 
			exitCode = runTask(par); 
		}

		public string[] parameterDescription = { "Task Title", "Filepath", "Initial text"};
	            
		public AppendFilesTask(string[] par, TaskStopper stopper )
		{
			this.par = par;
			this.taskStopper = stopper;
		}

		internal virtual int runTask(string[] par)
		{
			exitCode = 0;

			taskType   = Messages.getString("APPEND_FILES");
			taskTitle  = par[0];
			header = taskType + " - " + taskTitle + " - ";
			// The log file is named after the task title inside the task logs folder, and
			// logResponseData writes to it.
			taskLogFile = new FileInfo( Paths.TASKLOGS_FOLDER + Path.DirectorySeparatorChar + taskTitle );
        
			// 100 marks bad settings, kept apart from 1 for a failed append.
			if (!loadTaskData(par))
				return 100;

			cleanupVariables();
			exitCode = runTask();

			return exitCode;
		}

		private void cleanupVariables()
		{			
			// Variables are keyed as title::Name, so each task title gets its own set; they are
			// emptied here and not filled by this task.
			VariableUtilities.setDynamicVariable( taskTitle + "::FileName", "");
			VariableUtilities.setDynamicVariable( taskTitle + "::FilePath", "");
			VariableUtilities.setDynamicVariable( taskTitle + "::FileSize", "");
			VariableUtilities.setDynamicVariable( taskTitle + "::FileDate", "");			
		}

		/// <param name="par">
		/// params[0]=task title			
		/// params[1]=filepath (variable parsable TO append to)
		/// params[2]=filepath (variable parsable FROM append to)
		/// </param>
		internal virtual bool loadTaskData(string[] par) 
		{
			try
			{
				// A missing parameter or a failed expansion is caught, logged and turned into
				// false.
				appendToFilepath = GetVariables.parseVariables( par[1] );
				appendFromFilepath = GetVariables.parseVariables( par[2] );				
			}
			catch( System.Exception e )
			{
				Log.debug( e );
				logResponseData( "Error in task settings: " + e.Message );
				return false;
			}
			return true;
		}        	

		internal virtual void logResponseData( string s )
		{
			s = header + s;
			Log.log(Log.outputLogFileInfo, s);
			Log.log( taskLogFile, s );
		}

		internal virtual int runTask()
		{
			try
			{
				// Reads the whole source into memory first; File.AppendText creates the target
				// when it is missing. Any I/O error yields 1.
				StreamReader streamReader = new StreamReader( appendFromFilepath );
				string appendFromStr = streamReader.ReadToEnd();
				streamReader.Close();
        			
				StreamWriter streamWriter = File.AppendText( appendToFilepath );
				streamWriter.Write( appendFromStr );
				streamWriter.Close();
				return 0;
			}
			catch( System.Exception e )
			{
				Log.debug( e );
				logResponseData(  e.Message );
				return 1;
			}
		}
	}
}

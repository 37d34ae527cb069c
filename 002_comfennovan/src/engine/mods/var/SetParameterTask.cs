using System;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.var;
using System.IO;
namespace com.fennovan.engine.mods.var
{
	
	/// <summary> A class that provides methods processing the set parameter command</summary>
	
	public class SetParameterTask
	{
		internal System.String header;
		internal System.String taskName;
		internal System.String parameterName;
		internal System.String parameterValue;
		internal System.IO.FileInfo taskLogFile;
		internal System.String taskTitle;
		internal System.String[] par;
		public int exitCode;
		
		public System.String[] parameterDescription = new System.String[]{
											"Task Title", 
											"Task Name", 
											"Parameter Number", 
											"Parameter Value to set"
											};
		
		public void  Run()
		{
			// The result code is kept only in exitCode; Run itself returns nothing.
			setParameterTask(par);
		}
		
		public SetParameterTask(System.String[] par)
		{
			this.par = par;
		}
	
		
		
		/// <summary> Process the set parameter command.
		/// 
		/// </summary>
		/// <param name="par">the parameters of the task
		///           1 = task title
		///           2 = task name
		///           3 = parameter Number - 1:parameter#1; 2:parameter#2; 3:parameter#3, et cetera
		///           4 = parameter Value
		/// </param>
		/// <returns> 0 if execution fine, otherwise 100
		/// 
		/// </returns>
		
		
		internal virtual int  setParameterTask(System.String[] par)
		{
            
			exitCode = 0;
			System.String s;
			
			s = "ECHO";
			
			taskTitle = par[0];
			// The header prefixes every logged message so the task title shows in both logs.
			header = Messages.getString(s) + " - " + taskTitle + " - ";
			// The task log file is named by the task title inside the task logs folder.
			taskLogFile = new System.IO.FileInfo(Paths.TASKLOGS_FOLDER + System.IO.Path.DirectorySeparatorChar + taskTitle);

			// A load failure returns 100 without writing any parameter value.
			if ((exitCode = loadTaskData(par)) == 100)
				return exitCode;
			
            // Stores the value under the task and parameter names, each already expanded of
            // variables.
            WriteData.writeTaskParameter(taskName, parameterName, parameterValue);

			return exitCode;
		}
		
		/// <summary> Load the task's data from the parameters.
		/// 
		/// </summary>
		/// <returns> 0 if no difficulty is encountered, 100 otherwise
		/// 
		/// </returns>
		
		
		internal virtual int  loadTaskData(System.String[] par)
		{
			// Fewer than four entries in par throw here and are reported as exit code 100.
			try
			{
				taskName = GetVariables.parseVariables(par[1]);
				parameterName = GetVariables.parseVariables(par[2]);
                parameterValue = GetVariables.parseVariables(par[3]);
			}
			catch (System.Exception fault)
			{
				Log.debug(fault);
				// Errors go both to the shared output log and to this task's own log file.
				logResponseData(fault.Message);
				return 100;
			}
			return 0;
		}
		
		/// <summary> Log the result of the command</summary>
		
		internal virtual void  logResponseData(System.String message)
		{
			message = header + message;
			Log.log(Log.outputLogFileInfo, message);
			Log.log(taskLogFile, message);
		}
		
	}
}

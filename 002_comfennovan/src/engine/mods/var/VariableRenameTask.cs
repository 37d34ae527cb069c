/*
 * Runs a regular-expression find-and-replace over a value and stores the result as dynamic
 * variables. Run passes the constructor's parameter array to runTask. runTask sets the title, log
 * header and task log file, then calls loadTaskData, which resolves the value, pattern,
 * replacement and target name through GetVariables.parseVariables. The result goes to the named
 * variable and to "<title>::RenamedValue". The header must be set before loadTaskData, since
 * logResponseData prefixes every failure message with it.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.mods.var
{
    public class VariableRenameTask
    {
        internal string header;

        internal string newVariableName;
        internal string variableValue;
        internal string findString;
        internal string replaceString;

        internal FileInfo taskLogFile;

        internal string taskTitle;
        internal string[] par;
        public int exitCode = 0;

        public void Run()
        {
            runTask(this.par);
        }

        public string[] parameterDescription = new string[] {
				"Task Title",
				"Variable Name",
				"Variable Value"
		};

        public VariableRenameTask(System.String[] par)
        {
            this.par = par;
        }

        /// <summary>
        /// Returns 0 on success, 1 if the replace step throws, or 100 if the parameters could not
        /// be loaded.
        /// </summary>
        internal virtual int runTask(System.String[] par)
        {
            exitCode = 0;
            System.String headerString = "VARIABLES_EXTRACT";
            taskTitle = par[0];
            header = Messages.getString(headerString) + " - " + taskTitle + " - ";

            taskLogFile = new FileInfo(Paths.TASKLOGS_FOLDER + Path.DirectorySeparatorChar + taskTitle);
            if ((exitCode = this.loadTaskData(par)) == 100)
                return exitCode;

            // Both variables are cleared first, so a bad pattern leaves them empty instead of
            // holding an older value.
            VariableUtilities.setDynamicVariable(taskTitle + "::RenamedValue", "");
            VariableUtilities.setDynamicVariable(newVariableName, "");
            try
            {
                // Group references work in the replacement; for example, value "a-b", pattern
                // "(\w)-(\w)" and replacement "$2-$1" give "b-a".
                Regex fndString = new Regex(findString);
                String newValue = fndString.Replace(variableValue, replaceString);
                VariableUtilities.setDynamicVariable(newVariableName, newValue);
                VariableUtilities.setDynamicVariable(taskTitle + "::RenamedValue", newValue);


            }
            catch (Exception err)
            {
                Log.debug(err);
                logResponseData("Error: " + err.Message);
                exitCode = 1;
            }
            return exitCode;
        }


        /// <summary>
        /// Needs at least five entries in par; a shorter array throws, is logged and yields 100.
        /// </summary>
        internal virtual int loadTaskData(System.String[] par)
        {
            try
            {
                // This rewrites par[1] in the caller's array; for example, "total" becomes
                // "$%total%$".
                if (par[1].IndexOf("$%") == -1)
                    par[1] = "$%" + par[1] + "%$";
                variableValue = GetVariables.parseVariables(par[1]);
                findString = GetVariables.parseVariables(par[2]);
                replaceString = GetVariables.parseVariables(par[3]);
                newVariableName = GetVariables.parseVariables(par[4]);
            }
            catch (System.Exception e)
            {
                Log.debug(e);
                logResponseData(e.Message);
                return 100;
            }

            return 0;
        }

        internal virtual void logResponseData(System.String message)
        {
            message = header + message;
            Log.log(Log.outputLogFileInfo, message);
            Log.log(taskLogFile, message);
        }
    }
}

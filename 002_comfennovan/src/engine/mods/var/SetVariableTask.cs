/*
 * Sets one dynamic variable from a stored array of title, name and value when Run is called.
 * setVariableTask prepares logging, loadTaskData reads and parses the inputs, and the variable is
 * set only if that succeeds; failures leave exitCode at 100.
 */
using System;

namespace com.fennovan.engine.mods.var
{
    public class SetVariableTask
    {

        internal string header;
        internal string variableName;
        internal string variableValue;

        internal System.IO.FileInfo taskLogFile;
        internal string taskTitle;
        

        public void Run()
        {
            // The result is not returned here, so callers read it from exitCode.
            setVariableTask(par);
        }

        public string[] parameterDescription = {
			"Task Title",
			"Variable Name",
			"Variable Value"
	    };

        internal string[] par;
        public int exitCode;

        public SetVariableTask(string[] par)
        {
            this.par = par;
        }

        internal virtual int setVariableTask(string[] par)
        {
            exitCode = 0;
            string taskType = com.fennovan.engine.core.Messages.getString("VARIABLES_MONITOR");
            // par[0] is read outside the try, so an empty array throws here instead of returning
            // 100.
            taskTitle = par[0];
            header = taskType + " - " + taskTitle + " - ";
            // The header and log file are set before loading because the error path in
            // loadTaskData logs through them.
            taskLogFile = new System.IO.FileInfo(com.fennovan.engine.core.Paths.TASKLOGS_FOLDER + System.IO.Path.DirectorySeparatorChar + taskTitle);

            if ((exitCode = loadTaskData(par)) == 100)
                return exitCode;

            VariableUtilities.setDynamicVariable(variableName, variableValue);

            return exitCode;
        }


        internal virtual int loadTaskData(string[] par)
        {
            try
            {
                variableName = par[1];
                // An array shorter than three elements, or an exception from parsing, lands in the
                // catch.
                variableValue = GetVariables.parseVariables(par[2]);
            }
            catch (Exception e)
            {
                com.fennovan.engine.mods.log.Log.debug(e);
                logResponseData(e.Message);
                return 100;
            }
            return 0;
        }

        internal virtual void logResponseData(string message)
        {
            message = header + message;
            com.fennovan.engine.mods.log.Log.log(com.fennovan.engine.mods.log.Log.outputLogFileInfo, message);
            com.fennovan.engine.mods.log.Log.log(taskLogFile, message);
        }

    }

}

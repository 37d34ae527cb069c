/*
 * Checks a directory for files that pass a name filter and a chosen condition (the file exists, a
 * size comparison, or a date age). It publishes details of the matches as dynamic variables keyed
 * by the task title, and starts a follow-up task when any file matched. Run calls runTask(par),
 * which resets per-run state, then resolves the eleven settings through loadTaskData, then seeds
 * every output variable with defaults in cleanupVariables, and finally scans the directory in the
 * parameterless runTask. The scan records its results in shared fields (filefound, filenames,
 * filePassFileName), and runTask(par) reads them afterwards to set the exit code and decide
 * whether to launch tasktorun.
 */
using System;
using System.IO;
using com.fennovan.engine.mods.log;
using  com.fennovan.engine.core;
using  com.fennovan.engine.utils;
using  com.fennovan.engine.mods.var;

namespace com.fennovan.engine.mods.monitor
{
    public class FileMonitorTask 
    {
        private string header;
        private string taskType;
        private string taskTitle;

        private System.IO.FileInfo taskLogFile;
        private System.DateTime current;

        /// <summary>
        /// Raw settings as passed in; index i holds the value described by parameterDescription[i],
        /// so par[0] is the title and par[10] the date period.
        /// </summary>
        private string[] par;

        private String directory;
        private String filenamefilter;
        private String tasktorun;
        private String option;
        private String fileSizeCriteria;
        private String fileDateType;
        private String fileDateCriteria;
        private String fileDatePeriod;
        /// <summary>
        /// Falls back to 1 when the configured text is not an integer.
        /// </summary>
        private int fileSizeValue;
        private int fileDateValue;
        /// <summary>
        /// Counts files that passed the name filter, whether or not the option condition then held.
        /// </summary>
        private int filePassFileName;
        /// <summary>
        /// filePassFileName, firstFileEntered, filenames and filefound are reset at the start of
        /// each run, so a second run on the same instance starts afresh.
        /// </summary>
        private bool firstFileEntered;

        /// <summary>
        /// Names of matching files joined with "|", for example "a.txt|b.txt".
        /// </summary>
        private String filenames = "";
        /// <summary>
        /// Set by the scan when any file met the condition; runTask(par) uses it to choose the exit
        /// code and whether to start tasktorun.
        /// </summary>
        private bool filefound;

        /// <summary>
        /// Entry i labels par[i], so the order here must match the indices read in runTask(par) and
        /// loadTaskData.
        /// </summary>
        public string[] parameterDescription = new string[] { "Task Title",
                            "Directory",
                            "Filename filter",
                            "Task to run",
                            "Option: file exists/file size/file date",
                            "file size comparison criteria:  = != > < >= <=",
                            "file size value (bytes)",
                            "file date type:  last write / last access / creation time",
                            "file date comparison criteria:  older than / newer than",
                            "file date value",
                            "file date period type:  day/hour/minute"
        };

        /// <summary>
        /// Holds 100 when the settings could not be loaded, -100 when at least one file matched,
        /// and 0 otherwise.
        /// </summary>
        public int exitCode;
        private TaskStopper taskStopper;

        public FileMonitorTask(string[] par, TaskStopper stopper)
        {
            this.par = par;
            taskStopper = stopper;
        }

        public void Run()
        {
            exitCode = runTask(par);
        }

        /// <summary>
        /// Returns the exit code described on exitCode and also stores it there, because Run
        /// assigns the returned value back to the same field.
        /// </summary>
        internal virtual int runTask(string[] par)
        {
            exitCode = 0;
            filePassFileName = 0;
            firstFileEntered = false;
            filenames = "";
            filefound = false;
            current = System.DateTime.Now;

            taskType = Messages.getString("FILE_MONITOR");
            taskTitle = par[0];
            // Prefix for every log line, in the form "<type> - <title> - ".
            header = taskType + " - " + taskTitle + " - ";

            // The per-task log lives in TASKLOGS_FOLDER and is named after the task title.
            taskLogFile = new System.IO.FileInfo(Paths.TASKLOGS_FOLDER + System.IO.Path.DirectorySeparatorChar + taskTitle);

            if (!loadTaskData(par))
            {
                return 100;
            }
            // Must follow loadTaskData, because it publishes the resolved directory. It must also
            // precede the scan, so that the scan's writes replace the defaults rather than being
            // replaced by them.
            cleanupVariables();
            runTask();

            if (filefound)
            {
                // cleanupVariables sets this variable to "False", so it reads "True" only after a
                // run with matches.
                VariableUtilities.setDynamicVariable(taskTitle + "::MonitoringConditionSatisfied", System.Convert.ToString(filefound));

                exitCode = -100;
                // An empty task name means no follow-up task is started, even when files matched.
                if (tasktorun.Length > 0)
                {
                    TaskToRun ttr = new TaskToRun();
                    ttr.runTask(tasktorun, taskLogFile);
                }
            }

            return exitCode;
        }

        /// <summary>
        /// Resets every output variable so that values from an earlier run never leak into this
        /// one. Most name-related variables become "No_FILE_FOUND", and the size, date and count
        /// variables become empty.
        /// </summary>
        private void cleanupVariables()
        {
            VariableUtilities.setDynamicVariable(taskTitle + "::FolderPath", directory);
            VariableUtilities.setDynamicVariable(taskTitle + "::FirstFileName", "No_FILE_FOUND");
            VariableUtilities.setDynamicVariable(taskTitle + "::FileName", "No_FILE_FOUND");
            VariableUtilities.setDynamicVariable(taskTitle + "::FilePath", "No_FILE_FOUND");
            VariableUtilities.setDynamicVariable(taskTitle + "::FileSize", "");
            VariableUtilities.setDynamicVariable(taskTitle + "::FileDate", "");
            VariableUtilities.setDynamicVariable(taskTitle + "::TotalFiles", "");
            VariableUtilities.setDynamicVariable(taskTitle + "::TotalFileSize", "");
            VariableUtilities.setDynamicVariable(taskTitle + "::PassFileName", "");
            VariableUtilities.setDynamicVariable(taskTitle + "::Filenames", "No_FILE_FOUND");
            VariableUtilities.setDynamicVariable(taskTitle + "::MonitoringConditionSatisfied", System.Convert.ToString(false));
        }

        /// <summary>
        /// Each setting is passed through GetVariables.parseVariables before use. A non-numeric
        /// size or date value becomes 1; for example, "abc" makes the size value 1 byte. A par
        /// array with fewer than eleven entries throws on indexing, which the outer catch logs
        /// before returning false.
        /// </summary>
        internal virtual bool loadTaskData(string[] par)
        {
            try
            {
                directory = GetVariables.parseVariables(par[1]);
                filenamefilter = GetVariables.parseVariables(par[2]);
                tasktorun = GetVariables.parseVariables(par[3]);
                option = GetVariables.parseVariables(par[4]);
                fileSizeCriteria = GetVariables.parseVariables(par[5]);
                try
                {
                    fileSizeValue = System.Convert.ToInt32(GetVariables.parseVariables(par[6]));
                }
                catch (System.Exception)
                {
                    fileSizeValue = 1;
                }
                fileDateType = GetVariables.parseVariables(par[7]);
                fileDateCriteria = GetVariables.parseVariables(par[8]);
                try
                {
                    fileDateValue = System.Convert.ToInt32(GetVariables.parseVariables(par[9]));
                }
                catch (System.Exception)
                {
                    fileDateValue = 1;
                }
                fileDatePeriod = GetVariables.parseVariables(par[10]);
            }
            catch (System.Exception ex)
            {
                Log.debug(ex);
                logResponseData("Error in task settings: " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes each message to both the general output log and the task's own log file.
        /// </summary>
        internal virtual void logResponseData(String s)
        {
            s = header + s;

            Log.log(Log.outputLogFileInfo, s);
            Log.log(taskLogFile, s);
        }

        /// <summary>
        /// Lists only the files directly inside the directory, not those in subdirectories. Returns
        /// 1 when the directory is missing or any exception occurs, and 0 after a completed scan.
        /// </summary>
        internal virtual int runTask()
        {

            try
            {

                DirectoryInfo d = new DirectoryInfo(directory);

                if (!d.Exists)
                {
                    logResponseData("Invalid source directory");
                    return 1;
                }

                FileInfo[] f = d.GetFiles();

                for (int i = 0; i < f.Length; i++)
                {
                    String filename = f[i].Name;
                    String filepath = f[i].FullName;
                    long filesize = f[i].Length;
                    // The exists and size options report the last-write time; the date option may
                    // replace it with the date type it compares.
                    DateTime fileDate = f[i].LastWriteTime;
                    if (f[i].Exists && FilenameFilter.accept(filename, filenamefilter))
                    {
                        // For example, five names passing the filter with only two files large
                        // enough gives a PassFileName of 5 while Filenames lists two names.
                        filePassFileName++;
                        if (option.Equals(Choices.FILE_EXISTS))
                        {
                            filefound = true;
                            logResponseData(Messages.getString("FtpMonitorTask.fileFndMsg") + filename);
                            if (!firstFileEntered)
                            {
                                VariableUtilities.setDynamicVariable(taskTitle + "::FirstFileName", filename);
                                firstFileEntered = true;
                            }
                            // These four variables are overwritten on every match, so after the
                            // loop they describe the last matching file in listing order, while
                            // FirstFileName keeps the first.
                            VariableUtilities.setDynamicVariable(taskTitle + "::FileName", filename);
                            VariableUtilities.setDynamicVariable(taskTitle + "::FilePath", filepath);
                            VariableUtilities.setDynamicVariable(taskTitle + "::FileSize", System.Convert.ToString(filesize));
                            VariableUtilities.setDynamicVariable(taskTitle + "::FileDate", fileDate.ToString());
                            if (filenames.Length == 0)
                            {
                                filenames = filename;
                            }
                            else
                            {
                                filenames = filenames + "|" + filename;
                            }
                        }
                        else if (option.Equals(Choices.FILE_SIZE))
                        {
                            // Compares the file's long length with the int threshold for whichever
                            // criterion string equals a Choices constant; an unrecognised
                            // criterion matches no file. For example, GREATER with a value of 1024
                            // matches a 2048-byte file.
                            if (fileSizeCriteria.Equals(Choices.GREATER) && filesize > fileSizeValue ||
                                fileSizeCriteria.Equals(Choices.LESS) && filesize < fileSizeValue ||
                                fileSizeCriteria.Equals(Choices.EQUAL) && filesize == fileSizeValue ||
                                fileSizeCriteria.Equals(Choices.NOT_EQUAL) && filesize != fileSizeValue ||
                                fileSizeCriteria.Equals(Choices.GREATER_THAN_OR_EQUAL) && filesize >= fileSizeValue ||
                                fileSizeCriteria.Equals(Choices.LESS_THAN_OR_EQUAL) && filesize <= fileSizeValue)
                            {
                                filefound = true;
                                logResponseData(Messages.getString("FtpMonitorTask.fileFndSizeMsg") + filename);
                                if (!firstFileEntered)
                                {
                                    VariableUtilities.setDynamicVariable(taskTitle + "::FirstFileName", filename);
                                    firstFileEntered = true;
                                }
                                VariableUtilities.setDynamicVariable(taskTitle + "::FileName", filename);
                                VariableUtilities.setDynamicVariable(taskTitle + "::FilePath", filepath);
                                VariableUtilities.setDynamicVariable(taskTitle + "::FileSize", System.Convert.ToString(filesize));
                                VariableUtilities.setDynamicVariable(taskTitle + "::FileDate", fileDate.ToString());
                                if (filenames.Length == 0)
                                {
                                    filenames = filename;
                                }
                                else
                                {
                                    filenames = filenames + "|" + filename;
                                }
                            }
                        }
                        else if (option.Equals(Choices.FILE_DATE))
                        {
                            DateTime sixMonthsAgo;
                            DateTime shiftedDate;

                            // Any date type other than last access or creation time falls back to
                            // last write time.
                            if (fileDateType.Equals(Choices.LAST_ACCESS))
                            {
                                fileDate = f[i].LastAccessTime;
                            }
                            else if (fileDateType.Equals(Choices.CREATION_TIME))
                            {
                                fileDate = f[i].CreationTime;
                            }
                            else
                            {
                                fileDate = f[i].LastWriteTime;
                            }
                            // Adds the configured amount to the file's date; any period other than
                            // minute or hour counts as days.
                            if (fileDatePeriod.Equals(Choices.MINUTE))
                            {
                                shiftedDate = fileDate.AddMinutes(fileDateValue);
                            }
                            else if (fileDatePeriod.Equals(Choices.HOUR))
                            {
                                shiftedDate = fileDate.AddHours(fileDateValue);
                            }
                            else
                            {
                                shiftedDate = fileDate.AddDays(fileDateValue);
                            }
                            // Compared with the current time, read again for each file. For
                            // example, OLDER_THAN, 2 and HOUR with a file written at 10:00 gives a
                            // shifted date of 12:00; checked at 13:00, that is earlier than now,
                            // so the file matches. Checked at 11:00, it is not.
                            sixMonthsAgo = System.DateTime.Now;
                            if (fileDateCriteria.Equals(Choices.NEWER_THAN) &&
                                shiftedDate.CompareTo(sixMonthsAgo) > 0 ||
                                fileDateCriteria.Equals(Choices.OLDER_THAN) &&
                                shiftedDate.CompareTo(sixMonthsAgo) < 0)
                            {
                                filefound = true;
                                logResponseData(Messages.getString("FtpMonitorTask.fileFndDatModMsg") + filename);
                                if (!firstFileEntered)
                                {
                                    VariableUtilities.setDynamicVariable(taskTitle + "::FirstFileName", filename);
                                    firstFileEntered = true;
                                }
                                VariableUtilities.setDynamicVariable(taskTitle + "::FileName", filename);
                                VariableUtilities.setDynamicVariable(taskTitle + "::FilePath", filepath);
                                VariableUtilities.setDynamicVariable(taskTitle + "::FileSize", System.Convert.ToString(filesize));
                                VariableUtilities.setDynamicVariable(taskTitle + "::FileDate", fileDate.ToString());
                                if (filenames.Length == 0)
                                {
                                    filenames = filename;
                                }
                                else
                                {
                                    filenames = filenames + "|" + filename;
                                }
                            }
                        }
                        else
                        {
                            // Logged once for every file that passes the name filter, so an
                            // unknown option can repeat this message many times.
                            logResponseData("Invalid option: " + option);
                        }
                    }
                }
                // When nothing matched, Filenames keeps the "No_FILE_FOUND" default from
                // cleanupVariables.
                if (filenames.Length > 0)
                {
                    VariableUtilities.setDynamicVariable(taskTitle + "::Filenames", filenames);
                }
                VariableUtilities.setDynamicVariable(taskTitle + "::PassFileName", System.Convert.ToString(filePassFileName));
                return 0;
            }
            catch (System.Exception ex)
            {
                Log.debug(ex);
                logResponseData(ex.Message);
                return 1;
            }
        }
    }
}

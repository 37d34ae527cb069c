/*
 * Persists schedule and task records as property files. The whole-record writers take a ready
 * collection, derive a path from its title when none is given, make sure the file exists, stamp
 * the format tag and save it. The parameter writers look up a record's path by title, load it,
 * change one key, restamp the tag and save it back. Every method catches exceptions and sends them
 * to the debug log, so callers get no failure signal.
 */
using System.Collections.Specialized;
namespace com.fennovan.engine.core {
    public class WriteData {
        public static void  writeScheduleData(System.String path, NameValueCollection props) {
            System.IO.FileInfo f;
            // Locking on the type makes the two whole-record writers wait for each other across
            // all threads.
            lock (typeof(WriteData)) {
                try {
                    // A null path throws here and is caught below. An empty path becomes the
                    // schedules folder plus TASK_TITLE: for a title of "Backup" the path is
                    // SCHEDULES_FOLDER, a separator, then "Backup".
                    if (path.Equals("")) {
                        path = Paths.SCHEDULES_FOLDER + System.IO.Path.DirectorySeparatorChar + props.Get("TASK_TITLE");
                    }
                    f = new System.IO.FileInfo(path);
                    if (!System.IO.File.Exists(f.FullName)) {
                        SupportClass1.FileSupport.CreateNewFile(f);
                    }
                    // The tag is set on the caller's own collection, so the caller sees
                    // DATA_FORMAT afterwards.
                    props["DATA_FORMAT"] = "SCHEDULE_DATA_FORMAT_7";
                    com.fennovan.engine.utils.UtilityMethods.saveProperties(props, path, "SCHEDULE_DATA_FORMAT_7");
                } catch (System.Exception e) {
                    com.fennovan.engine.mods.log.Log.debug( e);
                }

            }
        }
        
        public static void  writeScheduleParameter(System.String title, System.String par, System.String val) {
            try {
                // Runs without the WriteData lock. Loading the existing record first keeps all its
                // other keys.
                System.String path = ReadData.getScheduleFilepath(title);
                System.IO.FileInfo f = new System.IO.FileInfo(path);
                // Creation is skipped when the path already names a file or a directory.
                if (!System.IO.File.Exists(f.FullName) & !System.IO.Directory.Exists(f.FullName))
                {
                    SupportClass1.FileSupport.CreateNewFile(f);
                }
                
                NameValueCollection tdata = com.fennovan.engine.utils.UtilityMethods.loadProperties(path);
                
                tdata[par] = val;
                tdata["DATA_FORMAT"] = "SCHEDULE_DATA_FORMAT_7";
                
                com.fennovan.engine.utils.UtilityMethods.saveProperties(tdata, path, "SCHEDULE_DATA_FORMAT_7");
            } catch (System.Exception e) {
                com.fennovan.engine.mods.log.Log.debug( e);
            }
        }
        
        public static void  writeTaskData(System.String path, NameValueCollection props) {
            System.IO.FileInfo f;
            lock (typeof(WriteData)) {
                try {
                    if (path.Equals("")) {
                        path = Paths.TASKS_FOLDER + System.IO.Path.DirectorySeparatorChar + props.Get("TASK_TITLE");
                    }
                    f = new System.IO.FileInfo(path);
                    // Unlike the schedule writer, this also skips creation when a directory
                    // already exists at the path.
                    if (!System.IO.File.Exists(f.FullName) & !System.IO.Directory.Exists(f.FullName)) {
                        SupportClass1.FileSupport.CreateNewFile(f);
                    }
                    props["DATA_FORMAT"] = "TASK_DATA_FORMAT_7";
                    com.fennovan.engine.utils.UtilityMethods.saveProperties(props, path, "TASK_DATA_FORMAT_7");
                } catch (System.Exception e) {
                    com.fennovan.engine.mods.log.Log.debug( e);
                }
            }
        }
        
        /// <summary>
        /// Follows the same steps as writeScheduleParameter (load, set one key, restamp, save) but
        /// on the task record path.
        /// </summary>
        public static void  writeTaskParameter(System.String title, System.String par, System.String val) {
            try {
                string path = ReadData.getTaskFilepath(title);
                System.IO.FileInfo f = new System.IO.FileInfo(path);
                if (!System.IO.File.Exists(f.FullName) & !System.IO.Directory.Exists(f.FullName)) {
                    SupportClass1.FileSupport.CreateNewFile(f);
                }
                NameValueCollection tdata = com.fennovan.engine.utils.UtilityMethods.loadProperties(path);
                tdata[par] = val;
                tdata["DATA_FORMAT"] = "TASK_DATA_FORMAT_7";
                com.fennovan.engine.utils.UtilityMethods.saveProperties(tdata, path, "TASK_DATA_FORMAT_7");
            } catch (System.Exception e) {
                com.fennovan.engine.mods.log.Log.debug( e);
            }
        }
    }
}

using System;
using System.IO;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.utils
{

    /// <summary>
    /// Utility class used to test program operations for "danger zones" where
    /// these operations could result in wiping out users folders and/or operating system
    /// folders.
    /// </summary>
    public class CriticalFolder
    {

        /// <summary>
        /// Holds the path under test. Each check replaces it with a normalized form, so its value
        /// depends on which checks have already run.
        /// </summary>
        internal string path;
        /// <summary>
        /// Returns a CriticalFolder object
        /// </summary>
        /// <param name="path">The full path of the folder being evaluated.</param>
        public CriticalFolder(string path)
        {
            // The path is not validated here. A null or malformed path makes each check throw
            // internally, and each check then reports true.
            this.path = path;
        }


        /// <summary>
        /// Determines if a critical folder is the root folder.
        /// </summary>
        /// <returns>True if the folder is the root folder, false if not.
        /// or true if any exception occurs.</returns>
        public virtual bool RootFolder
        {
            get
            {
                try
                {
                    System.IO.DirectoryInfo dirinfo = new System.IO.DirectoryInfo(path);

                    // Overwrites the field, so later checks and the log messages use the
                    // normalized full path. FullName resolves a relative path against the current
                    // directory, e.g. "." run from C:\ becomes "C:\", which then matches a drive
                    // entry.
                    path = dirinfo.FullName;

                    //strings representing the different drive letters in the system
                    String[] drives = Directory.GetLogicalDrives();

                    //runs through the array of drive letter strings determining if the path represent
                    //a root folder
                    for (int i = 0; i < drives.Length; i++)
                    {

                        //checks to see if the passed path matches a root folder returns true if so
                        if (drives[i].ToUpper().Equals(path.ToUpper()))
                        {
                            // The drive entries from GetLogicalDrives end with a separator, e.g.
                            // "C:\", so only a path that normalizes to that form matches. Case is
                            // ignored by comparing upper-cased copies.
                            Log.log(Log.outputLogFileInfo, "Critical folder safety test:  Path entered matches root folder: " + path);
                            return true;
                        }
                        //   checks to see if the passed path matches a root folder
                        else if (drives[i].Equals(path))
                        {
                            Log.log(Log.outputLogFileInfo, "Critical folder safety test:  Path entered matches root folder: " + path);
                            return true;
                        }
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    Log.debug(ex);
                    Log.log(Log.outputLogFileInfo, "Error occurred during critical folder safety test for root folders.  For safety reasons, an alert is being generated.  Path entered: " + path);
                    // Returning true on any failure makes the test fail closed, so a path that
                    // cannot be evaluated is treated as dangerous.
                    return true;
                }
            }
        }


        /// <summary>
        /// Determines if a critical folder is one of the special system folder types.
        /// </summary>
        /// <returns>true if the folder is a Special folder or an exception occurs
        /// during the process, false if not.</returns>
        public virtual bool SpecialFolder
        {
            get
            {

                try
                {
                    DirectoryInfo dirinfo = new DirectoryInfo(path);
                    // Lower-cases the stored path as well, so a later HomeFolder check starts from
                    // this lowered form; its own comparison is upper-cased, so the match result is
                    // unaffected. A trailing separator is dropped, as the special folders have none.
                    path = dirinfo.FullName.TrimEnd(Path.DirectorySeparatorChar).ToLower();

                    //paths representing the different system folders
                    String programFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToLower();
                    // Each special folder is compared for exact equality only, so a subfolder of
                    // one of these is not reported as critical.
                    String personalDocsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToLower();
                    String desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory).ToLower();
                    String applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).ToLower();
                    String windowsSystemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System).ToLower();
                    String desktopFolder2 = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).ToLower();
                    // Folders with no file system path come back as an empty string. The path under
                    // test is empty only for the root folder, which counts as critical anyway.
                    String myComputerFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer).ToLower();
                    String programsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Programs).ToLower();


                    //checks to see if the passed path matches any of the special system folder
                    //returns true if so.
                    if (path.Equals(programFilesFolder) ||
                        path.Equals(personalDocsFolder) ||
                        path.Equals(desktopFolder) ||
                        path.Equals(applicationDataFolder) ||
                        path.Equals(windowsSystemFolder) ||
                        path.Equals(desktopFolder2) ||
                        path.Equals(myComputerFolder) ||
                        path.Equals(programsFolder))
                    {
                        Log.log(Log.outputLogFileInfo, "Critical folder safety test:  Path entered matches a Special folder: " + path);
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    Log.debug(ex);
                    Log.log(Log.outputLogFileInfo, "Error occurred during critical folder safety test for system library paths.  For safety reasons, an alert is being generated.  Path entered: " + path);
                    return true;
                }
            }
        }


        /// <summary>
        /// Determines if a critical folder is a users home folder
        /// </summary>
        /// <returns>True if the folder is the users home folder or an 
        /// exception occurs during the process, false if not.</returns>
        public virtual bool HomeFolder
        {

            get
            {

                try
                {

                    // FullName keeps a trailing separator, so it is dropped: "C:\Users\name\"
                    // then equals the profile path "C:\Users\name".
                    FileInfo fileinfo = new FileInfo(path);
                    path = fileinfo.FullName.TrimEnd(Path.DirectorySeparatorChar);

                    //get the users home folder path
                    String homeFolder = Environment.GetEnvironmentVariable("userprofile");

                    // If the variable is unset, homeFolder is null, the constructor throws, and
                    // the catch reports the folder as critical.
                    FileInfo fileinfo2 = new FileInfo(homeFolder);
                    homeFolder = fileinfo2.FullName;


                    //checks to see if the passed path matches the users root folder
                    //path returns true if so.
                    if (homeFolder.ToUpper().Equals(path.ToUpper()))
                    {
                        Log.log(Log.outputLogFileInfo, "Critical folder safety test:  Path entered matches user home folder: " + path);
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    Log.debug(ex);
                    Log.log(Log.outputLogFileInfo, "Error occurred during critical folder safety test for user home directory.  For safety reasons, an alert is being generated.  Path entered: " + path);
                    return true;
                }
            }
        }


        /// <summary>
        /// Tests to see if this critical folder belongs to any of the
        /// critical folder types.
        /// 
        /// </summary>
        /// <returns>True if the folder is critical. False if not.</returns>
        /// <example><code>CriticalFolder cf = new CriticalFolder(path);</code>
        /// <code>if (cf.isCriticalFolder()) {</code>
        /// <code>     someProperty = "x";</code>
        /// <code>}</code>
        /// </example>
        public virtual bool isCriticalFolder()
        {

            // Evaluated left to right with short-circuit, so a root match stops further checks and
            // their logging. Any error inside a check also returns true, so a failing check always
            // counts as critical.
            if (RootFolder || SpecialFolder || HomeFolder)
            {
                return true;

            }
            else
            {
                return false;
            }
        }
    }
}

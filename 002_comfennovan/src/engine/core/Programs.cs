/*
 * Keeps the current program name and edition in static fields backed by the engineSettings.jsd
 * settings file. Program and Edition fill their field from the file only while it is null, while
 * the Stored properties reread the file on every call. Setters update the field, then load the
 * file, change one key and save it, so the other key survives. ProgramDisplayString joins the two
 * values into a display name.
 */
using System;
using System.Collections.Specialized;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	public class Programs
	{
        private static string PROGRAM_KEY = "PROGRAM";
        private static string EDITION_KEY = "EDITION";
        public const string AutomationStar = "Automation Star";
        public const string FtpStar = "Ftp Star";
        public const string EmailStar = "Email Star";
        public const string BackupStar = "Backup Star";
        public const string EDITION_STANDARD = "Standard";
        public const string EDITION_PROFESSIONAL = "Professional";
		private const string propFileHeader = "ENGINE_SETTINGS";
        /// <summary>
        /// Null until set or first read through Program; stays null if the file has no PROGRAM
        /// entry.
        /// </summary>
        private static string program;
        private static string edition;

        public static string StoredProgram
        {
            get
            {
                NameValueCollection prefs = UtilityMethods.loadProperties("engineSettings.jsd");
                if (prefs == null)
                {
                    return program;
                }//endif
                // Unlike StoredEdition, a missing file or key falls back to the cached field and
                // never writes it, so the result can be null.
                string retval = prefs.Get(PROGRAM_KEY);
                if (retval == null)
                {
                    retval = program;
                }
                return retval;
            }//end get
        }//end StoredProgram

        public static string Program
        {
            get
            {
                if (program == null)
                {
                    // When the file holds no PROGRAM value, program stays null and each later read
                    // tries the file again.
                    program = StoredProgram;
                }//endif
                return program;
            }//endget

            set
            {
                program = value;
                // Loading before saving keeps the EDITION entry already in the file; when loading
                // yields null, the new collection holds only PROGRAM.
                NameValueCollection prefs = UtilityMethods.loadProperties("engineSettings.jsd");
                if (prefs == null)
                {
                    prefs = new NameValueCollection();
                }//endif
                prefs[PROGRAM_KEY] = value;
                UtilityMethods.saveProperties(prefs, "engineSettings.jsd", propFileHeader);
            }//endset
        }//end Program

        public static string Edition
        {
            get
            {
                if (edition == null)
                {
                    edition = StoredEdition;
                }//endif
                return edition;
            }//endget
            set
            {
                edition = value;
                NameValueCollection prefs = UtilityMethods.loadProperties("engineSettings.jsd");
                if (prefs == null)
                {
                    prefs = new NameValueCollection();
                }//endif
                prefs[EDITION_KEY] = value;
                UtilityMethods.saveProperties(prefs, "engineSettings.jsd", propFileHeader);
            }//endset
        }//end Edition

        public static string StoredEdition
        {
            get
            {
                NameValueCollection prefs = UtilityMethods.loadProperties("engineSettings.jsd");
                // A missing file or key yields Standard, so this never returns null, and each call
                // replaces the cached edition.
                edition = (prefs == null || prefs[EDITION_KEY] == null) ? EDITION_STANDARD : prefs[EDITION_KEY];
                return edition;
            }//endget
        }//end StoredEdition

        public static string ProgramDisplayString
        {
            get
            {
                string retval = StoredProgram;
                // Program is read through the cache while the suffix check uses StoredEdition,
                // which rereads the settings file and overwrites the cached edition. A null
                // Program gets no suffix.
                if (AutomationStar.Equals(Program) && StoredEdition.Equals(EDITION_PROFESSIONAL))
                {
                    // For example, Program "Automation Star" with stored edition "Professional"
                    // gives "Automation Star Professional".
                    retval += " Professional";
                }
                return retval;
            }
        }//end ProgramDisplayString

	}
}

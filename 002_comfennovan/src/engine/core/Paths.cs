/*
 * Builds the program's folder and settings-file paths once, all anchored at the process's current
 * directory when the type is first initialized, and creates the data folders on disk. Field
 * initializers run in the order they are written, so every path is built from the fields above it
 * before the static constructor runs. The constructor then makes sure each data, log, script and
 * temp folder exists. Later code reads these values and can assume those folders are already
 * there.
 */
using System;
using System.IO;

namespace com.fennovan.engine.core
{
	
	/// <summary>
	/// Only statics live here, and the private constructor stops anyone creating an instance.
	/// Reading any static readonly field runs the initializers and the folder creation first, but
	/// reading a const such as IMAGES_FOLDER does not, because its value is copied into the calling
	/// code.
	/// </summary>
	public class Paths
	{
		/// <summary>
		/// Bare names with no folder joined on; callers must add the folder themselves.
		/// </summary>
		public const string IMAGES_FOLDER = "images";
		public const string HELP_FOLDER = "help";
		/// <summary>
		/// Despite the FILEPATH suffix, these three consts are bare file names and are not joined
		/// to SETTINGS_FOLDER like the readonly paths below.
		/// </summary>
		public const string ENGINE_SETTINGS_FILEPATH = "engineSettings.jsd";
		public const string REGISTRATION_SETTINGS_FILEPATH = "userSettings.jsd";
		public const string ENCRYPT_PASSWORDS_SETTINGS_FILEPATH = "encPwd.jsd";

		/// <summary> Store Settings Files and Datafiles in "data/settings" folder
		///
		/// </summary>
		public static readonly string MAIN_FOLDER = System.Environment.CurrentDirectory;
		/// <summary>
		/// The "data" part is joined with a literal backslash, while every later path uses
		/// DirectorySeparatorChar. The field is not readonly, but the folders built from it copy
		/// its value during initialization, so changing it afterwards does not move them.
		/// </summary>
		public static string DATA_FOLDER = System.Environment.CurrentDirectory + "\\data";
		/// <summary>
		/// This must stay below DATA_FOLDER. If it came first, DATA_FOLDER would still be null, C#
		/// would concatenate null as an empty string, and the result would be a bare
		/// "\settings"-style path. Example: with current directory C:\app this gives
		/// C:\app\data\settings.
		/// </summary>
		public static readonly string SETTINGS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "settings";
		public static readonly string TASKS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "tasks";
		public static readonly string SCHEDULES_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "schedules";
		public static readonly string LOGS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "logs";
		public static readonly string TASKLOGS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "tasklogs";
		public static readonly string VARIABLES_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "variables";
		public static readonly string FTPLOGS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "ftplogs";
		public static readonly string ENCRYPTLOGS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "encryptlogs";
		public static readonly string SCRIPTS_FOLDER = Paths.DATA_FOLDER + System.IO.Path.DirectorySeparatorChar + "scripts";
		/// <summary>
		/// Sits under MAIN_FOLDER rather than DATA_FOLDER, so it is C:\app\temp next to data, not
		/// inside it.
		/// </summary>
		public static readonly string TEMP_FOLDER = MAIN_FOLDER + System.IO.Path.DirectorySeparatorChar + "temp";

		/// <summary>
		/// Scratch holder reused by the static constructor for each folder. It is left pointing at
		/// TEMP_FOLDER afterwards.
		/// </summary>
		internal static System.IO.FileInfo temp;

		/// <summary> Backend settings</summary>
		public static readonly string SCHEDULER_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "schedulerSettings.jsd";
		/// <summary>
		/// Example: with current directory C:\app this resolves to
		/// C:\app\data\settings\taskSettings.jsd.
		/// </summary>
		public static readonly string TASK_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "taskSettings.jsd";
		public static readonly string EXTERNAL_PROCESS_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "externalProcessSettings.jsd";

		/// <summary> GUI Settings</summary>
		public static readonly string FRONT_PANEL_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "frontPanel.jsd";
		public static readonly string LOG_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "logSettings.jsd";
		/// <summary>
		/// Unlike its neighbours, this file lives in VARIABLES_FOLDER, which the static constructor
		/// creates, not in SETTINGS_FOLDER.
		/// </summary>
		public static readonly string USER_VARIABLES_FILEPATH = Paths.VARIABLES_FOLDER + System.IO.Path.DirectorySeparatorChar + "userVariables.jsd";
		public static readonly string SCHEDULE_PANE_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "schedulePane.jsd";
		public static readonly string TASK_PANE_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "taskPane.jsd";

		/// <summary> GUI Add-On Dialogs</summary>
		public static readonly string SYNCHRONIZE_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "synchronizeProfiles.jsd";
		public static readonly string EMAIL_SERVER_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "emailServerProfiles.jsd";
		public static readonly string EMAIL_NOTIFY_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "emailNotifyProfiles.jsd";
		public static readonly string FTP_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "ftpProfiles.jsd";
		public static readonly string FTP_FIREWALL_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "ftpFirewallProfiles.jsd";
		public static readonly string FTP_PANEL_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "ftpPanel.jsd";
		public static readonly string SFTP_PANEL_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "sftpPanel.jsd";
		public static readonly string SSH_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "sshProfiles.jsd";
		public static readonly string SSH_FIREWALL_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "sshFirewallProfiles.jsd";

		/// <summary> Jscape SSH</summary>
		public static readonly string SSH_PROFILES_JSCAPE_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "sshProfiles-j.jsd";
		public static readonly string SSH_FIREWALL_PROFILES_JSCAPE_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "sshFirewallProfiles-j.jsd";

		/// <summary> Encryption dfefinitions</summary>
		public static readonly string GNUPG_FOLDER = MAIN_FOLDER + System.IO.Path.DirectorySeparatorChar + "gnupg";
		/// <summary>
		/// GNUPG_FOLDER above is under MAIN_FOLDER and is not created by the static constructor, so
		/// code using it cannot assume it exists.
		/// </summary>
		public static readonly string ENCRYPTION_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "encryptionProfiles.jsd";
		public static readonly string ENCRYPT_PANEL_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "encryptPanel.jsd";

		/// <summary>
		/// The settings files are only path strings; nothing here creates or checks them, only
		/// their folder.
		/// </summary>
		public static readonly string KEYSTORE_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "keyStore.jsd";
		public static readonly string HTTP_PROXY_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "httpProxy.jsd";
		public static readonly string DATABASE_PROFILES_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "database.jsd";
		public static readonly string BACKUP_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "backup.jsd";
		public static readonly string PASSWORDS_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "passManager.jsd";
		public static readonly string APPEND_FILENAME_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "appendFilename.jsd";
		public static readonly string STARTUP_TASKS_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "startupTasks.jsd";
		public static readonly string FILE_IN_USE_SETTINGS_FILEPATH = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "fileInUse.jsd";

		/// <summary>
		/// Compile Set of ALL Registered Add-Ons
		/// </summary>
		public static readonly string addonsDataFile = Paths.SETTINGS_FOLDER + System.IO.Path.DirectorySeparatorChar + "addons.jsd";

		/// <summary> System specific definitions</summary>
		public static readonly string path_sep = System.IO.Path.PathSeparator.ToString();
		/// <summary>
		/// dir_sep separates parts of one path, while path_sep above separates whole paths in a
		/// list (';' on Windows).
		/// </summary>
		public static readonly string dir_sep = System.IO.Path.DirectorySeparatorChar.ToString();
		public static readonly string line = System.Environment.NewLine;

		// Paths ctor
		private Paths()
		{
		}

		/// <summary>
		/// Runs once, after all field initializers above and before first use of the class. If a
		/// CreateDirectory call throws, for example on a permission error, the runtime wraps the
		/// error in TypeInitializationException, and every later access to Paths fails the same
		/// way.
		/// </summary>
		static Paths()
		{
			// FileInfo is used only to get a normalized absolute FullName. The Exists check skips
			// folders that are already there, and CreateDirectory also builds any missing parent
			// folders.
			temp = new System.IO.FileInfo(Paths.DATA_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			// DATA_FOLDER is created first, although each later CreateDirectory would build it
			// anyway as a parent.
			temp = new System.IO.FileInfo(Paths.SETTINGS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.TASKS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.SCHEDULES_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.LOGS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.TASKLOGS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.VARIABLES_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.FTPLOGS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.ENCRYPTLOGS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			temp = new System.IO.FileInfo(Paths.SCRIPTS_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);

			// TEMP_FOLDER is the last folder created here, and it is the value left in temp.
			temp = new System.IO.FileInfo(Paths.TEMP_FOLDER);
			if (!System.IO.Directory.Exists(temp.FullName))
				System.IO.Directory.CreateDirectory(temp.FullName);
		}
	}
}

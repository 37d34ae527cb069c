/*
 * Holds the fixed string identifiers for the engine's task types. Each constant is a const string
 * whose value matches its name, apart from the four ending in "_JSCAPE", whose values end in "-J".
 * Checked one by one, no two constants share a value, so a value maps back to exactly one name.
 * FilePropertiesTask passes FILE_DIRECTORY_PROPERTIES to Messages.getString to get the task type
 * text it logs.
 */
using System;
namespace com.fennovan.engine.core
{
	/// <summary>
	/// Changing a value here alters what any stored or compared text must hold. Since these are
	/// const, callers in other assemblies keep the old value until they are rebuilt.
	/// </summary>
	public class TaskTypes
	{
		/// <summary>
		/// Every value is uppercase with underscores and, up to SSH2, equal to the constant's name,
		/// so a name can be used to find its value.
		/// </summary>
		public const System.String TASK_SEQUENCE = "TASK_SEQUENCE";
		
		public const System.String VISUAL_SCRIPT = "VISUAL_SCRIPT";
		
		public const System.String CHAIN = "CHAIN";
		
		public const System.String TASK_ACCOUNT = "TASK_ACCOUNT";
		
		public const System.String PROCESS = "PROCESS";
		
		public const System.String BACKUP = "BACKUP";
		
		public const System.String COPY = "COPY";
		
		public const System.String SYNCHRONIZE = "SYNCHRONIZE";
		
		public const System.String ZIP = "ZIP";
		
		public const System.String UNZIP = "UNZIP";
		
		public const System.String ENCRYPT = "ENCRYPT";
		
		public const System.String DECRYPT = "DECRYPT";
		
		public const System.String TEXT_SEARCH = "TEXT_SEARCH";
		
		public const System.String PING = "PING";
		
		public const System.String TELNET = "TELNET";
		
		public const System.String TELNET_ADVANCED = "TELNET_ADVANCED";
		
		public const System.String REMOTE_TASK = "REMOTE_TASK";
		
		public const System.String PRINT = "PRINT";
		
		public const System.String DELETE_FILE = "DELETE_FILE";
		
		public const System.String COMMAND = "COMMAND";
		
		public const System.String MACLAUNCH = "MACLAUNCH";
		
		public const System.String WINCOMMAND = "WINCOMMAND";
		
		public const System.String OPEN_DOCUMENTS = "OPEN_DOCUMENTS";
		
		public const System.String MACRO = "MACRO";
		
		/// <summary>
		/// These strings are separate from EngineServer's SHUTDOWN_ENGINE and RESTART_ENGINE, so a
		/// task type string never equals an engine command string.
		/// </summary>
		public const System.String SHUTDOWN = "SHUTDOWN";
		
		public const System.String ACCESS = "ACCESS";
		
		public const System.String EXCEL = "EXCEL";
		
		public const System.String POWERPOINT = "POWERPOINT";
		
		public const System.String WORD = "WORD";
		
		public const System.String FTP = "FTP";
		
		public const System.String FTP_COMMAND = "FTP_COMMAND";
		
		public const System.String FTP_SYNCHRONIZE = "FTP_SYNCHRONIZE";
		
		public const System.String FTP_MONITOR = "FTP_MONITOR";
		
		public const System.String EMAIL = "EMAIL";
		
		public const System.String EMAIL_CHECK = "EMAIL_CHECK";
		
		public const System.String EMAIL_BULK = "EMAIL_BULK";
		
		public const System.String WEB = "WEB";
		
		public const System.String WEB_DOWNLOAD = "WEB_DOWNLOAD";
		
		public const System.String WEB_UPLOAD = "WEB_UPLOAD";
		
		public const System.String ALARM = "ALARM";
		
		public const System.String MESSAGE = "MESSAGE";
		
		public const System.String ECHO = "ECHO";
		
		public const System.String DELAY = "DELAY";
		
		public const System.String KEY_STROKES = "KEY_STROKES";
		
		public const System.String WAKE_UP = "WAKE_UP";
		
		public const System.String DIRECTORY_CHANGE = "DIRECTORY_CHANGE";
		
		public const System.String DIRECTORY_MONITOR = "DIRECTORY_MONITOR";
		
		public const System.String SUBDIRECTORY_MONITOR = "SUBDIRECTORY_MONITOR";
		
		public const System.String FILE_WATCHER = "FILE_WATCHER";
		
		public const System.String FILE_MONITOR = "FILE_MONITOR";
		
		public const System.String LOG_MONITOR = "LOG_MONITOR";
		
		public const System.String DIRECTORY_LOOP = "DIRECTORY_LOOP";
		
		public const System.String SUBDIRECTORY_LOOP = "SUBDIRECTORY_LOOP";
		
		public const System.String VARIABLES_MONITOR = "VARIABLES_MONITOR";
		
		public const System.String VARIABLES_OUTPUT = "VARIABLES_OUTPUT";
		
		public const System.String VARIABLES_MANIPULATE = "VARIABLES_MANIPULATE";
		
		public const System.String VARIABLES_REPLACE = "VARIABLES_REPLACE";
		
		public const System.String VARIABLES_EXTRACT = "VARIABLES_EXTRACT";
		
		public const System.String VARIABLES_MATH = "VARIABLES_MATH";
		
		public const System.String VARIABLES_SET = "VARIABLES_SET";
		
		public const System.String SET_TASK_PARAMETER = "SET_TASK_PARAMETER";
		
		public const System.String DATABASE_SELECT = "DATABASE_SELECT";
		
		/// <summary>
		/// SSH2, SFTP, SFTP_MONITOR and SFTP_SYNCHRONIZE each have a "_JSCAPE" counterpart below
		/// whose value differs.
		/// </summary>
		public const System.String SSH2 = "SSH2";
		
		public const System.String SFTP = "SFTP";
		
		public const System.String SFTP_MONITOR = "SFTP_MONITOR";
		
		public const System.String SFTP_SYNCHRONIZE = "SFTP_SYNCHRONIZE";
		
		/// <summary>
		/// Here and in the next three constants the value is not the name: "SSH2_JSCAPE" holds
		/// "SSH2-J", so code that rebuilds a value from the name will not match.
		/// </summary>
		public const System.String SSH2_JSCAPE = "SSH2-J";
		
		public const System.String SFTP_JSCAPE = "SFTP-J";
		
		public const System.String SFTP_MONITOR_JSCAPE = "SFTP_MONITOR-J";
		
		public const System.String SFTP_SYNCHRONIZE_JSCAPE = "SFTP_SYNCHRONIZE-J";
		
		/// <summary>
		/// The value "RESTART" is distinct from EngineServer.RESTART_ENGINE.
		/// </summary>
		public const System.String RESTART = "RESTART";
		
		public const System.String AUTO_BACKUP = "AUTO_BACKUP";
		
		public const System.String ARCHIVE_LOGS = "ARCHIVE_LOGS";
		
		public const System.String EMAIL_LOGS = "EMAIL_LOGS";
		
		public const System.String SCRIPT = "SCRIPT";
		
		public const System.String WINDOW_CONTROL = "WINDOW_CONTROL";
		
		public const System.String SEND_KEYS = "SEND_KEYS";
		
		public const System.String CLIPBOARD = "CLIPBOARD";
		
		public const System.String CLIPBOARD_MONITOR = "CLIPBOARD_MONITOR";
		
		public const System.String CREATE_FILE = "CREATE_FILE";
		
		public const System.String APPEND_FILES = "APPEND_FILES";
		
		public const System.String PRINT_FILES = "PRINT_FILES";
		
		public const System.String OPEN_FILES = "OPEN_FILES";
		
		/// <summary>
		/// FilePropertiesTask uses this value as the Messages key for the type text at the start of
		/// its log lines.
		/// </summary>
		public const System.String FILE_DIRECTORY_PROPERTIES = "FILE_DIRECTORY_PROPERTIES";
		
		public const System.String CREATE_DIRECTORY = "CREATE_DIRECTORY";
		
		public const System.String RENAME_DIRECTORY = "RENAME_DIRECTORY";
		
		public const System.String DELETE_DIRECTORY = "DELETE_DIRECTORY";
		
		public const System.String OPEN_DIRECTORY = "OPEN_DIRECTORY";
	}
}

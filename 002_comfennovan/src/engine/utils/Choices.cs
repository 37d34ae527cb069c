/*
 * Holds named string constants for option choices: text-match words, comparison symbols, platform
 * names, window actions, date criteria, file operations, transfer modes, timestamp kinds, time
 * units, line endings, clipboard actions, condition types, listing styles, sort orders and a none
 * value. All members are static, so they are read through the class name and no instance is
 * needed.
 */
using System;
namespace com.fennovan.engine.utils
{
	
	internal class Choices
	{
		public Choices()
		{
		}
		/// <summary>
		/// These fields are public static but neither readonly nor const, so code in the assembly
		/// can reassign them and every later reader sees the new value. Each text value is the
		/// phrase itself, spaces included, so "starts with" holds a space.
		/// </summary>
		public static System.String EQUALS = "equals";
		public static System.String CONTAINS = "contains";
		public static System.String STARTS_WITH = "starts with";
		public static System.String ENDS_WITH = "ends with";
		/// <summary>
		/// Operators are stored as their literal symbols; EQUAL is a single "=" and
		/// LESS_THAN_OR_EQUAL the two characters "&lt;=", so they differ from the word EQUALS
		/// above.
		/// </summary>
		public static System.String EQUAL = "=";
		public static System.String NOT_EQUAL = "!=";
		public static System.String LESS = "<";
		public static System.String GREATER = ">";
		public static System.String LESS_THAN_OR_EQUAL = "<=";
		public static System.String GREATER_THAN_OR_EQUAL = ">=";
		/// <summary>
		/// Platform names are uppercase, unlike most values here, so a case-sensitive comparison
		/// with "windows" would not match.
		/// </summary>
		public static System.String WINDOWS = "WINDOWS";
		public static System.String UNIX = "UNIX";
		public static System.String CLOSE = "close";
		public static System.String MINIMIZE = "minimize";
		public static System.String MAXIMIZE = "maximize";
		public static System.String FOREGROUND = "foreground";
		public static System.String ACTIVATE = "activate";
		public static System.String OLDER_THAN = "older than";
		public static System.String NEWER_THAN = "newer than";
		public static System.String BETWEEN = "between";
		public static System.String GET_FILES = "get files";
		public static System.String PUT_FILES = "put files";
		public static System.String DELETE_FILES = "delete files";
		public static System.String COPY_FILES = "copy files";
		public static System.String MOVE_FILES = "move files";
		public static System.String RENAME_FILES = "rename files";
		public static System.String AUTO = "auto";
		public static System.String BINARY = "binary";
		public static System.String ASCII = "ascii";
		public static System.String LAST_WRITE = "last write";
		public static System.String LAST_ACCESS = "last access";
		public static System.String CREATION_TIME = "creation time";
		public static System.String MINUTE = "minute";
		public static System.String HOUR = "hour";
		public static System.String DAY = "day";
		public static System.String DEFAULT = "default";
		public static System.String CARRIAGERETURN_LINEFEED = "carriage return + line feed";
		public static System.String CARRIAGERETURN = "carriage return";
		public static System.String LINEFEED = "line feed";
		public static System.String CLEAR_CLIPBOARD = "clear clipboard";
		public static System.String COPY_TO_CLIPBOARD = "copy to clipboard";
		public static System.String COPY_FROM_CLIPBOARD = "copy from clipboard";
		public static System.String FILE_EXISTS = "file exists";
		public static System.String FILE_SIZE = "file size";
		public static System.String FILE_DATE = "file date";
		public static System.String DIR_EXISTS = "directory exists";
		public static System.String DIR_CHANGE = "directory change";
		public static System.String FILE_TOTAL = "file total";
		/// <summary>
		/// The two listing values begin with a capital letter, so a case-sensitive check must use
		/// this exact casing.
		/// </summary>
		public static System.String FULL_LISTING = "Full listing";
		public static System.String NAMES_ONLY_LISTING = "Names only listing";
		public static System.String ASCENDING = "ascending";
		public static System.String DESCENDING = "descending";
		public static System.String NAME = "name";
		public static System.String DATE = "date";
		public static System.String SIZE = "size";
		public static System.String NONE = "none";
	}
}

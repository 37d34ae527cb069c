using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;

/// <summary>
/// Support code for the members the converted Java code still calls: a StringTokenizer, file
/// helpers, Calendar field access and DateFormat instances.
/// </summary>
public class SupportClass1
{
	/// <summary>
	/// Java's StringTokenizer: every character of delims separates tokens, and empty tokens are
	/// skipped, so "a,,b" gives "a" and "b".
	/// </summary>
	public class Tokenizer
	{
		private readonly ArrayList tokens = new ArrayList();
		private int position;

		public Tokenizer(string source, string delims)
		{
			foreach (string token in source.Split(delims.ToCharArray()))
			{
				if (token.Length > 0)
				{
					tokens.Add(token);
				}
			}
		}

		/// <summary>The number of tokens not yet returned.</summary>
		public int Count
		{
			get { return tokens.Count - position; }
		}

		public bool HasMoreTokens()
		{
			return position < tokens.Count;
		}

		/// <summary>Throws InvalidOperationException when no token is left.</summary>
		public string NextToken()
		{
			if (!HasMoreTokens())
			{
				throw new InvalidOperationException("No more tokens");
			}
			return (string) tokens[position++];
		}
	}

	public class FileSupport
	{
		/// <summary>Creates the file empty; false when it already exists.</summary>
		public static bool CreateNewFile(FileInfo file)
		{
			if (File.Exists(file.FullName) || Directory.Exists(file.FullName))
			{
				return false;
			}
			File.Create(file.FullName).Close();
			return true;
		}

		/// <summary>The files and folders directly inside the folder, as FileInfo entries.</summary>
		public static FileInfo[] GetFiles(FileInfo folder)
		{
			string[] entries = Directory.GetFileSystemEntries(folder.FullName);
			Array.Sort(entries, StringComparer.Ordinal);
			FileInfo[] files = new FileInfo[entries.Length];
			for (int i = 0; i < entries.Length; i++)
			{
				files[i] = new FileInfo(entries[i]);
			}
			return files;
		}
	}

	/// <summary>
	/// Reads Java Calendar fields (1 YEAR, 2 MONTH from 0, 5 DAY_OF_MONTH, 10 HOUR, 11 HOUR_OF_DAY,
	/// 12 MINUTE, 13 SECOND) of the moment a calendar was first seen here.
	/// </summary>
	public class CalendarManager
	{
		public static CalendarManager manager = new CalendarManager();
		private readonly Hashtable times = Hashtable.Synchronized(new Hashtable());

		public int Get(Calendar calendar, int field)
		{
			if (!times.ContainsKey(calendar))
			{
				times[calendar] = DateTime.Now;
			}
			DateTime time = (DateTime) times[calendar];
			switch (field)
			{
				case 1: return calendar.GetYear(time);
				case 2: return calendar.GetMonth(time) - 1;
				case 5: return calendar.GetDayOfMonth(time);
				case 10: return time.Hour % 12;
				case 11: return time.Hour;
				case 12: return time.Minute;
				case 13: return time.Second;
				default: throw new ArgumentException("Unsupported calendar field: " + field);
			}
		}
	}

	/// <summary>
	/// Java DateFormat.getDateTimeInstance: styles 0 FULL, 1 LONG, 2 MEDIUM, 3 SHORT; the combined
	/// pattern is kept in FullDateTimePattern.
	/// </summary>
	public static DateTimeFormatInfo GetDateTimeFormatInstance(int dateStyle, int timeStyle, CultureInfo culture)
	{
		DateTimeFormatInfo format = (DateTimeFormatInfo) culture.DateTimeFormat.Clone();
		string datePattern = dateStyle <= 1 ? format.LongDatePattern : dateStyle == 2 ? "MMM d, yyyy" : format.ShortDatePattern;
		string timePattern = timeStyle <= 2 ? format.LongTimePattern : format.ShortTimePattern;
		format.FullDateTimePattern = datePattern + " " + timePattern;
		return format;
	}

	public static string FormatDateTime(DateTimeFormatInfo format, DateTime date)
	{
		return date.ToString(format.FullDateTimePattern, format);
	}

	/// <summary>The system properties Java's System.getProperties() would give.</summary>
	public static NameValueCollection GetProperties()
	{
		NameValueCollection properties = new NameValueCollection();
		properties["os.name"] = Environment.OSVersion.Platform.ToString();
		properties["os.version"] = Environment.OSVersion.Version.ToString();
		properties["runtime.version"] = Environment.Version.ToString();
		properties["user.name"] = Environment.UserName;
		properties["user.home"] = Environment.GetEnvironmentVariable("userprofile");
		properties["user.dir"] = Environment.CurrentDirectory;
		properties["file.separator"] = Path.DirectorySeparatorChar.ToString();
		properties["path.separator"] = Path.PathSeparator.ToString();
		properties["temp.dir"] = Path.GetTempPath();
		return properties;
	}

	public static long FileLength(FileInfo file)
	{
		return file.Length;
	}

	public static bool FileCanWrite(FileInfo file)
	{
		return file.Exists && !file.IsReadOnly;
	}
}

using System;
using System.IO;

namespace com.fennovan.gui.utils
{
	class ValidName
	{
		/// <summary>
		/// Holds the message for the most recent failed check. It is not cleared when a check
		/// succeeds, so read it only after a false result.
		/// </summary>
		public String STATUS = "";
		private String STATUS_NULL_NAME = "please enter a title";
		private String STATUS_NAME_EXISTS = "task or file name already exists";
		private String STATUS_FOLDER_NAME_EXISTS = "folder name already exists";
		private String STATUS_INVALID_NAME = "invalid name selected.  only alphabets, numbers, - and _ are allowed";

		/// <summary>
		/// Method checks if the name is a valid name to be used
		/// to rename a task, profile, datasource, etc.
		/// The name can have only alphabets, numbers, - and _.
		/// </summary>
		public bool checkValidTitle(String title, String path)
		{
			try
			{
				if (title == null || title.Length == 0)
				{
					STATUS = STATUS_NULL_NAME;
					return false;
				}
				// Duplicate checks run only when path is empty. With a path given, only the
				// character check applies.
				if (path.Equals(""))
				{
					// An existing task file with this title blocks the name.
					String previousPath = com.fennovan.engine.core.ReadData.getTaskFilepath(title);
					if (!previousPath.Equals(""))
					{
						STATUS = STATUS_NAME_EXISTS;
						return false;
					}
					if (previousPath.Equals(""))
					{
						// A folder of the same name under the tasks folder also blocks the title,
						// even when no task file matches.
						DirectoryInfo folder = new DirectoryInfo(com.fennovan.engine.core.Paths.TASKS_FOLDER + Path.DirectorySeparatorChar + title);
						if (folder.Exists)
						{
							STATUS = STATUS_FOLDER_NAME_EXISTS;
							return false;
						}
					}
				}
				// Rejects a space and the listed punctuation. Characters not listed, such as
				// letters outside ASCII, are allowed.
				if (title.IndexOf(" ") > - 1 || title.IndexOf("~") > - 1 || title.IndexOf("`") > - 1 || title.IndexOf("!") > - 1 || title.IndexOf("@") > - 1 || title.IndexOf("#") > - 1 || title.IndexOf("$") > - 1 || title.IndexOf("%") > - 1 || title.IndexOf("^") > - 1 || title.IndexOf("&") > - 1 || title.IndexOf("*") > - 1 || title.IndexOf("(") > - 1 || title.IndexOf(")") > - 1 || title.IndexOf("+") > - 1 || title.IndexOf("=") > - 1 || title.IndexOf("{") > - 1 || title.IndexOf("[") > - 1 || title.IndexOf("}") > - 1 || title.IndexOf("]") > - 1 || title.IndexOf("|") > - 1 || title.IndexOf("\\") > - 1 || title.IndexOf(";") > - 1 || title.IndexOf(":") > - 1 || title.IndexOf("\"") > - 1 || title.IndexOf("'") > - 1 || title.IndexOf("<") > - 1 || title.IndexOf(",") > - 1 || title.IndexOf(">") > - 1 || title.IndexOf(".") > - 1 || title.IndexOf("?") > - 1 || title.IndexOf("/") > - 1)
				{
					STATUS = STATUS_INVALID_NAME;
					return false;
				}
			}
			catch (Exception e)
			{
				// A title that could not be checked is refused, with the error as the message.
				com.fennovan.engine.mods.log.Log.debug(e);
				STATUS = e.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Method checks if the name is a valid name to be used
		/// to rename a task, profile, datasource, etc.
		/// The name can have only alphabets, numbers, - and _.
		/// </summary>
		public bool checkValidProfileName(String title)
		{
			try
			{
				if (title == null || title.Length == 0)
				{
					STATUS = STATUS_NULL_NAME;
					return false;
				}
				// Uses the same character rule as task titles, but with no check for existing
				// tasks or folders.
				if (title.IndexOf(" ") > - 1 || title.IndexOf("~") > - 1 || title.IndexOf("`") > - 1 || title.IndexOf("!") > - 1 || title.IndexOf("@") > - 1 || title.IndexOf("#") > - 1 || title.IndexOf("$") > - 1 || title.IndexOf("%") > - 1 || title.IndexOf("^") > - 1 || title.IndexOf("&") > - 1 || title.IndexOf("*") > - 1 || title.IndexOf("(") > - 1 || title.IndexOf(")") > - 1 || title.IndexOf("+") > - 1 || title.IndexOf("=") > - 1 || title.IndexOf("{") > - 1 || title.IndexOf("[") > - 1 || title.IndexOf("}") > - 1 || title.IndexOf("]") > - 1 || title.IndexOf("|") > - 1 || title.IndexOf("\\") > - 1 || title.IndexOf(";") > - 1 || title.IndexOf(":") > - 1 || title.IndexOf("\"") > - 1 || title.IndexOf("'") > - 1 || title.IndexOf("<") > - 1 || title.IndexOf(",") > - 1 || title.IndexOf(">") > - 1 || title.IndexOf(".") > - 1 || title.IndexOf("?") > - 1 || title.IndexOf("/") > - 1)
				{
					STATUS = STATUS_INVALID_NAME;
					return false;
				}
			}
			catch (Exception e)
			{
				com.fennovan.engine.mods.log.Log.debug(e);
			}
			return true;
		}
	}
}

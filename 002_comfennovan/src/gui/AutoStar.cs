using System;
using System.IO;
using System.Windows.Forms;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;
using com.fennovan.gui.core;
using com.fennovan.gui.mods.email;
using com.fennovan.gui.mods.log;
using com.fennovan.gui.mods.files;
using com.fennovan.gui.mods.monitor;
using com.fennovan.gui.mods.var;
using com.fennovan.gui.utils;

namespace com.fennovan.gui
{
	/// <summary>
	/// The main window: the task-type tree (a double-click opens the editor for a new task of that
	/// type) above the task tree of data/tasks (a double-click opens the task in its editor), the
	/// schedule table beside them, and a menu of the settings windows.
	/// </summary>
	public class AutoStar : Form
	{
		private static AutoStar instance;
		internal readonly TreeView taskTypeTree;
		internal readonly FileSystemTreeView taskTree = new FileSystemTreeView();
		internal readonly SplitContainer mainSplit = new SplitContainer { Dock = DockStyle.Fill };
		internal readonly MenuStrip menu = new MenuStrip();
		internal readonly ScheduleTableView scheduleTable = new ScheduleTableView();

		/// <summary>
		/// Opens the main window. Outside the trial without a valid key, Register opens first as a
		/// modal dialog, and the main window opens only if a key entered there unlocks the program.
		/// </summary>
		public static void start()
		{
			Application.EnableVisualStyles();
			if (!new Registration().runPermit())
			{
				new Register().ShowDialog();
				if (!new Registration().runPermit())
				{
					Log.log(Log.activityLogFileInfo, "Trial period has expired. Program not started");
					Environment.Exit(1);
				}
			}
			Application.Run(new AutoStar());
		}

		public AutoStar()
		{
			Text = Programs.ProgramDisplayString + " " + Engine.Version;
			ClientSize = new System.Drawing.Size(900, 600);
			TaskListTree taskListTree = new TaskListTree();
			taskTypeTree = taskListTree.getTree();
			taskListTree.Controls.Remove(taskTypeTree);
			taskTypeTree.NodeMouseDoubleClick += (sender, e) => openEditor(e.Node.Name, "");
			taskTree.Dock = DockStyle.Fill;
			taskTree.Load(Paths.TASKS_FOLDER);
			taskTree.NodeMouseDoubleClick += (sender, e) => openTask((string) e.Node.Tag);
			SplitContainer treeSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			treeSplit.Panel1.Controls.Add(taskTypeTree);
			treeSplit.Panel2.Controls.Add(taskTree);
			mainSplit.Panel1.Controls.Add(treeSplit);
			mainSplit.Panel2.Controls.Add(scheduleTable.getScheduleTablePanel());
			ToolStripMenuItem tasksMenu = new ToolStripMenuItem("Tasks");
			tasksMenu.DropDownItems.Add("Clipboard", null, (sender, e) => openEditor(TaskTypes.CLIPBOARD, ""));
			tasksMenu.DropDownItems.Add("Feedback", null, (sender, e) => new Feedback(Text).Show());
			menu.Items.Add(tasksMenu);
			ToolStripMenuItem settingsMenu = new ToolStripMenuItem("Settings");
			settingsMenu.DropDownItems.Add("Variables", null, (sender, e) => new VariableList().Show());
			settingsMenu.DropDownItems.Add("E-mail Profiles", null, (sender, e) => new EmailProfiles().Show());
			settingsMenu.DropDownItems.Add("Log Settings", null, (sender, e) => new LogSettings().Show());
			settingsMenu.DropDownItems.Add("Backup", null, (sender, e) => new BackupSettings(BackupSettings.BACKUP).Show());
			settingsMenu.DropDownItems.Add("Restore", null, (sender, e) => new BackupSettings(BackupSettings.RESTORE).Show());
			settingsMenu.DropDownItems.Add("Register", null, (sender, e) => new Register().Show());
			menu.Items.Add(settingsMenu);
			Controls.Add(mainSplit);
			Controls.Add(menu);
			MainMenuStrip = menu;
			instance = this;
		}

		/// <summary>Opens the task file in the editor of its type.</summary>
		internal static Form openTask(string path)
		{
			return File.Exists(path) ? openEditor(ReadData.getPar(path, "TASK_TYPE"), path) : null;
		}

		/// <summary>Opens the editor for a task-type node or a task type; null when there is none.</summary>
		internal static Form openEditor(string nodeOrType, string path)
		{
			Form editor;
			switch (nodeOrType)
			{
				case "NodeAppendFiles":
				case TaskTypes.APPEND_FILES:
					editor = new AppendFiles(path, null);
					break;
				case "NodeFileProperties":
				case "NodeDirectoryProperties":
				case TaskTypes.FILE_DIRECTORY_PROPERTIES:
					editor = new FileDirectoryProperties(path, null);
					break;
				case "NodeWindowSendKeys":
				case TaskTypes.SEND_KEYS:
					editor = new com.fennovan.gui.mods.window.SendKeys(path, null);
					break;
				case "NodeVariablesSetVariables":
				case TaskTypes.VARIABLES_SET:
					editor = new SetVariable(path, null);
					break;
				case "NodeFileMonitor":
				case TaskTypes.FILE_MONITOR:
					editor = new FileMonitor(path, null);
					break;
				case "NodeDirectoryMonitor":
				case TaskTypes.DIRECTORY_MONITOR:
					editor = new DirectoryMonitor(path, null);
					break;
				case TaskTypes.CLIPBOARD:
					editor = new com.fennovan.gui.mods.clipboard.Clipboard(path, null);
					break;
				default:
					return null;
			}
			editor.Show();
			return editor;
		}

		/// <summary>Reloads the task tree and the schedule table of the main window after an editor saved a task.</summary>
		public static void refreshTaskTreeAndTable()
		{
			if (instance != null)
			{
				instance.taskTree.Reload();
				instance.scheduleTable.LoadData(Paths.SCHEDULES_FOLDER);
			}
		}
	}
}

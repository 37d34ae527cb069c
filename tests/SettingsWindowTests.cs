/*
 * Drives the settings windows and the schedule table in-process, reaching their private controls
 * by name and clicking their buttons so that their own handlers run. Answering handles the modal
 * dialogs that a click opens. Its Windows Forms timer ticks inside each dialog's message loop,
 * fills in or clicks each new dialog, and records message box texts for the assertions. Each test
 * then checks the effect outside the window: stored variables, profile lists, settings and log
 * files, copied folders and saved column widths. Some tests put back or delete the shared settings
 * and files they change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;
using com.fennovan.gui;
using com.fennovan.gui.core;
using com.fennovan.gui.mods.email;
using com.fennovan.gui.mods.log;
using com.fennovan.gui.mods.var;
using com.fennovan.gui.utils;
using Xunit;

namespace tests
{
	/// <summary>The settings windows and the schedule table, run under Xvfb through their own handlers.</summary>
	public class SettingsWindowTests
	{
		public SettingsWindowTests()
		{
			TestEnvironment.Init();
		}

		/// <summary>
		/// Runs the action and answers each modal dialog it opens, in turn: an InputDialog gets the
		/// answer typed and OK, a message box gets the button of that text (or its first). Returns
		/// the message boxes' texts.
		/// </summary>
		private static List<string> Answering(Action action, params string[] answers)
		{
			List<string> messages = new List<string>();
			Queue<string> queue = new Queue<string>(answers);
			// Forms already open before the action are marked as seen, so only dialogs that the
			// action opens get answered.
			HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			// A Windows Forms timer ticks on the UI thread, and a modal dialog's message loop
			// keeps dispatching its ticks while the action is blocked inside ShowDialog.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				// The open forms are copied first, because answering a dialog closes it and
				// changes the collection during the loop.
				foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
				{
					// Hidden, modeless and already handled forms are skipped, so each dialog takes
					// one answer in the order it appears.
					if (seen.Contains(dialog) || !dialog.Visible || !dialog.Modal)
					{
						continue;
					}
					seen.Add(dialog);
					// Once the answers run out, an empty answer is used, which for a message box
					// falls through to its first button.
					string answer = queue.Count > 0 ? queue.Dequeue() : "";
					if (dialog is InputDialog)
					{
						// Setting DialogResult on a modal form closes it and hands that result
						// back to the code that showed it.
						GuiTests.Field<TextBox>(dialog, "textBoxInput").Text = answer;
						dialog.DialogResult = DialogResult.OK;
						continue;
					}
					// A message box that keeps its text in a private msgbox_text field reports
					// that text; any other dialog reports its caption.
					FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					messages.Add(text == null ? dialog.Text : (string) text.GetValue(dialog));
					// Button captions are compared with their ampersand mnemonic markers removed,
					// so "&Yes" matches "Yes"; when nothing matches, the first button is clicked.
					Button[] buttons = dialog.Controls.OfType<Button>().ToArray();
					(buttons.FirstOrDefault(b => b.Text.Replace("&", "") == answer) ?? buttons[0]).PerformClick();
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// The timer is stopped even when the action throws, so it cannot answer dialogs
				// opened by a later test.
				timer.Stop();
			}
			return messages;
		}

		private static ToolStripButton Button(Form form, string name)
		{
			return GuiTests.Field<ToolStripButton>(form, name);
		}

		[Fact]
		public void MainWindowMenuOpensTheSettingsWindowsAndShowsTheScheduleTable()
		{
			using (AutoStar main = new AutoStar())
			{
				// The schedule table's panel must be hosted in the right-hand pane of the main
				// split.
				Assert.Contains(main.scheduleTable.getScheduleTablePanel(), main.mainSplit.Panel2.Controls.Cast<Control>());
				ToolStripMenuItem settings = (ToolStripMenuItem) main.menu.Items[1];
				// Menu items are matched by position to the form type they open; the fourth and
				// fifth items both open a BackupSettings.
				foreach (var expected in new[] { "VariableList", "EmailProfiles", "LogSettings", "BackupSettings", "BackupSettings", "Register" }.Select((type, i) => new { type, i }))
				{
					settings.DropDownItems[expected.i].PerformClick();
					// The items open their forms without blocking, so the last open form is the
					// one just opened; disposing it stops it from being taken as the next item's
					// form.
					Form opened = Application.OpenForms.Cast<Form>().Last();
					Assert.Equal(expected.type, opened.GetType().Name);
					opened.Dispose();
				}
			}
		}

		[Fact]
		public void VariableListAddsRefusesAndDeletesVariables()
		{
			// The variable exists before the window is built, so it must appear in the first
			// listing with its value.
			VariableUtilities.setDynamicVariable("listed::x", "1");
			using (VariableList list = new VariableList())
			{
				list.Show();
				ListView view = GuiTests.Field<ListView>(list, "listView1");
				Assert.Contains(view.Items.Cast<ListViewItem>(), item => item.Text == "listed::x" && item.SubItems[1].Text == "1");
				// The new-variable input takes name=value; this answer creates newcount with the
				// value 245.
				Answering(() => Button(list, "toolStripButtonNewVariable").PerformClick(), "newcount=245");
				Assert.Equal("245", GetVariables.getValue("newcount"));
				// Text without an equals sign is refused with a single error message box.
				List<string> refused = Answering(() => Button(list, "toolStripButtonNewVariable").PerformClick(), "no equals sign");
				Assert.StartsWith("ERROR in entering variable", refused.Single());
				// Deletion acts on the selected row, so the row is selected before the click; both
				// the stored value and the row must then be gone.
				view.Items.Cast<ListViewItem>().First(item => item.Text == "newcount").Selected = true;
				Button(list, "toolStripButtonDeleteVariable").PerformClick();
				Assert.Null(GetVariables.getValue("newcount"));
				Assert.DoesNotContain(view.Items.Cast<ListViewItem>(), item => item.Text == "newcount");
			}
		}

		[Fact]
		public void EmailProfilesSavesLoadsDeletesAndTestsAProfile()
		{
			// A local SMTP server on a free port receives the test mail, and the finally block
			// kills it even if an assertion fails.
			int port = TransferTaskTests.FreePort();
			Process smtp = TestEnvironment.StartSmtpServer(port);
			try
			{
				using (EmailProfiles profiles = new EmailProfiles())
				{
					profiles.Show();
					// The new-profile input dialog takes the profile name.
					Answering(() => Button(profiles, "toolStripButtonNewProfile").PerformClick(), "loopback");
					GuiTests.Field<TextBox>(profiles, "textBoxServerAddress").Text = "127.0.0.1";
					GuiTests.Field<TextBox>(profiles, "textBoxPort").Text = port.ToString();
					Assert.Equal(new[] { "Profile saved: loopback" }, Answering(() => Button(profiles, "toolStripButtonSaveProfile").PerformClick()));
					Assert.Contains("loopback", EmailProfiles.getEmailProfileList().Cast<string>());

					GuiTests.Field<TextBox>(profiles, "textBoxServerAddress").Text = "";
					ComboBox list = GuiTests.Field<ComboBox>(profiles, "comboBoxProfileList");
					// Clearing the selection first makes the next assignment a real change, so the
					// selection handler reloads the saved address into the emptied box.
					list.SelectedIndex = -1;
					list.SelectedItem = "loopback";
					Assert.Equal("127.0.0.1", GuiTests.Field<TextBox>(profiles, "textBoxServerAddress").Text);

					// The test button asks for a recipient, sends the mail and shows one
					// confirmation box.
					List<string> sent = Answering(() => Button(profiles, "toolStripButtonTestProfile").PerformClick(), "me@example.com");
					Assert.Equal("Email sent to: me@example.com", sent.Single());
					// The server's first ten output lines are joined and searched for the test
					// mail's subject.
					Assert.Contains("Subject: email profile test", smtp.StandardOutput.ReadLine() + smtp.StandardOutput.ReadLine() + string.Join("", Enumerable.Range(0, 8).Select(i => smtp.StandardOutput.ReadLine())));

					// Deleting a profile asks for confirmation, which is answered with Yes.
					Answering(() => Button(profiles, "toolStripButtonDeleteProfile").PerformClick(), "Yes");
					Assert.DoesNotContain("loopback", EmailProfiles.getEmailProfileList().Cast<string>());
				}
			}
			finally
			{
				smtp.Kill();
			}
		}

		[Fact]
		public void LogSettingsAreKeptAndObeyed()
		{
			try
			{
				using (LogSettings settings = new LogSettings())
				{
					settings.Show();
					// A maximum size of 2000 and 50 percent trimming are saved, together with a
					// date format and the clear-task-log option.
					GuiTests.Field<ComboBox>(settings, "comboBoxMaxLogSize").Text = "2000";
					GuiTests.Field<ComboBox>(settings, "comboBoxTrimmedPercentage").SelectedItem = "50";
					GuiTests.Field<ComboBox>(settings, "comboBoxDateFormat").Text = "dd/pp/yy hh:mm:ss";
					GuiTests.Field<CheckBox>(settings, "checkBoxClearTaskLog").Checked = true;
					Button(settings, "toolStripButtonSave").PerformClick();
				}
				NameValueCollection stored = UtilityMethods.loadProperties(Paths.LOG_SETTINGS_FILEPATH);
				Assert.Equal("2000", stored["MAX_LOG_SIZE"]);
				// The private maxLogSize is forced to 1 first, so a value of 2000 afterwards can
				// only come from initialize loading the saved file.
				typeof(Log).GetField("maxLogSize", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 1);
				Log.initialize();
				Assert.Equal(2000, Log.MaxLogSize);

				FileInfo log = new FileInfo(Path.Combine(TestEnvironment.Folder, "trimmed.log"));
				// A hundred lines go well past 2000 bytes, so trimming must run; the file must
				// stay within the limit and keep the newest line.
				for (int i = 0; i < 100; i++)
				{
					Log.log(log, "line " + i);
				}
				string[] lines = File.ReadAllLines(log.FullName);
				Assert.True(log.Length <= 2000);
				Assert.EndsWith("line 99", lines.Last());
				// The newest line must begin with today's date as day, month and two-digit year.
				Assert.StartsWith(DateTime.Now.ToString("dd/MM/yy "), lines.Last());

				TestEnvironment.WriteTask("cleared", "DELAY", "1");
				// The task runs once to create its log, the log is replaced by a marker line, and
				// the task runs again; with clearing on, the marker must be gone, whether the file
				// was deleted or rewritten.
				new Task().launchTask("cleared");
				File.WriteAllText(Paths.TASKLOGS_FOLDER + "/cleared", "old run\n");
				new Task().launchTask("cleared");
				Assert.False(File.Exists(Paths.TASKLOGS_FOLDER + "/cleared") && File.ReadAllText(Paths.TASKLOGS_FOLDER + "/cleared").Contains("old run"));
			}
			finally
			{
				// The settings file and Log's static values are put back here so that later tests
				// in the same process start from these values.
				File.WriteAllText(Paths.LOG_SETTINGS_FILEPATH, "");
				Log.MaxLogSize = 200000;
				Log.TrimLogSize = 50;
				Log.LoggingDateFormat = "default";
				Log.DelTaskLog = false;
			}
		}

		[Fact]
		public void BackupCopiesTheDataFolderAndRestoreChecksItsSource()
		{
			string backup = Path.Combine(TestEnvironment.Folder, "backup");
			// The backup target already holds a stale folder under tasks and an unrelated mytasks
			// folder, to check that cleanup removes the first and leaves the second.
			Directory.CreateDirectory(Path.Combine(backup, "tasks", "stale"));
			Directory.CreateDirectory(Path.Combine(backup, "mytasks"));
			// A second target that does not exist yet checks that a backup creates it.
			string newBackup = Path.Combine(TestEnvironment.Folder, "backup-new");
			TestEnvironment.WriteTask("backedup", "DELAY", "1");
			using (BackupSettings backupWindow = new BackupSettings(BackupSettings.BACKUP))
			{
				GuiTests.Field<TextBox>(backupWindow, "dirText").Text = backup;
				GuiTests.Field<CheckBox>(backupWindow, "checkBoxCleanup").Checked = true;
				Button(backupWindow, "toolStripButtonBackupRestore").PerformClick();
				Assert.Contains("Total files copied", GuiTests.Field<TextBox>(backupWindow, "textBoxOutput").Text);
				GuiTests.Field<TextBox>(backupWindow, "dirText").Text = newBackup;
				Button(backupWindow, "toolStripButtonBackupRestore").PerformClick();
			}
			Assert.True(File.Exists(Path.Combine(backup, "tasks", "backedup")));
			Assert.False(Directory.Exists(Path.Combine(backup, "tasks", "stale")));
			Assert.True(Directory.Exists(Path.Combine(backup, "mytasks")));
			Assert.True(File.Exists(Path.Combine(newBackup, "tasks", "backedup")));

			// The task is removed from the live data, so only the restore can bring it back.
			File.Delete(Paths.TASKS_FOLDER + "/backedup");
			using (BackupSettings restore = new BackupSettings(BackupSettings.RESTORE))
			{
				string notData = Path.Combine(TestEnvironment.Folder, "notdata");
				// A folder holding only unrelated subfolders must fail the restore's source check,
				// and so must a path that does not exist.
				foreach (string folder in new[] { "mytasks", "blogs", "oldsettings" })
				{
					Directory.CreateDirectory(Path.Combine(notData, folder));
				}
				List<string> refused = Answering(() =>
				{
					GuiTests.Field<TextBox>(restore, "dirText").Text = notData;
					Button(restore, "toolStripButtonBackupRestore").PerformClick();
					GuiTests.Field<TextBox>(restore, "dirText").Text = Path.Combine(TestEnvironment.Folder, "no-such-backup");
					Button(restore, "toolStripButtonBackupRestore").PerformClick();
				});
				// Both bad sources must be refused with the invalid-directory message and must
				// restore nothing.
				Assert.Equal(2, refused.Count(message => message.StartsWith("Invalid or empty backup directory")));
				Assert.False(File.Exists(Paths.TASKS_FOLDER + "/backedup"));
				GuiTests.Field<TextBox>(restore, "dirText").Text = backup;
				// Restoring from the real backup must put the task file back.
				Button(restore, "toolStripButtonBackupRestore").PerformClick();
			}
			Assert.True(File.Exists(Paths.TASKS_FOLDER + "/backedup"));
		}

		[Fact]
		public void RegisterShowsTheTrialEndAndRefusesAWrongKey()
		{
			using (Register register = new Register())
			{
				register.Show();
				Label result = GuiTests.Field<Label>(register, "labelResultMessage");
				// The label shows the trial expiry date as soon as the window is shown.
				Assert.Equal("Trial period expires on: " + Registration.ExpireDate, result.Text);
				GuiTests.Field<TextBox>(register, "textBoxKey").Text = "NOT-A-KEY";
				// A wrong key must be reported and must leave no stored key.
				GuiTests.Field<Button>(register, "buttonEnterKey").PerformClick();
				Assert.Equal("Invalid key entered", result.Text);
				Assert.Equal("", Registration.StoredRegistrationKey);
			}
		}

		[Fact]
		public void ScheduleTableListsSortsAndKeepsColumnWidths()
		{
			foreach (string name in new[] { "zeta", "alpha" })
			{
				NameValueCollection schedule = new NameValueCollection();
				schedule["TASK_TITLE"] = name;
				// zeta and alpha get different task types, so sorting by the type column can order
				// them.
				schedule["TASK_TYPE"] = name == "zeta" ? "DELAY" : "COPY";
				schedule["COMMENT"] = "comment of " + name;
				WriteData.writeScheduleData("", schedule);
			}
			Directory.CreateDirectory(TaskScheduler.ScheduledTasks.JobsFolder);
			// Only zeta gets a job file, which gives it an exit code and a next run time; alpha
			// has none.
			File.WriteAllText(Path.Combine(TaskScheduler.ScheduledTasks.JobsFolder, "zeta.job"), "ExitCode=3\nNextRunTime=2030-01-02 03:04:05\nMostRecentRunTime=2001-01-01 00:00:00\n");
			// Deleting the pane settings makes the column widths start with nothing saved.
			File.Delete(Paths.SCHEDULE_PANE_SETTINGS_FILEPATH);
			using (ScheduleTableView table = new ScheduleTableView())
			{
				ListView view = table.getScheduleListView();
				ListViewItem zeta = view.Items.Cast<ListViewItem>().First(item => item.Text == "zeta");
				// The zeta row shows title, type name, comment, exit code, an empty cell, and the
				// next run time formatted in the current culture.
				Assert.Equal(new[] { "zeta", "Delay", "comment of zeta", "3", "", new DateTime(2030, 1, 2, 3, 4, 5).ToString() }, zeta.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text));
				// Without a job file, the alpha row stops after three cells.
				Assert.Equal(3, view.Items.Cast<ListViewItem>().First(item => item.Text == "alpha").SubItems.Count);

				table.Show();
				MethodInfo columnClick = typeof(ScheduleTableView).GetMethod("schedulesListView_ColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
				// The private column-click handler is invoked on column 1, the type column; the
				// first click sorts ascending so Copy (alpha) comes first, and the second click
				// reverses the order.
				columnClick.Invoke(table, new object[] { view, new ColumnClickEventArgs(1) });
				Assert.Equal("alpha", view.Items[0].Text);
				columnClick.Invoke(table, new object[] { view, new ColumnClickEventArgs(1) });
				Assert.Equal("zeta", view.Items[0].Text);

				// A new width for the comment column is saved by the column-width button, and the
				// message box it shows is answered.
				view.Columns[2].Width = 222;
				Answering(() => GuiTests.Field<ToolStripButton>(table, "toolStripButtonColumnWidth").PerformClick());
				// After alpha's schedule file is deleted, a refresh must drop its row.
				File.Delete(ReadData.getScheduleFilepath("alpha"));
				GuiTests.Field<ToolStripButton>(table, "toolStripButtonTableRefresh").PerformClick();
				Assert.DoesNotContain(view.Items.Cast<ListViewItem>(), item => item.Text == "alpha");
				File.Delete(ReadData.getScheduleFilepath("zeta"));
			}
			using (ScheduleTableView reopened = new ScheduleTableView())
			{
				// A new table must load the width saved earlier.
				Assert.Equal(222, reopened.getScheduleListView().Columns[2].Width);
			}
		}

		[Fact]
		public void ColumnSorterOrdersByTheChosenColumn()
		{
			ListViewItem a = new ListViewItem(new[] { "b", "Apple" });
			ListViewItem b = new ListViewItem(new[] { "a", "banana" });
			// Item c has no second column.
			ListViewItem c = new ListViewItem("c");
			ListViewColumnSorter sorter = new ListViewColumnSorter { SortColumn = 1, Order = SortOrder.Ascending };
			// Sorting column 1 in ascending order puts "Apple" before "banana".
			Assert.True(sorter.Compare(a, b) < 0);
			// An item that lacks the sorted column sorts before one that has it.
			Assert.True(sorter.Compare(c, a) < 0);
			sorter.Order = SortOrder.Descending;
			Assert.True(sorter.Compare(a, b) > 0);
			// SortOrder.None makes this pair compare as equal.
			sorter.Order = SortOrder.None;
			Assert.Equal(0, sorter.Compare(a, b));
		}
	}
}

/*
 * Lists the contents of a schedules folder in a sortable details list, one row per subfolder and
 * per file. File rows get extra cells from parameters read out of the file and from the run status
 * of the task-scheduler entry whose name is the file name plus ".job". Column widths are read from
 * a properties file at construction and written back by the column-width button. The constructor
 * loads the default schedules folder, the refresh button reloads the folder given to SetDir, and
 * header clicks drive the sorter attached to the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using System.Collections.Specialized;
using com.fennovan.engine.utils;
using TaskScheduler;

namespace com.fennovan.gui.core {
	public partial class ScheduleTableView : Form {

		/// <summary>
		/// Stays null until SetDir is called, even though the constructor has already loaded the
		/// default folder; refresh treats null as that default.
		/// </summary>
		private string dir;
		/// <summary>
		/// The same instance is the list's item sorter and the state the column-click handler
		/// toggles, so changing its fields and calling Sort reorders rows.
		/// </summary>
		private ListViewColumnSorter lvwColumnSorter;

		public ScheduleTableView() {
			InitializeComponent();
			// Runs after InitializeComponent so the six columns exist; saved widths replace the
			// designer widths, and an absent or empty settings file keeps the designer widths.
			setColumnWidths();

			lvwColumnSorter = new ListViewColumnSorter();
			this.schedulesListView.ListViewItemSorter = lvwColumnSorter;


			setImageLists();
			this.schedulesListView.FullRowSelect = true;
			this.schedulesListView.GridLines = true;
			LoadData(Paths.SCHEDULES_FOLDER);
		}

		private void setColumnWidths() {
			try {
				NameValueCollection nvc = UtilityMethods.loadProperties(Paths.SCHEDULE_PANE_SETTINGS_FILEPATH);
				if (nvc == null || nvc.Count == 0) {
					return;
				}
				for (int i = 0; i < this.schedulesListView.Columns.Count; i++) {
					string key = "COLUMN_WIDTH_" + Convert.ToString(i);
					string str = nvc.Get(key);
					if (str == null) {
						// A missing key falls back to 150, so a file holding only
						// COLUMN_WIDTH_0=80 gives the first column 80 and the other five 150.
						str = "150";
					}
					// A non-numeric value throws here and is caught below, so earlier columns keep
					// their new widths and later ones keep the designer widths.
					this.schedulesListView.Columns[i].Width = Convert.ToInt32(str);
				}
			}
			catch (Exception ex) {
				Log.debug(ex);
			}
		}

		private void setImageLists() {

			this.schedulesListView.SmallImageList = this.imageList1;
		}

		public void LoadData(string path) {
			try {
				// Subfolders are added before files, so before any sort the folders appear first;
				// a failure partway leaves the rows added so far.
				this.schedulesListView.Items.Clear();
				string[] dirPaths = Directory.GetDirectories(path);
				foreach (string s in dirPaths) {

					this.schedulesListView.Items.AddRange(getListViewDirItem(s));
				}
				string[] filePaths = Directory.GetFiles(path);
				foreach (string s in filePaths) {

					this.schedulesListView.Items.AddRange(getListViewFileItem(s));
				}
			}
			catch (Exception ex) {
				Log.debug(ex);
			}
		}

		private ListViewItem[] getListViewFileItem(string filePath) {
			ListViewItem item;
			try {
				item = null;
				if (File.Exists(filePath)) {
					FileInfo file = new FileInfo(filePath);
					// The icon index given here is replaced on the next line.
					item = new ListViewItem(file.Name, 1);
					item.ImageIndex = FileSystemTreeView.GetStaticIconImageIndex(filePath);
					// Cells must follow column order: title, type, comment, exit code, last run,
					// next run.
					item.SubItems.Add(Messages.getString(ReadData.getPar(filePath, "TASK_TYPE")));
					item.SubItems.Add(ReadData.getPar(filePath, "COMMENT"));
					try {
						TaskScheduler.ScheduledTasks st = new TaskScheduler.ScheduledTasks();
						// Only an exact match on the ".job" name opens the task, and it is opened
						// by the bare file name; with no match the row has only three cells.
						string[] TaskNames = st.GetTaskNames();
						foreach (string name in TaskNames) {
							if (name.Equals(file.Name + ".job")) {
								try {
									TaskScheduler.Task task = st.OpenTask(file.Name);
									string stringExitcode = task.ExitCode.ToString();
									string stringNextrun = task.NextRunTime.ToString();
									string stringLastrun = task.MostRecentRunTime.ToString();
									// A run time more than ten years before now is shown as blank.
									if (task.NextRunTime.AddYears(10).CompareTo(System.DateTime.Now) < 0) {
										stringNextrun = "";
									}
									if (task.MostRecentRunTime.AddYears(10).CompareTo(System.DateTime.Now) < 0) {
										stringLastrun = "";
									}

									// The three status cells are added only after all three
									// strings are built, so a failure while reading the task adds
									// none of them.
									item.SubItems.Add(stringExitcode);
									item.SubItems.Add(stringLastrun);
									item.SubItems.Add(stringNextrun);
									task.Close();
								}
								catch (Exception ex1) {
									Log.debug(ex1);
								}
							}
						}
						st.Dispose();
					}
					catch (Exception ex) {
						Log.debug(ex);
					}
					return new ListViewItem[] { item };
				}
				else {
					return new ListViewItem[] { };
				}
			}
			catch (Exception ex1) {
				Log.debug(ex1);
				return new ListViewItem[] { };
			}
		}
		private ListViewItem[] getListViewDirItem(string subdirPath) {
			ListViewItem item;
			try {
				item = null;
				if (Directory.Exists(subdirPath)) {
					DirectoryInfo di = new DirectoryInfo(subdirPath);
					// Index 0 is the folder image; the five placeholder cells give folder rows one
					// cell per column.
					item = new ListViewItem(di.Name, 0);
					item.SubItems.Add("<SCHEDULE FOLDER>");
					item.SubItems.Add("");
					item.SubItems.Add("");
					item.SubItems.Add("");
					item.SubItems.Add("");
					return new ListViewItem[] { item };
				}
				else {
					return new ListViewItem[] { };
				}
			}
			catch (Exception ex) {
				Log.debug(ex);
				return new ListViewItem[] { };
			}
		}

		public void SetDir(string path) {
			this.dir = path;
		}

		public Panel getScheduleTablePanel() {
			return this.panelScheduleTable;
		}

		public ListView getScheduleListView() {
			return this.schedulesListView;
		}

		private void toolStripButtonTableRefresh_Click(object sender, EventArgs e) {
			if (dir == null) {
				SetDir(Paths.SCHEDULES_FOLDER);
			}
			LoadData(dir);
		}

		private void toolStripButtonColumnWidth_Click(object sender, EventArgs e) {
			// Existing properties are loaded and updated rather than replaced, so other keys in
			// the file survive; keys run COLUMN_WIDTH_0 through COLUMN_WIDTH_5.
			NameValueCollection nvc = UtilityMethods.loadProperties(Paths.SCHEDULE_PANE_SETTINGS_FILEPATH);
			if (nvc == null) {
				nvc = new NameValueCollection();
			}
			for (int i = 0; i < this.schedulesListView.Columns.Count; i++) {
				string key = "COLUMN_WIDTH_" + Convert.ToString(i);
				string val = Convert.ToString(this.schedulesListView.Columns[i].Width);
				nvc.Set(key, val);
			}
			UtilityMethods.saveProperties(nvc, Paths.SCHEDULE_PANE_SETTINGS_FILEPATH, "ScheduleTableView Settings");
			MessageBox.Show("Column widths have been saved");
		}

		private void toolStripButtonRunningTasks_Click(object sender, EventArgs e) {

		}

		private void toolStripButtonTaskTableFeedback_Click(object sender, EventArgs e) {
		}

		private void schedulesListView_ColumnClick(object sender, ColumnClickEventArgs e) {
			// Determine if clicked column is already the column that is being sorted.
			if (e.Column == lvwColumnSorter.SortColumn) {
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending) {
					lvwColumnSorter.Order = SortOrder.Descending;
				}
				else {
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else {
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				// Clicking Exit Code (index 3) sorts by it ascending; a second click on it flips
				// to descending.
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			schedulesListView.Sort();
		}
	}
}

/*
 * Provides a Windows Forms editor that creates or edits the stored settings of a
 * directory-monitoring task. The constructor builds the controls and fills both comparison combo
 * boxes with the same six operators. It then lists the known task files for the task-to-run box
 * and either loads the stored settings or applies defaults. Save validates the title and gathers
 * every field into a name/value collection keyed mostly by Task.PARAMETERS. It writes that
 * collection to the path, refreshes the task tree, adds a step to the parent editor if one was
 * given, and closes the form. The remaining buttons open help topics, a feedback window or a
 * folder picker.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Specialized;
using com.fennovan.gui.mods.script;
using com.fennovan.gui.utils;
using com.fennovan.engine.utils;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.core;

namespace com.fennovan.gui.mods.monitor
{
    public class DirectoryMonitor : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox textBoxFileNumberValue;
        private TextBox textBoxFileSizeValue;
        private RadioButton radioButtonFileNumber;
        private RadioButton radioButtonFileSize;
        private RadioButton radioButtonDirectoryExists;
        private ComboBox comboBoxFileNumberComparisonCriteria;
        private ComboBox comboBoxFileSizeComparisonCriteria;
        private Button buttonTaskToRun;
        private Button buttonFilenameFilter;
        private ComboBox comboBoxTaskToRun;
        private Label label4;
        private Button buttonDirectoryBrowse;
        private TextBox textBoxDirectory;
        private Label label14;
        private Label label3;
        private TextBox textBoxFilenameFilter;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;
        private TextBox textBoxTaskTitle;
        private Label label1;
        private RadioButton radioButtonDirectoryChanged;

        /// <summary>
        /// Location of the task's settings; an empty string means a new task, so readSettings fills
        /// in defaults instead of reading.
        /// </summary>
        private String path;
        /// <summary>
        /// Optional owner; when set, save casts it to TaskSequenceEditor, so any other form type
        /// makes the cast throw and the save reports an error.
        /// </summary>
        private Form parentForm;

        /// <summary>
        /// Releases the component container only on an explicit dispose and only if it exists, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four radio buttons share groupBox1 as their container, so checking one unchecks the
        /// others and exactly one monitor option is stored.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.textBoxFileNumberValue = new TextBox();
            this.textBoxFileSizeValue = new TextBox();
            this.radioButtonFileNumber = new RadioButton();
            this.radioButtonFileSize = new RadioButton();
            this.radioButtonDirectoryExists = new RadioButton();
            this.comboBoxFileNumberComparisonCriteria = new ComboBox();
            this.comboBoxFileSizeComparisonCriteria = new ComboBox();
            this.buttonTaskToRun = new Button();
            this.buttonFilenameFilter = new Button();
            this.comboBoxTaskToRun = new ComboBox();
            this.label4 = new Label();
            this.buttonDirectoryBrowse = new Button();
            this.textBoxDirectory = new TextBox();
            this.label14 = new Label();
            this.label3 = new Label();
            this.textBoxFilenameFilter = new TextBox();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonSave = new ToolStripButton();
            this.toolStripButtonHelp = new ToolStripButton();
            this.toolStripButtonFeedback = new ToolStripButton();
            this.textBoxTaskTitle = new TextBox();
            this.label1 = new Label();
            this.radioButtonDirectoryChanged = new RadioButton();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonDirectoryChanged);
            this.groupBox1.Controls.Add(this.textBoxFileNumberValue);
            this.groupBox1.Controls.Add(this.textBoxFileSizeValue);
            this.groupBox1.Controls.Add(this.radioButtonFileNumber);
            this.groupBox1.Controls.Add(this.radioButtonFileSize);
            this.groupBox1.Controls.Add(this.radioButtonDirectoryExists);
            this.groupBox1.Controls.Add(this.comboBoxFileNumberComparisonCriteria);
            this.groupBox1.Controls.Add(this.comboBoxFileSizeComparisonCriteria);
            this.groupBox1.Location = new Point(12, 207);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(481, 161);
            this.groupBox1.TabIndex = 145;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Monitoring Option";
            // 
            // textBoxFileNumberValue
            // 
            this.textBoxFileNumberValue.Location = new Point(309, 129);
            this.textBoxFileNumberValue.Name = "textBoxFileNumberValue";
            this.textBoxFileNumberValue.Size = new Size(130, 20);
            this.textBoxFileNumberValue.TabIndex = 29;
            // 
            // textBoxFileSizeValue
            // 
            this.textBoxFileSizeValue.Location = new Point(309, 95);
            this.textBoxFileSizeValue.Name = "textBoxFileSizeValue";
            this.textBoxFileSizeValue.Size = new Size(130, 20);
            this.textBoxFileSizeValue.TabIndex = 21;
            // 
            // radioButtonFileNumber
            // 
            this.radioButtonFileNumber.AutoSize = true;
            this.radioButtonFileNumber.Location = new Point(6, 130);
            this.radioButtonFileNumber.Name = "radioButtonFileNumber";
            this.radioButtonFileNumber.Size = new Size(120, 17);
            this.radioButtonFileNumber.TabIndex = 23;
            this.radioButtonFileNumber.TabStop = true;
            this.radioButtonFileNumber.Text = "Total number of files";
            this.radioButtonFileNumber.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileSize
            // 
            this.radioButtonFileSize.AutoSize = true;
            this.radioButtonFileSize.Location = new Point(6, 96);
            this.radioButtonFileSize.Name = "radioButtonFileSize";
            this.radioButtonFileSize.Size = new Size(140, 17);
            this.radioButtonFileSize.TabIndex = 17;
            this.radioButtonFileSize.TabStop = true;
            this.radioButtonFileSize.Text = "Total file size in directory";
            this.radioButtonFileSize.UseVisualStyleBackColor = true;
            // 
            // radioButtonDirectoryExists
            // 
            this.radioButtonDirectoryExists.AutoSize = true;
            this.radioButtonDirectoryExists.Location = new Point(6, 28);
            this.radioButtonDirectoryExists.Name = "radioButtonDirectoryExists";
            this.radioButtonDirectoryExists.Size = new Size(96, 17);
            this.radioButtonDirectoryExists.TabIndex = 15;
            this.radioButtonDirectoryExists.TabStop = true;
            this.radioButtonDirectoryExists.Text = "Directory exists";
            this.radioButtonDirectoryExists.UseVisualStyleBackColor = true;
            // 
            // comboBoxFileNumberComparisonCriteria
            // 
            this.comboBoxFileNumberComparisonCriteria.FormattingEnabled = true;
            this.comboBoxFileNumberComparisonCriteria.Location = new Point(161, 129);
            this.comboBoxFileNumberComparisonCriteria.Name = "comboBoxFileNumberComparisonCriteria";
            this.comboBoxFileNumberComparisonCriteria.Size = new Size(142, 21);
            this.comboBoxFileNumberComparisonCriteria.TabIndex = 25;
            // 
            // comboBoxFileSizeComparisonCriteria
            // 
            this.comboBoxFileSizeComparisonCriteria.FormattingEnabled = true;
            this.comboBoxFileSizeComparisonCriteria.Location = new Point(161, 95);
            this.comboBoxFileSizeComparisonCriteria.Name = "comboBoxFileSizeComparisonCriteria";
            this.comboBoxFileSizeComparisonCriteria.Size = new Size(142, 21);
            this.comboBoxFileSizeComparisonCriteria.TabIndex = 19;
            // 
            // buttonTaskToRun
            // 
            this.buttonTaskToRun.Image = Calvero.Properties.Resources.green16;
            this.buttonTaskToRun.Location = new Point(463, 165);
            this.buttonTaskToRun.Name = "buttonTaskToRun";
            this.buttonTaskToRun.Size = new Size(22, 22);
            this.buttonTaskToRun.TabIndex = 139;
            this.buttonTaskToRun.UseVisualStyleBackColor = true;
            this.buttonTaskToRun.Click += new EventHandler(this.buttonTaskToRun_Click);
            // 
            // buttonFilenameFilter
            // 
            this.buttonFilenameFilter.AutoSize = true;
            this.buttonFilenameFilter.Image = Calvero.Properties.Resources.green16;
            this.buttonFilenameFilter.Location = new Point(463, 128);
            this.buttonFilenameFilter.Name = "buttonFilenameFilter";
            this.buttonFilenameFilter.Size = new Size(22, 22);
            this.buttonFilenameFilter.TabIndex = 137;
            this.buttonFilenameFilter.UseVisualStyleBackColor = true;
            this.buttonFilenameFilter.Click += new EventHandler(this.buttonFilenameFilter_Click);
            // 
            // comboBoxTaskToRun
            // 
            this.comboBoxTaskToRun.FormattingEnabled = true;
            this.comboBoxTaskToRun.Location = new Point(173, 167);
            this.comboBoxTaskToRun.Name = "comboBoxTaskToRun";
            this.comboBoxTaskToRun.Size = new Size(278, 21);
            this.comboBoxTaskToRun.TabIndex = 138;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 170);
            this.label4.Name = "label4";
            this.label4.Size = new Size(106, 13);
            this.label4.TabIndex = 144;
            this.label4.Text = "Task to run on event";
            // 
            // buttonDirectoryBrowse
            // 
            this.buttonDirectoryBrowse.AutoSize = true;
            this.buttonDirectoryBrowse.Image = Calvero.Properties.Resources.dir24;
            this.buttonDirectoryBrowse.Location = new Point(463, 87);
            this.buttonDirectoryBrowse.Name = "buttonDirectoryBrowse";
            this.buttonDirectoryBrowse.Size = new Size(30, 30);
            this.buttonDirectoryBrowse.TabIndex = 135;
            this.buttonDirectoryBrowse.UseVisualStyleBackColor = true;
            this.buttonDirectoryBrowse.Click += new EventHandler(this.buttonDirectoryBrowse_Click);
            // 
            // textBoxDirectory
            // 
            this.textBoxDirectory.Location = new Point(173, 93);
            this.textBoxDirectory.Name = "textBoxDirectory";
            this.textBoxDirectory.Size = new Size(278, 20);
            this.textBoxDirectory.TabIndex = 134;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(12, 96);
            this.label14.Name = "label14";
            this.label14.Size = new Size(49, 13);
            this.label14.TabIndex = 143;
            this.label14.Text = "Directory";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 133);
            this.label3.Name = "label3";
            this.label3.Size = new Size(71, 13);
            this.label3.TabIndex = 142;
            this.label3.Text = "Filename filter";
            // 
            // textBoxFilenameFilter
            // 
            this.textBoxFilenameFilter.Location = new Point(173, 130);
            this.textBoxFilenameFilter.Name = "textBoxFilenameFilter";
            this.textBoxFilenameFilter.Size = new Size(278, 20);
            this.textBoxFilenameFilter.TabIndex = 136;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonSave,
                this.toolStripButtonHelp,
                this.toolStripButtonFeedback});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(504, 47);
            this.toolStrip1.TabIndex = 141;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = Calvero.Properties.Resources.save24;
            this.toolStripButtonSave.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new Size(40, 44);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonSave.Click += new EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.Image = Calvero.Properties.Resources.help24;
            this.toolStripButtonHelp.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new Size(37, 44);
            this.toolStripButtonHelp.Text = "Help";
            this.toolStripButtonHelp.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonHelp.Click += new EventHandler(this.toolStripButtonHelp_Click);
            // 
            // toolStripButtonFeedback
            // 
            this.toolStripButtonFeedback.Image = Calvero.Properties.Resources.speaker24;
            this.toolStripButtonFeedback.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonFeedback.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFeedback.Name = "toolStripButtonFeedback";
            this.toolStripButtonFeedback.Size = new Size(66, 44);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonFeedback.Click += new EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // textBoxTaskTitle
            // 
            this.textBoxTaskTitle.Location = new Point(173, 56);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new Size(278, 20);
            this.textBoxTaskTitle.TabIndex = 133;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 59);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 13);
            this.label1.TabIndex = 140;
            this.label1.Text = "Task Title";
            // 
            // radioButtonDirectoryChanged
            // 
            this.radioButtonDirectoryChanged.AutoSize = true;
            this.radioButtonDirectoryChanged.Location = new Point(6, 62);
            this.radioButtonDirectoryChanged.Name = "radioButtonDirectoryChanged";
            this.radioButtonDirectoryChanged.Size = new Size(177, 17);
            this.radioButtonDirectoryChanged.TabIndex = 30;
            this.radioButtonDirectoryChanged.TabStop = true;
            this.radioButtonDirectoryChanged.Text = "Directory changed since last run";
            this.radioButtonDirectoryChanged.UseVisualStyleBackColor = true;
            // 
            // DirectoryMonitor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(504, 378);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonTaskToRun);
            this.Controls.Add(this.buttonFilenameFilter);
            this.Controls.Add(this.comboBoxTaskToRun);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonDirectoryBrowse);
            this.Controls.Add(this.textBoxDirectory);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxFilenameFilter);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.textBoxTaskTitle);
            this.Controls.Add(this.label1);
            this.Name = "DirectoryMonitor";
            this.Text = "Directory Monitor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Controls must exist before their lists are filled, and the task list is loaded before
        /// the settings so the stored task name can match an existing entry.
        /// </summary>
        public DirectoryMonitor(String path, Form parentForm)
        {
            InitializeComponent();
            this.path = path;
            this.parentForm = parentForm;
            // Both operator lists hold the same entries in the same order, and the stored operator
            // text is later written back into these boxes.
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.EQUAL);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.NOT_EQUAL);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.GREATER);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.LESS);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.GREATER_THAN_OR_EQUAL);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.LESS_THAN_OR_EQUAL);

            comboBoxFileNumberComparisonCriteria.Items.Add(Choices.EQUAL);
            comboBoxFileNumberComparisonCriteria.Items.Add(Choices.NOT_EQUAL);
            comboBoxFileNumberComparisonCriteria.Items.Add(Choices.GREATER);
            comboBoxFileNumberComparisonCriteria.Items.Add(Choices.LESS);
            comboBoxFileNumberComparisonCriteria.Items.Add(Choices.GREATER_THAN_OR_EQUAL);
            comboBoxFileNumberComparisonCriteria.Items.Add(Choices.LESS_THAN_OR_EQUAL);

            loadTaskList();
            readSettings();
        }

        /// <summary>
        /// Adds only the file name of each task file, not its directory. If an entry fails, the
        /// exception is logged and the entries added so far remain.
        /// </summary>
        public void loadTaskList()
        {
            ArrayList fileArrayList = new ArrayList();
            try
            {
                fileArrayList = ReadData.TaskFiles;
                for (int i = 0; i < fileArrayList.Count; i++)
                {
                    FileInfo file = new FileInfo(fileArrayList[i].ToString());
                    comboBoxTaskToRun.Items.Add(file.Name);
                }
            }
            catch (Exception exp)
            {
                Log.debug(exp);
            }
        }

        private void readSettings()
        {
            try
            {
                // A non-empty path means an existing task: slots 1 to 8 of Task.PARAMETERS fill
                // the matching fields, and the title is read under its own key.
                if (path.Length > 0)
                {
                    textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                    textBoxDirectory.Text = ReadData.getPar(path, Task.PARAMETERS[1]);
                    textBoxFilenameFilter.Text = ReadData.getPar(path, Task.PARAMETERS[2]);
                    comboBoxTaskToRun.Text = ReadData.getPar(path, Task.PARAMETERS[3]);
                    // Any value other than the three recognised options, including an empty one,
                    // falls back to Directory exists, which is the same default that save writes.
                    String monitorOption = ReadData.getPar(path, Task.PARAMETERS[4]);
                    if (monitorOption.Equals(Choices.FILE_SIZE))
                    {
                        radioButtonFileSize.Checked = true;
                    }
                    else if (monitorOption.Equals(Choices.DIR_CHANGE))
                    {
                        radioButtonDirectoryChanged.Checked = true;
                    }
                    else if (monitorOption.Equals(Choices.FILE_TOTAL))
                    {
                        radioButtonFileNumber.Checked = true;
                    }
                    else
                    {
                        radioButtonDirectoryExists.Checked = true;
                    }
                    comboBoxFileSizeComparisonCriteria.Text = ReadData.getPar(path, Task.PARAMETERS[5]);
                    textBoxFileSizeValue.Text = ReadData.getPar(path, Task.PARAMETERS[6]);
                    comboBoxFileNumberComparisonCriteria.Text = ReadData.getPar(path, Task.PARAMETERS[7]);
                    textBoxFileNumberValue.Text = ReadData.getPar(path, Task.PARAMETERS[8]);
                }
                else
                {
                    // A new task starts as Directory exists, with size "equal 1000" and file count
                    // "equal 1" filled in for the other options.
                    radioButtonDirectoryExists.Checked = true;
                    comboBoxFileSizeComparisonCriteria.Text = Choices.EQUAL;
                    textBoxFileSizeValue.Text = "1000";
                    comboBoxFileNumberComparisonCriteria.Text = Choices.EQUAL;
                    textBoxFileNumberValue.Text = "1";
                }
            }
            catch (Exception exp)
            {
                // Fields that were filled before the failure keep their values, so the form can
                // stay partly loaded.
                Log.debug(exp);
                MessageBox.Show("Error occurred while reading settings: " + exp.Message);
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                ValidName valid = new ValidName();
                // The title is checked together with the path. On failure the validator's STATUS
                // text is shown and nothing is written.
                if (!valid.checkValidTitle(textBoxTaskTitle.Text, path))
                {
                    MessageBox.Show(valid.STATUS, "ERROR");
                    return;
                }
                NameValueCollection settings = new NameValueCollection();
                settings.Add("TASK_TITLE", textBoxTaskTitle.Text);
                settings.Add("TASK_TYPE", "DIRECTORY_MONITOR");
                // The title is stored twice, under TASK_TITLE and under PARAMETERS[0], while
                // readSettings reads it back only from TASK_TITLE.
                settings.Add(Task.PARAMETERS[0], textBoxTaskTitle.Text);
                settings.Add(Task.PARAMETERS[1], textBoxDirectory.Text);
                settings.Add(Task.PARAMETERS[2], textBoxFilenameFilter.Text);
                settings.Add(Task.PARAMETERS[3], comboBoxTaskToRun.Text);
                // Checks run in the order size, count, changed. With none of these checked, the
                // value stays DIR_EXISTS.
                String monitorOption = Choices.DIR_EXISTS;
                if (radioButtonFileSize.Checked)
                {
                    monitorOption = Choices.FILE_SIZE;
                }
                else if (radioButtonFileNumber.Checked)
                {
                    monitorOption = Choices.FILE_TOTAL;
                }
                else if (radioButtonDirectoryChanged.Checked)
                {
                    monitorOption = Choices.DIR_CHANGE;
                }
                settings.Add(Task.PARAMETERS[4], monitorOption);
                // Both comparison pairs are saved whatever option is chosen, so switching options
                // later keeps the earlier values.
                settings.Add(Task.PARAMETERS[5], comboBoxFileSizeComparisonCriteria.Text);
                settings.Add(Task.PARAMETERS[6], textBoxFileSizeValue.Text);
                settings.Add(Task.PARAMETERS[7], comboBoxFileNumberComparisonCriteria.Text);
                settings.Add(Task.PARAMETERS[8], textBoxFileNumberValue.Text);
                // Data is written before the tree refresh so the refresh sees the new task. The
                // form is disposed only after every step succeeds; an exception leaves it open
                // with its fields intact.
                WriteData.writeTaskData(path, settings);
                AutoStar.refreshTaskTreeAndTable();
                if (parentForm != null)
                {
                    TaskSequenceEditor tse = (TaskSequenceEditor)parentForm;
                    tse.addNewStep(textBoxTaskTitle.Text);
                }
                Dispose();
            }
            catch (Exception exp)
            {
                Log.debug(exp);
                MessageBox.Show("Error occurred while saving settings: " + exp.Message);
            }
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the monitor's topic from a help file given by a relative path.
            Help.ShowHelp(this, "help/fennovan.chm", "html/directorymonitor.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            Feedback dialog = new Feedback(this.Text);
            dialog.Show();
        }

        private void buttonDirectoryBrowse_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog, and the directory text changes only when the
            // user confirms with OK.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                textBoxDirectory.Text = fbd.SelectedPath;
            }
        }

        private void buttonFilenameFilter_Click(object sender, EventArgs e)
        {
            // The small button next to the filter field only shows help on filter syntax and does
            // not change the field.
            Help.ShowHelp(this, "help/fennovan.chm", "html/filenamefilter.htm");
        }

        private void buttonTaskToRun_Click(object sender, EventArgs e)
        {
            // Shows help for the task-to-run field and leaves the selection unchanged.
            Help.ShowHelp(this, "help/fennovan.chm", "html/tasktorunfield.htm");
        }
    }
}

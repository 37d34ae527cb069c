/*
 * Edits one file-monitor task. The constructor fills the fixed choice lists, puts the names of
 * existing task files into the task-to-run list, then loads the fields either from the task file
 * at path or from defaults when path is empty. Save checks the title, gathers every field into a
 * name-value collection keyed by TASK_TITLE, TASK_TYPE and Task.PARAMETERS[0] to [10], and writes
 * it to path. It then refreshes the task tree and, when a parent form was given, adds the task as
 * a step there before disposing the form.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;
using com.fennovan.gui;
using com.fennovan.gui.mods.script;
using com.fennovan.gui.utils;
using Calvero.Properties;

namespace com.fennovan.gui.mods.monitor
{
  
    /// <summary>
    /// A form to view/edit FileMonitor Task.
    /// </summary>
    public class FileMonitor : System.Windows.Forms.Form
    {

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// An empty string marks a new task: readSettings then fills defaults, and the save handler
        /// still writes to this value.
        /// </summary>
        private string path;//path to a Task file
        /// <summary>
        /// May be null; when set it must be a TaskSequenceEditor, because the save handler casts it
        /// to that type.
        /// </summary>
        private System.Windows.Forms.Form parentForm;

        public FileMonitor(string path, Form parentForm)
        {
            InitializeComponent();

            this.path = path;
            this.parentForm = parentForm;

            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.EQUAL);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.NOT_EQUAL);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.GREATER);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.LESS);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.GREATER_THAN_OR_EQUAL);
            comboBoxFileSizeComparisonCriteria.Items.Add(Choices.LESS_THAN_OR_EQUAL);

            comboBoxFileDateType.Items.Add(Choices.LAST_WRITE);
            comboBoxFileDateType.Items.Add(Choices.LAST_ACCESS);
            comboBoxFileDateType.Items.Add(Choices.CREATION_TIME);

            comboBoxFileDateComparisonCriteria.Items.Add(Choices.OLDER_THAN);
            comboBoxFileDateComparisonCriteria.Items.Add(Choices.NEWER_THAN);
            
            comboBoxFileDatePeriod.Items.Add(Choices.DAY);
            comboBoxFileDatePeriod.Items.Add(Choices.HOUR);
            comboBoxFileDatePeriod.Items.Add(Choices.MINUTE);

            // Choice lists and task names are filled first, then readSettings sets each control's
            // Text. With these editable combo boxes, that text need not match an item in the list.
            loadTaskList();
            readSettings();
        }


        /// <summary>
        /// loads the tasks list
        /// </summary>
        public void loadTaskList()
        {
            // If ReadData.TaskFiles throws, no names are added and the error is only logged, with
            // no message to the user.
            ArrayList taskFilesList = new ArrayList();

            try
            {
                taskFilesList = ReadData.TaskFiles;

                for (int i = 0; i < taskFilesList.Count; i++)
                {
                    // FileInfo is used only to strip the directory, so a path such as
                    // C:\tasks\backup.xml becomes backup.xml. The saved task-to-run value is
                    // therefore a bare file name.
                    FileInfo taskFile = new FileInfo(taskFilesList[i].ToString());
                    comboBoxTaskToRun.Items.Add(taskFile.Name);
                }

            }
            catch (Exception ex)
            {
                Log.debug(ex);
            }

        }


        /// <summary>
        /// loads the settings of Task 
        /// </summary>
        private void readSettings()
        {
            try
            {
                // A non-empty path means an existing task whose stored values replace every field.
                if (path.Length > 0)
                {
                    textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                    
                    // Slots 1 to 10 of Task.PARAMETERS must stay paired with the same controls as
                    // in the save handler, or values load into the wrong fields.
                    textBoxDirectory.Text = ReadData.getPar(path, Task.PARAMETERS[1]);
                    
                    textBoxFilenameFilter.Text = ReadData.getPar(path, Task.PARAMETERS[2]);
                    
                    comboBoxTaskToRun.Text = ReadData.getPar(path, Task.PARAMETERS[3]);
                    
                    // Any stored value other than FILE_EXISTS or FILE_SIZE, including an empty
                    // one, selects the file-date option.
                    string monitorOption = ReadData.getPar(path, Task.PARAMETERS[4]);
                    if (monitorOption.Equals(Choices.FILE_EXISTS))
                    {
                        radioButtonFileExists.Checked = true;
                    }
                    else if (monitorOption.Equals(Choices.FILE_SIZE))
                    {
                        radioButtonFileSize.Checked = true;
                    }
                    else
                    {
                        radioButtonFileDate.Checked = true;
                    }

                    comboBoxFileSizeComparisonCriteria.Text = ReadData.getPar(path, Task.PARAMETERS[5]);

                    textBoxFileSizeValue.Text = ReadData.getPar(path, Task.PARAMETERS[6]);
                    
                    comboBoxFileDateType.Text = ReadData.getPar(path, Task.PARAMETERS[7]);
                    
                    comboBoxFileDateComparisonCriteria.Text = ReadData.getPar(path, Task.PARAMETERS[8]);
                    
                    textBoxFileDateValue.Text = ReadData.getPar(path, Task.PARAMETERS[9]);

                    comboBoxFileDatePeriod.Text = ReadData.getPar(path, Task.PARAMETERS[10]);
                }
                else
                {
                    // New-task defaults: check that the file exists; size is equal to 1000; last
                    // write is older than 1 day.
                    radioButtonFileExists.Checked = true;
                    comboBoxFileSizeComparisonCriteria.Text = Choices.EQUAL;
                    textBoxFileSizeValue.Text = "1000";
                    comboBoxFileDateType.Text = Choices.LAST_WRITE;
                    comboBoxFileDateComparisonCriteria.Text = Choices.OLDER_THAN;
                    textBoxFileDateValue.Text = "1";
                    comboBoxFileDatePeriod.Text = Choices.DAY;
                }

            }
            catch (Exception ex)
            {
                Log.debug(ex);
                // A failure on one field stops the rest, so the later fields keep whatever they
                // held before.
                MessageBox.Show("Error occurred while reading settings: " + ex.Message);
            }
        }


        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                //Check for title
                ValidName validName = new ValidName();

                // The current path is passed with the title, and STATUS carries the message shown
                // when the check fails.
                if (!validName.checkValidTitle(textBoxTaskTitle.Text, path))
                {
                    MessageBox.Show(validName.STATUS, "ERROR");
                    return;
                }

                System.Collections.Specialized.NameValueCollection task = new System.Collections.Specialized.NameValueCollection();
            
                // The title is stored both under TASK_TITLE and under PARAMETERS[0], but
                // readSettings reads it back from TASK_TITLE only.
                task.Add("TASK_TITLE", textBoxTaskTitle.Text);
                task.Add("TASK_TYPE", "FILE_MONITOR");

                task.Add(Task.PARAMETERS[0], textBoxTaskTitle.Text);
                task.Add(Task.PARAMETERS[1], textBoxDirectory.Text);
                task.Add(Task.PARAMETERS[2], textBoxFilenameFilter.Text);
                task.Add(Task.PARAMETERS[3], comboBoxTaskToRun.Text);

                // Starts as FILE_EXISTS and is overridden only when the size or date button is
                // checked, mirroring the three-way choice in readSettings.
                string monitorOption = Choices.FILE_EXISTS;
                if (radioButtonFileSize.Checked)
                {
                    monitorOption = Choices.FILE_SIZE;
                }
                else if (radioButtonFileDate.Checked)
                {
                    monitorOption = Choices.FILE_DATE;
                }
                task.Add(Task.PARAMETERS[4], monitorOption);

                // Size and date settings are written whatever the chosen option, so values for the
                // inactive options are kept for later edits.
                task.Add(Task.PARAMETERS[5], comboBoxFileSizeComparisonCriteria.Text);
                
                task.Add(Task.PARAMETERS[6], textBoxFileSizeValue.Text);
                
                task.Add(Task.PARAMETERS[7], comboBoxFileDateType.Text);
                
                task.Add(Task.PARAMETERS[8], comboBoxFileDateComparisonCriteria.Text);
                
                task.Add(Task.PARAMETERS[9], textBoxFileDateValue.Text);

                task.Add(Task.PARAMETERS[10], comboBoxFileDatePeriod.Text);

                // The task is written before the tree and table refresh, so the refresh can show
                // the new or changed task.
                WriteData.writeTaskData(path, task);
                AutoStar.refreshTaskTreeAndTable();

                if (parentForm != null)
                {
                    //Let's add this task to the task sequence editor.
                    TaskSequenceEditor taskSequenceEditor = (TaskSequenceEditor)parentForm;
                    // The step is added by title, the same text just saved as TASK_TITLE.
                    taskSequenceEditor.addNewStep(textBoxTaskTitle.Text);
                }

                // Reached only on success, so after a rejected title or an error the form stays
                // open with its input intact.
                this.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are logged and also reported to the user, unlike loadTaskList, which only
                // logs.
                Log.debug(ex);
                MessageBox.Show("Error occurred while saving settings: " + ex.Message);
            }
        }


        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the compiled help file at the file-monitor page. The filter and task-to-run
            // buttons below open other pages of the same file.
            Help.ShowHelp(this, "help/fennovan.chm", "html/filemonitor.htm");
        }


        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            // The form's title is passed so the feedback window knows which screen it came from.
            Feedback form = new Feedback(this.Text);
            form.Show();
        }




        private void buttonDirectoryBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog directoryBrowser = new FolderBrowserDialog();
            // The directory text changes only when the dialog closes with OK; cancelling keeps the
            // typed value.
            if (directoryBrowser.ShowDialog() == DialogResult.OK)
            {
                textBoxDirectory.Text = directoryBrowser.SelectedPath;
            } 
        }

        private void buttonFilenameFilter_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help/fennovan.chm", "html/filenamefilter.htm");
        }

      
        private void buttonTaskToRun_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help/fennovan.chm", "html/tasktorunfield.htm");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-held components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonTaskToRun = new System.Windows.Forms.Button();
            this.buttonFilenameFilter = new System.Windows.Forms.Button();
            this.comboBoxTaskToRun = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonDirectoryBrowse = new System.Windows.Forms.Button();
            this.textBoxDirectory = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFilenameFilter = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.textBoxTaskTitle = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxFileDatePeriod = new System.Windows.Forms.ComboBox();
            this.textBoxFileDateValue = new System.Windows.Forms.TextBox();
            this.comboBoxFileDateComparisonCriteria = new System.Windows.Forms.ComboBox();
            this.textBoxFileSizeValue = new System.Windows.Forms.TextBox();
            this.radioButtonFileDate = new System.Windows.Forms.RadioButton();
            this.radioButtonFileSize = new System.Windows.Forms.RadioButton();
            this.radioButtonFileExists = new System.Windows.Forms.RadioButton();
            this.comboBoxFileDateType = new System.Windows.Forms.ComboBox();
            this.comboBoxFileSizeComparisonCriteria = new System.Windows.Forms.ComboBox();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonTaskToRun
            // 
            this.buttonTaskToRun.Image = global::Calvero.Properties.Resources.green16;
            this.buttonTaskToRun.Location = new System.Drawing.Point(396, 173);
            this.buttonTaskToRun.Name = "buttonTaskToRun";
            this.buttonTaskToRun.Size = new System.Drawing.Size(22, 22);
            this.buttonTaskToRun.TabIndex = 13;
            this.buttonTaskToRun.UseVisualStyleBackColor = true;
            this.buttonTaskToRun.Click += new System.EventHandler(this.buttonTaskToRun_Click);
            // 
            // buttonFilenameFilter
            // 
            this.buttonFilenameFilter.AutoSize = true;
            this.buttonFilenameFilter.Image = global::Calvero.Properties.Resources.green16;
            this.buttonFilenameFilter.Location = new System.Drawing.Point(396, 136);
            this.buttonFilenameFilter.Name = "buttonFilenameFilter";
            this.buttonFilenameFilter.Size = new System.Drawing.Size(22, 22);
            this.buttonFilenameFilter.TabIndex = 9;
            this.buttonFilenameFilter.UseVisualStyleBackColor = true;
            this.buttonFilenameFilter.Click += new System.EventHandler(this.buttonFilenameFilter_Click);
            // 
            // comboBoxTaskToRun
            // 
            this.comboBoxTaskToRun.FormattingEnabled = true;
            this.comboBoxTaskToRun.Location = new System.Drawing.Point(131, 175);
            this.comboBoxTaskToRun.Name = "comboBoxTaskToRun";
            this.comboBoxTaskToRun.Size = new System.Drawing.Size(259, 21);
            this.comboBoxTaskToRun.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 127;
            this.label4.Text = "Task to run";
            // 
            // buttonDirectoryBrowse
            // 
            this.buttonDirectoryBrowse.AutoSize = true;
            this.buttonDirectoryBrowse.Image = global::Calvero.Properties.Resources.dir24;
            this.buttonDirectoryBrowse.Location = new System.Drawing.Point(587, 95);
            this.buttonDirectoryBrowse.Name = "buttonDirectoryBrowse";
            this.buttonDirectoryBrowse.Size = new System.Drawing.Size(30, 30);
            this.buttonDirectoryBrowse.TabIndex = 5;
            this.buttonDirectoryBrowse.UseVisualStyleBackColor = true;
            this.buttonDirectoryBrowse.Click += new System.EventHandler(this.buttonDirectoryBrowse_Click);
            // 
            // textBoxDirectory
            // 
            this.textBoxDirectory.Location = new System.Drawing.Point(131, 101);
            this.textBoxDirectory.Name = "textBoxDirectory";
            this.textBoxDirectory.Size = new System.Drawing.Size(450, 20);
            this.textBoxDirectory.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 104);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(49, 13);
            this.label14.TabIndex = 123;
            this.label14.Text = "Directory";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 122;
            this.label3.Text = "Filename filter";
            // 
            // textBoxFilenameFilter
            // 
            this.textBoxFilenameFilter.Location = new System.Drawing.Point(131, 138);
            this.textBoxFilenameFilter.Name = "textBoxFilenameFilter";
            this.textBoxFilenameFilter.Size = new System.Drawing.Size(259, 20);
            this.textBoxFilenameFilter.TabIndex = 7;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(629, 47);
            this.toolStrip1.TabIndex = 118;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = global::Calvero.Properties.Resources.save24;
            this.toolStripButtonSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(40, 44);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.Image = global::Calvero.Properties.Resources.help24;
            this.toolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(37, 44);
            this.toolStripButtonHelp.Text = "Help";
            this.toolStripButtonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            // 
            // toolStripButtonFeedback
            // 
            this.toolStripButtonFeedback.Image = global::Calvero.Properties.Resources.speaker24;
            this.toolStripButtonFeedback.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonFeedback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFeedback.Name = "toolStripButtonFeedback";
            this.toolStripButtonFeedback.Size = new System.Drawing.Size(66, 44);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonFeedback.Click += new System.EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // textBoxTaskTitle
            // 
            this.textBoxTaskTitle.Location = new System.Drawing.Point(131, 64);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new System.Drawing.Size(259, 20);
            this.textBoxTaskTitle.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 116;
            this.label1.Text = "Task Title";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxFileDatePeriod);
            this.groupBox1.Controls.Add(this.textBoxFileDateValue);
            this.groupBox1.Controls.Add(this.comboBoxFileDateComparisonCriteria);
            this.groupBox1.Controls.Add(this.textBoxFileSizeValue);
            this.groupBox1.Controls.Add(this.radioButtonFileDate);
            this.groupBox1.Controls.Add(this.radioButtonFileSize);
            this.groupBox1.Controls.Add(this.radioButtonFileExists);
            this.groupBox1.Controls.Add(this.comboBoxFileDateType);
            this.groupBox1.Controls.Add(this.comboBoxFileSizeComparisonCriteria);
            this.groupBox1.Location = new System.Drawing.Point(12, 215);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(605, 145);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Monitoring Option";
            // 
            // comboBoxFileDatePeriod
            // 
            this.comboBoxFileDatePeriod.FormattingEnabled = true;
            this.comboBoxFileDatePeriod.Location = new System.Drawing.Point(479, 103);
            this.comboBoxFileDatePeriod.Name = "comboBoxFileDatePeriod";
            this.comboBoxFileDatePeriod.Size = new System.Drawing.Size(114, 21);
            this.comboBoxFileDatePeriod.TabIndex = 31;
            // 
            // textBoxFileDateValue
            // 
            this.textBoxFileDateValue.Location = new System.Drawing.Point(384, 103);
            this.textBoxFileDateValue.Name = "textBoxFileDateValue";
            this.textBoxFileDateValue.Size = new System.Drawing.Size(89, 20);
            this.textBoxFileDateValue.TabIndex = 29;
            // 
            // comboBoxFileDateComparisonCriteria
            // 
            this.comboBoxFileDateComparisonCriteria.FormattingEnabled = true;
            this.comboBoxFileDateComparisonCriteria.Location = new System.Drawing.Point(264, 103);
            this.comboBoxFileDateComparisonCriteria.Name = "comboBoxFileDateComparisonCriteria";
            this.comboBoxFileDateComparisonCriteria.Size = new System.Drawing.Size(114, 21);
            this.comboBoxFileDateComparisonCriteria.TabIndex = 27;
            // 
            // textBoxFileSizeValue
            // 
            this.textBoxFileSizeValue.Location = new System.Drawing.Point(264, 65);
            this.textBoxFileSizeValue.Name = "textBoxFileSizeValue";
            this.textBoxFileSizeValue.Size = new System.Drawing.Size(114, 20);
            this.textBoxFileSizeValue.TabIndex = 21;
            // 
            // radioButtonFileDate
            // 
            this.radioButtonFileDate.AutoSize = true;
            this.radioButtonFileDate.Location = new System.Drawing.Point(6, 104);
            this.radioButtonFileDate.Name = "radioButtonFileDate";
            this.radioButtonFileDate.Size = new System.Drawing.Size(65, 17);
            this.radioButtonFileDate.TabIndex = 23;
            this.radioButtonFileDate.TabStop = true;
            this.radioButtonFileDate.Text = "File date";
            this.radioButtonFileDate.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileSize
            // 
            this.radioButtonFileSize.AutoSize = true;
            this.radioButtonFileSize.Location = new System.Drawing.Point(6, 66);
            this.radioButtonFileSize.Name = "radioButtonFileSize";
            this.radioButtonFileSize.Size = new System.Drawing.Size(96, 17);
            this.radioButtonFileSize.TabIndex = 17;
            this.radioButtonFileSize.TabStop = true;
            this.radioButtonFileSize.Text = "File size (bytes)";
            this.radioButtonFileSize.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileExists
            // 
            this.radioButtonFileExists.AutoSize = true;
            this.radioButtonFileExists.Location = new System.Drawing.Point(6, 28);
            this.radioButtonFileExists.Name = "radioButtonFileExists";
            this.radioButtonFileExists.Size = new System.Drawing.Size(81, 17);
            this.radioButtonFileExists.TabIndex = 15;
            this.radioButtonFileExists.TabStop = true;
            this.radioButtonFileExists.Text = "File(s) exists";
            this.radioButtonFileExists.UseVisualStyleBackColor = true;
            // 
            // comboBoxFileDateType
            // 
            this.comboBoxFileDateType.FormattingEnabled = true;
            this.comboBoxFileDateType.Location = new System.Drawing.Point(116, 103);
            this.comboBoxFileDateType.Name = "comboBoxFileDateType";
            this.comboBoxFileDateType.Size = new System.Drawing.Size(142, 21);
            this.comboBoxFileDateType.TabIndex = 25;
            // 
            // comboBoxFileSizeComparisonCriteria
            // 
            this.comboBoxFileSizeComparisonCriteria.FormattingEnabled = true;
            this.comboBoxFileSizeComparisonCriteria.Location = new System.Drawing.Point(116, 65);
            this.comboBoxFileSizeComparisonCriteria.Name = "comboBoxFileSizeComparisonCriteria";
            this.comboBoxFileSizeComparisonCriteria.Size = new System.Drawing.Size(142, 21);
            this.comboBoxFileSizeComparisonCriteria.TabIndex = 19;
            // 
            // FileMonitor
            // 
            this.ClientSize = new System.Drawing.Size(629, 372);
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
            this.Name = "FileMonitor";
            this.Text = "File Monitor";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The controls below are created and laid out in InitializeComponent; the choice lists are
        /// filled in the constructor.
        /// </summary>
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
        private GroupBox groupBox1;
        private RadioButton radioButtonFileDate;
        private RadioButton radioButtonFileSize;
        private RadioButton radioButtonFileExists;
        private ComboBox comboBoxFileDateType;
        private ComboBox comboBoxFileSizeComparisonCriteria;
        private TextBox textBoxFileSizeValue;
        private ComboBox comboBoxFileDatePeriod;
        private TextBox textBoxFileDateValue;
        private ComboBox comboBoxFileDateComparisonCriteria;
    }
}

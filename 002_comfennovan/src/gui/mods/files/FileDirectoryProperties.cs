/*
 * Edits a file-or-directory properties task step: a title, a path, one of three options (get
 * properties, set timestamp, set attributes), a timestamp kind and value, and a set of file
 * attribute names. The constructor fills the timestamp-kind combo from Choices and the attribute
 * list from twelve FileAttributes names before readSettings, so stored selections can be matched
 * against existing items. The option is stored as one of the three public strings and the
 * attributes as a comma-separated list of enum names. Save validates the title, writes all values
 * under Task.PARAMETERS[0..5], refreshes through AutoStar, passes the title to a parent
 * TaskSequenceEditor if any, then disposes the form.
 */
namespace com.fennovan.gui.mods.files {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using com.fennovan.engine.core;
    using com.fennovan.engine.utils;
    using com.fennovan.gui.utils;
    using System.Collections.Specialized;
    using System.Collections;
    using com.fennovan.engine.mods.log;
    using com.fennovan.gui.mods.script;
    using System.IO;

    public class FileDirectoryProperties : Form {
        /// <summary>
        /// These exact strings are written to PARAMETERS[2] and compared with Equals on load, so
        /// any change in case or spacing makes older stored steps load as Set Attributes.
        /// </summary>
        public static String GET_PROPERTIES = "get properties";
        public static String SET_TIMESTAMP = "set timestamp";
        public static String SET_ATTRIBUTES = "set attributes";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonFileBrowse;
        private System.Windows.Forms.TextBox textBoxFilepath;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripButton toolStripButtonFeedback;
        private System.Windows.Forms.TextBox textBoxTaskTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxTimestamp;
        private System.Windows.Forms.RadioButton radioButtonSetAttributes;
        private System.Windows.Forms.RadioButton radioButtonSetTimestamp;
        private System.Windows.Forms.RadioButton radioButtonGetProperties;
        private System.Windows.Forms.ComboBox comboBoxTimestampType;

        /// <summary>
        /// Allows several attributes to be selected at once (MultiExtended).
        /// </summary>
        private System.Windows.Forms.ListBox listBoxAttributes;
        /// <summary>
        /// Empty string means a new step, which gets the defaults in readSettings.
        /// </summary>
        private String path;
        /// <summary>
        /// When not null, it must be a TaskSequenceEditor because Save casts it.
        /// </summary>
        private Form parentForm;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonFileBrowse = new System.Windows.Forms.Button();
            this.textBoxFilepath = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.textBoxTaskTitle = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBoxAttributes = new System.Windows.Forms.ListBox();
            this.textBoxTimestamp = new System.Windows.Forms.TextBox();
            this.radioButtonSetAttributes = new System.Windows.Forms.RadioButton();
            this.radioButtonSetTimestamp = new System.Windows.Forms.RadioButton();
            this.radioButtonGetProperties = new System.Windows.Forms.RadioButton();
            this.comboBoxTimestampType = new System.Windows.Forms.ComboBox();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFileBrowse
            // 
            this.buttonFileBrowse.AutoSize = true;
            this.buttonFileBrowse.Image = global::Calvero.Properties.Resources.log_out24;
            this.buttonFileBrowse.Location = new System.Drawing.Point(518, 92);
            this.buttonFileBrowse.Name = "buttonFileBrowse";
            this.buttonFileBrowse.Size = new System.Drawing.Size(30, 30);
            this.buttonFileBrowse.TabIndex = 138;
            this.buttonFileBrowse.UseVisualStyleBackColor = true;
            this.buttonFileBrowse.Click += new System.EventHandler(this.buttonFileBrowse_Click);
            // 
            // textBoxFilepath
            // 
            this.textBoxFilepath.Location = new System.Drawing.Point(126, 98);
            this.textBoxFilepath.Name = "textBoxFilepath";
            this.textBoxFilepath.Size = new System.Drawing.Size(389, 20);
            this.textBoxFilepath.TabIndex = 137;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(11, 101);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(102, 13);
            this.label14.TabIndex = 141;
            this.label14.Text = "File or directory path";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(560, 47);
            this.toolStrip1.TabIndex = 140;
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
            this.textBoxTaskTitle.Location = new System.Drawing.Point(126, 64);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new System.Drawing.Size(174, 20);
            this.textBoxTaskTitle.TabIndex = 136;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 139;
            this.label1.Text = "Task Title";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBoxAttributes);
            this.groupBox1.Controls.Add(this.textBoxTimestamp);
            this.groupBox1.Controls.Add(this.radioButtonSetAttributes);
            this.groupBox1.Controls.Add(this.radioButtonSetTimestamp);
            this.groupBox1.Controls.Add(this.radioButtonGetProperties);
            this.groupBox1.Controls.Add(this.comboBoxTimestampType);
            this.groupBox1.Location = new System.Drawing.Point(14, 137);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(534, 289);
            this.groupBox1.TabIndex = 142;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Option";
            // 
            // listBoxAttributes
            // 
            this.listBoxAttributes.FormattingEnabled = true;
            this.listBoxAttributes.Location = new System.Drawing.Point(112, 108);
            this.listBoxAttributes.Name = "listBoxAttributes";
            this.listBoxAttributes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxAttributes.Size = new System.Drawing.Size(389, 173);
            this.listBoxAttributes.TabIndex = 112;
            // 
            // textBoxTimestamp
            // 
            this.textBoxTimestamp.Location = new System.Drawing.Point(292, 68);
            this.textBoxTimestamp.Name = "textBoxTimestamp";
            this.textBoxTimestamp.Size = new System.Drawing.Size(209, 20);
            this.textBoxTimestamp.TabIndex = 29;
            // 
            // radioButtonSetAttributes
            // 
            this.radioButtonSetAttributes.AutoSize = true;
            this.radioButtonSetAttributes.Location = new System.Drawing.Point(6, 108);
            this.radioButtonSetAttributes.Name = "radioButtonSetAttributes";
            this.radioButtonSetAttributes.Size = new System.Drawing.Size(88, 17);
            this.radioButtonSetAttributes.TabIndex = 28;
            this.radioButtonSetAttributes.TabStop = true;
            this.radioButtonSetAttributes.Text = "Set Attributes";
            this.radioButtonSetAttributes.UseVisualStyleBackColor = true;
            // 
            // radioButtonSetTimestamp
            // 
            this.radioButtonSetTimestamp.AutoSize = true;
            this.radioButtonSetTimestamp.Location = new System.Drawing.Point(6, 68);
            this.radioButtonSetTimestamp.Name = "radioButtonSetTimestamp";
            this.radioButtonSetTimestamp.Size = new System.Drawing.Size(91, 17);
            this.radioButtonSetTimestamp.TabIndex = 27;
            this.radioButtonSetTimestamp.TabStop = true;
            this.radioButtonSetTimestamp.Text = "Set timestamp";
            this.radioButtonSetTimestamp.UseVisualStyleBackColor = true;
            // 
            // radioButtonGetProperties
            // 
            this.radioButtonGetProperties.AutoSize = true;
            this.radioButtonGetProperties.Location = new System.Drawing.Point(6, 28);
            this.radioButtonGetProperties.Name = "radioButtonGetProperties";
            this.radioButtonGetProperties.Size = new System.Drawing.Size(91, 17);
            this.radioButtonGetProperties.TabIndex = 26;
            this.radioButtonGetProperties.TabStop = true;
            this.radioButtonGetProperties.Text = "Get properties";
            this.radioButtonGetProperties.UseVisualStyleBackColor = true;
            // 
            // comboBoxTimestampType
            // 
            this.comboBoxTimestampType.FormattingEnabled = true;
            this.comboBoxTimestampType.Location = new System.Drawing.Point(112, 68);
            this.comboBoxTimestampType.Name = "comboBoxTimestampType";
            this.comboBoxTimestampType.Size = new System.Drawing.Size(174, 21);
            this.comboBoxTimestampType.TabIndex = 23;
            // 
            // FileDirectoryProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 436);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonFileBrowse);
            this.Controls.Add(this.textBoxFilepath);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.textBoxTaskTitle);
            this.Controls.Add(this.label1);
            this.Name = "FileDirectoryProperties";
            this.Text = "File or directory properties";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public FileDirectoryProperties(String path, Form parentForm) {
            InitializeComponent();
            this.path = path;
            this.parentForm = parentForm;
            // Order matters: index 0 (LAST_WRITE) is what the defaults select.
            comboBoxTimestampType.Items.Add(Choices.LAST_WRITE);
            comboBoxTimestampType.Items.Add(Choices.LAST_ACCESS);
            comboBoxTimestampType.Items.Add(Choices.CREATION_TIME);

            // Items are enum names such as "ReadOnly"; Save joins these same strings and
            // readSettings compares against them, so they must be in place before readSettings
            // runs.
            listBoxAttributes.Items.Add(FileAttributes.Archive.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Compressed.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Device.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Directory.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Encrypted.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Hidden.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Normal.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Offline.ToString());
            listBoxAttributes.Items.Add(FileAttributes.ReadOnly.ToString());
            listBoxAttributes.Items.Add(FileAttributes.SparseFile.ToString());
            listBoxAttributes.Items.Add(FileAttributes.System.ToString());
            listBoxAttributes.Items.Add(FileAttributes.Temporary.ToString());
            readSettings();
        }

        private void readSettings() {
            try {
                if (path.Length > 0) { // Read stored settings if any
                    textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                    textBoxFilepath.Text = ReadData.getPar(path, Task.PARAMETERS[1]);
                    String stepOption = ReadData.getPar(path, Task.PARAMETERS[2]);
                    // Any stored option other than the first two strings, including an empty one,
                    // selects Set Attributes.
                    if (stepOption.Equals(GET_PROPERTIES)) radioButtonGetProperties.Checked = true;
                    else if (stepOption.Equals(SET_TIMESTAMP)) radioButtonSetTimestamp.Checked = true;
                    else radioButtonSetAttributes.Checked = true;
                    // Assigned as text rather than as a selection, so a stored value that is not
                    // among the items still shows.
                    comboBoxTimestampType.Text = ReadData.getPar(path, Task.PARAMETERS[3]);
                    textBoxTimestamp.Text = ReadData.getPar(path, Task.PARAMETERS[4]);
                    String existingAttributesStr = ReadData.getPar(path, Task.PARAMETERS[5]);
                    // Save ends the list with a comma, for example "Hidden,ReadOnly,"; an empty
                    // trailing token, if one is returned, matches no item.
                    ArrayList existingAttributes = UtilityMethods.getTokens(existingAttributesStr, ",");
                    // Each list item is selected when any token equals its text exactly; unknown
                    // tokens are ignored and duplicates only reselect the same item.
                    for(int i = 0; i < listBoxAttributes.Items.Count; i++) {
                        for(int j = 0; j < existingAttributes.Count; j++) {
                            if (existingAttributes[j].ToString().Equals(listBoxAttributes.Items[i].ToString())) {
                                listBoxAttributes.SetSelected(i, true);
                            }
                        }
                    }
                }
                else { // Read default settings
                    // Defaults: Get properties, the first timestamp kind and the first attribute
                    // (Archive).
                    radioButtonGetProperties.Checked = true;
                    comboBoxTimestampType.SelectedIndex = 0;
                    listBoxAttributes.SelectedIndex = 0;
                }
            }
            catch(Exception ex) {
                Log.debug(ex);
                MessageBox.Show("Error occurred while reading settings: " + ex.Message);
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e) {
            try {
                ValidName validName = new ValidName();
                if (validName.checkValidTitle(textBoxTaskTitle.Text, path) == false) {
                    MessageBox.Show(validName.STATUS, "ERROR");
                    return;
                }
                NameValueCollection taskNameValues = new NameValueCollection();
                taskNameValues.Add("TASK_TITLE", textBoxTaskTitle.Text);
                taskNameValues.Add("TASK_TYPE", "FILE_DIRECTORY_PROPERTIES");
                taskNameValues.Add(Task.PARAMETERS[0], textBoxTaskTitle.Text);
                taskNameValues.Add(Task.PARAMETERS[1], textBoxFilepath.Text);
                // Falls back to Get properties whenever neither of the other two radios is
                // checked, including when none is.
                String stepOption = GET_PROPERTIES;
                if (radioButtonSetTimestamp.Checked) stepOption = SET_TIMESTAMP;
                else if (radioButtonSetAttributes.Checked) stepOption = SET_ATTRIBUTES;
                taskNameValues.Add(Task.PARAMETERS[2], stepOption);
                // Timestamp kind and value are saved whatever option is chosen, so switching
                // options later keeps them.
                taskNameValues.Add(Task.PARAMETERS[3], comboBoxTimestampType.Text);
                taskNameValues.Add(Task.PARAMETERS[4], textBoxTimestamp.Text);
                String attributesValue = "";
                // Each selected name is followed by a comma: Hidden and ReadOnly give
                // "Hidden,ReadOnly,", and no selection gives an empty string.
                for (int i = 0; i <= listBoxAttributes.SelectedItems.Count - 1; i++) {
                    attributesValue += listBoxAttributes.SelectedItems[i].ToString() + ",";
                }
                taskNameValues.Add(Task.PARAMETERS[5], attributesValue);

                // Written before the refresh and before the editor call so both see the saved
                // step; an exception skips Dispose and keeps the form open.
                WriteData.writeTaskData(path, taskNameValues);
                AutoStar.refreshTaskTreeAndTable();
                if (parentForm != null) {
                    TaskSequenceEditor taskSequenceEditor = (TaskSequenceEditor)parentForm;
                    taskSequenceEditor.addNewStep(textBoxTaskTitle.Text);
                }
                this.Dispose();
            }
            catch(Exception ex) {
                Log.debug(ex);
                MessageBox.Show("Error occurred while saving settings: " + ex.Message);
            }
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e) {
            // Same help file as the other task dialogs, opened at this dialog's own topic page.
            Help.ShowHelp(this, "help/fennovan.chm", "html/fileproperties.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e) {
            new Feedback(this.Text).Show();
        }

        private void buttonFileBrowse_Click(object sender, EventArgs e) {
            // The dialog picks files only, so a directory path has to be typed into the box.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                textBoxFilepath.Text = openFileDialog1.FileName;
            }
        }
    }
}

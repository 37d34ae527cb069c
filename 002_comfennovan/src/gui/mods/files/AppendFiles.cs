/*
 * Edits the settings of an append-files task step: a title plus a target ("Append To") and a
 * source ("Append From") file path. The constructor builds the controls, stores the settings path
 * and optional parent form, then loads any stored values. Save validates the title, writes the
 * title, a fixed task type and both paths under Task.PARAMETERS[0..2], refreshes through AutoStar,
 * passes the title to a parent TaskSequenceEditor if one was given, and disposes the form. The
 * browse buttons only fill the text boxes; nothing is written until Save.
 */
namespace com.fennovan.gui.mods.files {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using com.fennovan.engine.core;
    using com.fennovan.engine.utils;
    using com.fennovan.gui.utils;
    using System.Collections.Specialized;
    using com.fennovan.engine.mods.log;
    using com.fennovan.gui.mods.script;

    public class AppendFiles : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonAppendToFileBrowse;
        private System.Windows.Forms.TextBox textBoxAppendToFilepath;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripButton toolStripButtonFeedback;
        private System.Windows.Forms.TextBox textBoxTaskTitle;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Settings location handed to ReadData and WriteData; an empty string means a new step
        /// with nothing stored yet.
        /// </summary>
        private String path;
        /// <summary>
        /// May be null; when set, Save casts it to TaskSequenceEditor, so only that form type works
        /// here.
        /// </summary>
        private Form parentForm;

        private System.Windows.Forms.Button buttonAppendFromFileBrowse;
        private System.Windows.Forms.TextBox textBoxAppendFromFilepath;
        private System.Windows.Forms.Label label2;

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
            this.buttonAppendToFileBrowse = new System.Windows.Forms.Button();
            this.textBoxAppendToFilepath = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.textBoxTaskTitle = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonAppendFromFileBrowse = new System.Windows.Forms.Button();
            this.textBoxAppendFromFilepath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAppendToFileBrowse
            // 
            this.buttonAppendToFileBrowse.AutoSize = true;
            this.buttonAppendToFileBrowse.Image = global::Calvero.Properties.Resources.log_out24;
            this.buttonAppendToFileBrowse.Location = new System.Drawing.Point(532, 84);
            this.buttonAppendToFileBrowse.Name = "buttonAppendToFileBrowse";
            this.buttonAppendToFileBrowse.Size = new System.Drawing.Size(30, 30);
            this.buttonAppendToFileBrowse.TabIndex = 141;
            this.buttonAppendToFileBrowse.UseVisualStyleBackColor = true;
            this.buttonAppendToFileBrowse.Click += new System.EventHandler(this.buttonAppendToFileBrowse_Click);
            // 
            // textBoxAppendToFilepath
            // 
            this.textBoxAppendToFilepath.Location = new System.Drawing.Point(82, 90);
            this.textBoxAppendToFilepath.Name = "textBoxAppendToFilepath";
            this.textBoxAppendToFilepath.Size = new System.Drawing.Size(444, 20);
            this.textBoxAppendToFilepath.TabIndex = 140;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 93);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(60, 13);
            this.label14.TabIndex = 144;
            this.label14.Text = "Append To";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(570, 47);
            this.toolStrip1.TabIndex = 143;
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
            this.textBoxTaskTitle.Location = new System.Drawing.Point(82, 56);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new System.Drawing.Size(187, 20);
            this.textBoxTaskTitle.TabIndex = 139;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 142;
            this.label1.Text = "Task Title";
            // 
            // buttonAppendFromFileBrowse
            // 
            this.buttonAppendFromFileBrowse.AutoSize = true;
            this.buttonAppendFromFileBrowse.Image = global::Calvero.Properties.Resources.log_out24;
            this.buttonAppendFromFileBrowse.Location = new System.Drawing.Point(532, 120);
            this.buttonAppendFromFileBrowse.Name = "buttonAppendFromFileBrowse";
            this.buttonAppendFromFileBrowse.Size = new System.Drawing.Size(30, 30);
            this.buttonAppendFromFileBrowse.TabIndex = 149;
            this.buttonAppendFromFileBrowse.UseVisualStyleBackColor = true;
            this.buttonAppendFromFileBrowse.Click += new System.EventHandler(this.buttonAppendFromFileBrowse_Click);
            // 
            // textBoxAppendFromFilepath
            // 
            this.textBoxAppendFromFilepath.Location = new System.Drawing.Point(82, 126);
            this.textBoxAppendFromFilepath.Name = "textBoxAppendFromFilepath";
            this.textBoxAppendFromFilepath.Size = new System.Drawing.Size(444, 20);
            this.textBoxAppendFromFilepath.TabIndex = 148;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 129);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 150;
            this.label2.Text = "Append From";
            // 
            // AppendFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 164);
            this.Controls.Add(this.buttonAppendFromFileBrowse);
            this.Controls.Add(this.textBoxAppendFromFilepath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonAppendToFileBrowse);
            this.Controls.Add(this.textBoxAppendToFilepath);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.textBoxTaskTitle);
            this.Controls.Add(this.label1);
            this.Name = "AppendFiles";
            this.Text = "Append Files";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public AppendFiles(String path, Form parentForm) {
            // Must run before readSettings, which writes into the text boxes created here.
            InitializeComponent();
            this.path = path;
            this.parentForm = parentForm;
            readSettings();
        }

        private void readSettings() {
            try {
                // With an empty path all three boxes stay blank.
                if (path.Length > 0) { // Read stored settings if any
                    textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                    // Slot 1 is the target and slot 2 the source, matching the keys Save writes;
                    // slot 0 holds a copy of the title.
                    textBoxAppendToFilepath.Text = ReadData.getPar(path, Task.PARAMETERS[1]);
                    textBoxAppendFromFilepath.Text = ReadData.getPar(path, Task.PARAMETERS[2]);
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
                // On failure the message from ValidName.STATUS is shown and nothing is written.
                if (validName.checkValidTitle(textBoxTaskTitle.Text, path) == false) {
                    MessageBox.Show(validName.STATUS, "ERROR");
                    return;
                }
                NameValueCollection taskNameValues = new NameValueCollection();
                taskNameValues.Add("TASK_TITLE", textBoxTaskTitle.Text);
                // The title is stored twice, under TASK_TITLE and under PARAMETERS[0].
                taskNameValues.Add("TASK_TYPE", "APPEND_FILES");
                taskNameValues.Add(Task.PARAMETERS[0], textBoxTaskTitle.Text);
                taskNameValues.Add(Task.PARAMETERS[1], textBoxAppendToFilepath.Text);
                taskNameValues.Add(Task.PARAMETERS[2], textBoxAppendFromFilepath.Text);

                // Writing first means the refreshed tree and the parent editor see the new step;
                // if any call throws, Dispose is skipped and the form stays open with the user's
                // entries.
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
            Help.ShowHelp(this, "help/fennovan.chm", "html/appendfiles.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e) {
            new Feedback(this.Text).Show();
        }

        private void buttonAppendToFileBrowse_Click(object sender, EventArgs e) {
            // Cancelling the dialog leaves the current text unchanged.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                textBoxAppendToFilepath.Text = openFileDialog1.FileName;
            }
        }

        private void buttonAppendFromFileBrowse_Click(object sender, EventArgs e) {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                textBoxAppendFromFilepath.Text = openFileDialog1.FileName;
            }
        }
    }
}

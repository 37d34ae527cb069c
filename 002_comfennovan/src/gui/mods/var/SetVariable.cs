/*
 * Edits one task of type VARIABLES_SET through a form holding a title, a variable name and a
 * value. The constructor builds the controls and, when the path is not empty, fills them from the
 * parameters stored under that path. Save checks the title with ValidName and writes all fields
 * under the same path. It then refreshes the task tree and table and, when a parent form was
 * given, adds the title to it as a step before disposing itself. Help and Feedback open a help
 * page and a feedback window.
 */
using System;
using System.Windows.Forms;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;
using com.fennovan.engine.core;
using com.fennovan.gui.utils;
using System.Collections.Specialized;
using com.fennovan.gui.mods.script;

namespace com.fennovan.gui.mods.var
{
    public class SetVariable:Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBoxValue;
        private ComboBox comboBoxVariable;
        private Label label2;
        private Label label1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;
        private TextBox textBoxTaskTitle;
        private Label label3;
        /// <summary>
        /// Where the task's data is stored: readSettings reads from it, and save passes it to both
        /// the title check and the write. An empty string means nothing is read.
        /// </summary>
        private string path;
        /// <summary>
        /// Either null or a TaskSequenceEditor, because save casts it without checking its type.
        /// </summary>
        private Form parentForm;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxValue = new TextBox();
            this.comboBoxVariable = new ComboBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonSave = new ToolStripButton();
            this.toolStripButtonHelp = new ToolStripButton();
            this.toolStripButtonFeedback = new ToolStripButton();
            this.textBoxTaskTitle = new TextBox();
            this.label3 = new Label();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxValue
            // 
            this.textBoxValue.Location = new System.Drawing.Point(73, 139);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(258, 20);
            this.textBoxValue.TabIndex = 9;
            // 
            // comboBoxVariable
            // 
            this.comboBoxVariable.FormattingEnabled = true;
            this.comboBoxVariable.Location = new System.Drawing.Point(73, 100);
            this.comboBoxVariable.Name = "comboBoxVariable";
            this.comboBoxVariable.Size = new System.Drawing.Size(258, 21);
            this.comboBoxVariable.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Value";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Variable";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(361, 47);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = Calvero.Properties.Resources.save24;
            this.toolStripButtonSave.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(40, 44);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonSave.Click += new EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.Image = Calvero.Properties.Resources.help24;
            this.toolStripButtonHelp.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(37, 44);
            this.toolStripButtonHelp.Text = "Help";
            this.toolStripButtonHelp.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonHelp.Click += new EventHandler(this.toolStripButtonHelp_Click);
            // 
            // toolStripButtonFeedback
            // 
            this.toolStripButtonFeedback.Image = Calvero.Properties.Resources.speaker24;
            this.toolStripButtonFeedback.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonFeedback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFeedback.Name = "toolStripButtonFeedback";
            this.toolStripButtonFeedback.Size = new System.Drawing.Size(66, 44);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonFeedback.Click += new EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // textBoxTaskTitle
            // 
            this.textBoxTaskTitle.Location = new System.Drawing.Point(73, 61);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new System.Drawing.Size(258, 20);
            this.textBoxTaskTitle.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Task Title";
            // 
            // SetVariable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 172);
            this.Controls.Add(this.textBoxTaskTitle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.comboBoxVariable);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SetVariable";
            this.Text = "Set Variable Value";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SetVariable(string path, Form parentForm)
        {
            InitializeComponent();
            this.path = path;
            this.parentForm = parentForm;
            // Must run after InitializeComponent, because it writes into the controls that call
            // creates.
            this.readSettings();
        }

        private void readSettings()
        {
            // An empty path leaves all three fields blank. A null path throws here, because Length
            // is read without a check.
            if (path.Length > 0)
            {
                this.textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                this.comboBoxVariable.Text = ReadData.getPar(path, Task.PARAMETERS[1]);
                this.textBoxValue.Text = ReadData.getPar(path, Task.PARAMETERS[2]);
            }
        }

        #region private members
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                ValidName validname = new ValidName();
                // On failure, STATUS holds the message shown, nothing is written and the form
                // stays open.
                if (!validname.checkValidTitle(this.textBoxTaskTitle.Text, this.path))
                {
                    MessageBox.Show(validname.STATUS, "ERROR");
                    return;
                }
                NameValueCollection nv = new NameValueCollection();
                nv.Add("TASK_TITLE", this.textBoxTaskTitle.Text);
                nv.Add("TASK_TYPE", "VARIABLES_SET");
                // The title is stored twice, under TASK_TITLE and as the first entry of
                // Task.PARAMETERS. The variable and value go in the second and third entries, the
                // same slots readSettings reads back.
                nv.Add(Task.PARAMETERS[0], this.textBoxTaskTitle.Text);
                nv.Add(Task.PARAMETERS[1], this.comboBoxVariable.Text);
                nv.Add(Task.PARAMETERS[2], this.textBoxValue.Text);
                WriteData.writeTaskData(path, nv);
                AutoStar.refreshTaskTreeAndTable();
                if (parentForm != null)
                {
                    // A parent of any other type throws here, after the data is already written;
                    // the catch below reports it and the form is not disposed.
                    TaskSequenceEditor taskSequenceEditor = (TaskSequenceEditor)parentForm;
                    taskSequenceEditor.addNewStep(this.textBoxTaskTitle.Text);
                }
                this.Dispose();
            }
            catch (Exception er)
            {
                Log.debug(er);
                MessageBox.Show("Error occurred while saving settings: " + er.Message);
            }
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help/fennovan.chm", "html/setvariables.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            Feedback feedback = new Feedback(this.Text);
            feedback.Show();
        }
        #endregion
    }
}

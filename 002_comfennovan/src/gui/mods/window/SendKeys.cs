/*
 * A Windows Forms dialog for creating or editing a send-keys task stored under a path. The
 * constructor builds the controls and then, if the path is non-empty, loads the task title and the
 * keystroke parameter into the text boxes. The saved keystroke value is one string with "*EOL*"
 * marking each line break. Save checks the title, turns the text box lines back into that form,
 * writes the task data and refreshes the task tree. If a parent editor was given, it also adds the
 * title as a new step there, then disposes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;
using com.fennovan.gui.mods.script;
using com.fennovan.gui.utils;
using Calvero.Properties;

namespace com.fennovan.gui.mods.window
{
    public class SendKeys : Form
    {
        private IContainer components;
        private TextBox textBoxKeyStrokes;
        private TextBox textBoxTaskTitle;
        private Label label2;
        private Label label1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;

        /// <summary>
        /// An empty path makes readSettings skip loading, so the dialog starts blank for a new
        /// task.
        /// </summary>
        String path;
        /// <summary>
        /// May be null; when set, Save casts it to TaskSequenceEditor.
        /// </summary>
        Form parentForm;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxKeyStrokes = new TextBox();
            this.textBoxTaskTitle = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonSave = new ToolStripButton();
            this.toolStripButtonHelp = new ToolStripButton();
            this.toolStripButtonFeedback = new ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxKeyStrokes
            // 
            this.textBoxKeyStrokes.Location = new Point(121, 114);
            this.textBoxKeyStrokes.Multiline = true;
            this.textBoxKeyStrokes.Name = "textBoxKeyStrokes";
            this.textBoxKeyStrokes.Size = new Size(218, 122);
            this.textBoxKeyStrokes.TabIndex = 20;
            // 
            // textBoxTaskTitle
            // 
            this.textBoxTaskTitle.Location = new Point(121, 75);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new Size(218, 20);
            this.textBoxTaskTitle.TabIndex = 19;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(18, 117);
            this.label2.Name = "label2";
            this.label2.Size = new Size(64, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Key Strokes";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 75);
            this.label1.Name = "label1";
            this.label1.Size = new Size(54, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Task Title";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonSave,
                this.toolStripButtonHelp,
                this.toolStripButtonFeedback});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(351, 47);
            this.toolStrip1.TabIndex = 21;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = Resources.save24;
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
            this.toolStripButtonHelp.Image = Resources.help24;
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
            this.toolStripButtonFeedback.Image = Resources.speaker24;
            this.toolStripButtonFeedback.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonFeedback.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFeedback.Name = "toolStripButtonFeedback";
            this.toolStripButtonFeedback.Size = new Size(66, 44);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonFeedback.Click += new EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // SendKeys
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(351, 248);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.textBoxKeyStrokes);
            this.Controls.Add(this.textBoxTaskTitle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "SendKeys";
            this.Text = "SendKeys";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SendKeys(String path, Form parentForm)
        {
            // Must run before readSettings, which writes into the text boxes this creates.
            InitializeComponent();
            this.path = path;
            this.parentForm = parentForm;
            readSettings();
        }

        private void readSettings()
        {
            if (this.path.Length > 0)
            {
                this.textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                String keyStrokes = ReadData.getPar(this.path, Task.PARAMETERS[1]);
                // Each token from the stored string becomes one text box line ending in CRLF.
                ArrayList keyStrokeStr = UtilityMethods.getTokens(keyStrokes, "*EOL*");
                for (int idx = 0; idx < keyStrokeStr.Count; idx++)
                {
                    textBoxKeyStrokes.Text += keyStrokeStr[idx] + "\r\n";
                }
            }
        }

        private void toolStripButtonSave_Click(Object sender, System.EventArgs e)
        {
            try
            {
                ValidName validName = new ValidName();
                if (!validName.checkValidTitle(this.textBoxTaskTitle.Text, this.path))
                {
                    MessageBox.Show(validName.STATUS, "ERROR");
                    return;
                }
                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("TASK_TITLE", textBoxTaskTitle.Text);
                nvc.Add("TASK_TYPE", "SEND_KEYS");
                // The title is stored twice, under TASK_TITLE and under the first task parameter.
                nvc.Add(Task.PARAMETERS[0],textBoxTaskTitle.Text);
                String keyStrokes = "";
                // Lines "a" and "b" give "a*EOL*b*EOL*", since every line, including the last, is
                // followed by the marker; an empty box gives "".
                for (int index = 0; index < textBoxKeyStrokes.Lines.Length;index++ )
                {
                    keyStrokes += textBoxKeyStrokes.Lines[index]+"*EOL*";
                }
                nvc.Add(Task.PARAMETERS[1], keyStrokes);

                WriteData.writeTaskData(this.path, nvc);
                AutoStar.refreshTaskTreeAndTable();
                // Reached only if writing and refreshing succeeded; any exception jumps to the
                // catch, which keeps the dialog open.
                if (this.parentForm != null)
                {
                    com.fennovan.gui.mods.script.TaskSequenceEditor formParent = (com.fennovan.gui.mods.script.TaskSequenceEditor)parentForm;
                    formParent.addNewStep(this.textBoxTaskTitle.Text);
                }
                this.Dispose();
            }
            catch (Exception ex)
            {
                Log.debug(ex);
                MessageBox.Show("Error occurred while saving settings: " + ex.Message);
            }
           
           
        }

        private void toolStripButtonHelp_Click(Object sender, System.EventArgs e)
        {
            // Opens the send-keys topic inside the compiled help file.
            Help.ShowHelp(this, "help/fennovan.chm", "html/sendkeys.htm");            
        }

       private void toolStripButtonFeedback_Click(Object sender, System.EventArgs e)
       {
           new Feedback(this.Text).Show();
       }

    }
}

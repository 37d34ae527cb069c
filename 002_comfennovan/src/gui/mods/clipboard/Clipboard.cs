/*
 * Edits a clipboard task, which either clears the clipboard, copies a variable into it, or copies
 * the clipboard content into a variable. The constructor fills both variable combo boxes and then
 * calls readSettings, which loads the saved title, action and value when a task file path is
 * given. Save validates the title and the chosen variable, writes the parameters to the task file
 * and refreshes the task views. If the form was opened from a sequence editor, save also adds the
 * task title there as a new step before disposing the form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

using com.fennovan.gui.utils;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;
using com.fennovan.engine.mods.log;
using com.fennovan.gui.core;
using com.fennovan.gui.mods.script;
using com.fennovan.engine.core;

namespace com.fennovan.gui.mods.clipboard
{
    public partial class Clipboard : Form
    {
        /// <summary>
        /// Empty when the form creates a new task; readSettings then loads nothing, while save
        /// still passes it to title validation and WriteData.
        /// </summary>
        String path;                // path of this task file
        /// <summary>
        /// Null when the form is opened on its own; otherwise save casts it to TaskSequenceEditor
        /// to append the new step.
        /// </summary>
        Form parentForm = null;

        public Clipboard(String path, Form parentForm)
        {
            InitializeComponent();       
            this.path = path;
            this.parentForm = parentForm;

            // CLIPBOARD_CONTENT is offered only as a target for copying out of the clipboard,
            // ahead of the loaded variables; the source list holds just the loaded variables.
            comboBoxCopyFromClipboardIntoVariable.Items.Add("CLIPBOARD_CONTENT");
            comboBoxCopyFromClipboardIntoVariable.Items.AddRange(VariableUtilities.loadVariablesList().ToArray());
            comboBoxCopyToClipboardFromVariable.Items.AddRange(VariableUtilities.loadVariablesList().ToArray());

            readSettings();
        }

        void readSettings()
        {
            // A new task has no file to read, so no radio button gets checked and both combo boxes
            // keep their designer default of enabled.
            if (path.Length > 0)
            {
                textBoxTaskTitle.Text = ReadData.getPar(path, "TASK_TITLE");
                String action = ReadData.getPar(path, Task.PARAMETERS[1]);
                String value = ReadData.getPar(path, Task.PARAMETERS[2]);

                // Any stored action other than the two copy choices falls through to Clear
                // Clipboard, and the stored value is then ignored.
                if (action.Equals(Choices.COPY_TO_CLIPBOARD))
                {
                    radioButtonCopyToClipboard.Checked = true;
                    comboBoxCopyToClipboardFromVariable.Text = value;
                }
                else if (action.Equals(Choices.COPY_FROM_CLIPBOARD))
                {
                    radioButtonCopyFromClipboard.Checked = true;
                    comboBoxCopyFromClipboardIntoVariable.Text = value;
                }
                else
                {
                    radioButtonClearClipboard.Checked = true;
                }
            }
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                ValidName validName = new ValidName();
                // The title is checked together with the task path; on failure the validator's
                // STATUS text is shown and nothing is written.
                if (!validName.checkValidTitle(textBoxTaskTitle.Text, path))
                {
                    MessageBox.Show(validName.STATUS, "ERROR");
                    return;
                }

                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("TASK_TITLE", textBoxTaskTitle.Text);
                nvc.Add("TASK_TYPE", "CLIPBOARD");
                // The title is stored twice, under TASK_TITLE and as the first task parameter.
                nvc.Add(Task.PARAMETERS[0], textBoxTaskTitle.Text);

                // These defaults apply when neither copy option is checked, for example a new task
                // saved with no radio button chosen: the action is CLEAR_CLIPBOARD and the value
                // is an empty string.
                String local_choice = Choices.CLEAR_CLIPBOARD;
                String value = "";
                if (radioButtonCopyFromClipboard.Checked)
                {
                    local_choice = Choices.COPY_FROM_CLIPBOARD;
                    value = comboBoxCopyFromClipboardIntoVariable.Text;
                    // An empty variable aborts the save before anything is written, and the form
                    // stays open for correction.
                    if (value.Length == 0)
                    {
                        MessageBox.Show("Please enter/select variable");
                        return;
                    }
                }
                else if (radioButtonCopyToClipboard.Checked)
                {
                    local_choice = Choices.COPY_TO_CLIPBOARD;
                    value = comboBoxCopyToClipboardFromVariable.Text;
                    if (value.Length == 0)
                    {
                        MessageBox.Show("Please enter/select variable");
                        return;
                    }
                }

                nvc.Add(Task.PARAMETERS[1], local_choice);
                nvc.Add(Task.PARAMETERS[2], value);

                WriteData.writeTaskData(path, nvc);

                // Runs after the write so the refreshed task tree and table are rebuilt once the
                // file holds the new data.
                AutoStar.refreshTaskTreeAndTable();

                if (parentForm != null)
                {
                    // The cast throws for any form that is not a TaskSequenceEditor; that
                    // exception lands in the catch below after the file has already been written.
                    TaskSequenceEditor tse = (TaskSequenceEditor)parentForm;
                    tse.addNewStep(textBoxTaskTitle.Text);
                }

                // Disposing closes the form only after every earlier step succeeded.
                Dispose();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and shown while the form stays open; a file write that
                // already completed is not undone.
                Log.debug(ex);
                MessageBox.Show("Error occurred while saving settings: " + ex.Message);
            }
        }

        /// <summary>
        /// The three handlers keep the combo box of the chosen copy option enabled and disable the
        /// other one, while Clear disables both.
        /// </summary>
        private void radioButtonClearClipboard_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxCopyFromClipboardIntoVariable.Enabled = false;
            comboBoxCopyToClipboardFromVariable.Enabled = false;
        }

        private void radioButtonCopyToClipboard_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxCopyFromClipboardIntoVariable.Enabled = false;
            comboBoxCopyToClipboardFromVariable.Enabled = true;
        }

        private void radioButtonCopyFromClipboard_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxCopyFromClipboardIntoVariable.Enabled = true;
            comboBoxCopyToClipboardFromVariable.Enabled = false;
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the clipboard topic inside the help file given by a relative path.
            Help.ShowHelp(this, "help/fennovan.chm", "html/clipboard.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            // Opens a new modeless Feedback window and passes it this form's caption.
            new Feedback(this.Text).Show();
        }
    }
}

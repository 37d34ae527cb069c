/*
 * Lists every task variable and user variable with its current value in two columns, and lets the
 * user add or delete variables. loadVariableList clears the view, joins the task-variable list
 * with the user-variable list, looks up each name's value and adds the rows. It runs at
 * construction and again after each add or delete, so the view follows the stored state. New
 * Variable parses one name=value entry from an input dialog, and Delete Variable removes the name
 * of each selected row. Errors while loading are logged, not shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;
using com.fennovan.engine.core;
using com.fennovan.gui.utils;
using com.fennovan.engine.mods;
using com.fennovan.gui.mods.script;

namespace com.fennovan.gui.mods.var
{
    public class VariableList:Form
    {
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonNewVariable;
        private ToolStripButton toolStripButtonDeleteVariable;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;
        private ToolStripSeparator toolStripSeparator1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;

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
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonNewVariable = new ToolStripButton();
            this.toolStripButtonDeleteVariable = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonHelp = new ToolStripButton();
            this.toolStripButtonFeedback = new ToolStripButton();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonNewVariable,
            this.toolStripButtonDeleteVariable,
            this.toolStripSeparator1,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(630, 47);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonNewVariable
            // 
            this.toolStripButtonNewVariable.Image = Calvero.Properties.Resources.dollar24;
            this.toolStripButtonNewVariable.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonNewVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewVariable.Name = "toolStripButtonNewVariable";
            this.toolStripButtonNewVariable.Size = new System.Drawing.Size(88, 44);
            this.toolStripButtonNewVariable.Text = "New Variable";
            this.toolStripButtonNewVariable.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonNewVariable.Click += new EventHandler(this.toolStripButtonNewVariable_Click);
            // 
            // toolStripButtonDeleteVariable
            // 
            this.toolStripButtonDeleteVariable.Image = Calvero.Properties.Resources.cut24;
            this.toolStripButtonDeleteVariable.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonDeleteVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteVariable.Name = "toolStripButtonDeleteVariable";
            this.toolStripButtonDeleteVariable.Size = new System.Drawing.Size(99, 44);
            this.toolStripButtonDeleteVariable.Text = "Delete Variable";
            this.toolStripButtonDeleteVariable.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonDeleteVariable.Click += new EventHandler(this.toolStripButtonDeleteVariable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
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
            // listView1
            // 
            this.listView1.AutoArrange = false;
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 50);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(631, 461);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Variable name";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Variable value";
            this.columnHeader2.Width = 375;
            // 
            // VariableList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 514);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "VariableList";
            this.Text = "Variable List";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public VariableList()
        {
            InitializeComponent();
            loadVariableList();
            this.listView1.Columns[0].Width = 250;
            this.listView1.Columns[1].Width = 375;
        }

        private void loadVariableList()
        {
            this.listView1.Items.Clear();
            ArrayList taskVars=null;
            ArrayList userVars=null;
            try
            {
                taskVars= engine.mods.var.VariableUtilities.GetTasksVariablesList();
                userVars=engine.mods.var.VariableUtilities.GetUserVariablesList();
                // User variables are appended to the task-variable list, so task variables come
                // first in the view. A name found in both lists appears in two rows.
                taskVars.AddRange(userVars);
                // One two-element buffer is reused for every row. Each ListViewItem takes the
                // strings when it is built, so later overwrites do not change earlier rows.
                string[] varItems = new string[2];
                ListViewItem[] lvItems = new ListViewItem[taskVars.Count];
                for (int x = 0; x < taskVars.Count; x++)
                {
                    // A failure for one name is logged and leaves its slot null, so the remaining
                    // rows still load.
                    try
                    {
                        varItems[0] = taskVars[x].ToString();
                        varItems[1] = engine.mods.var.GetVariables.getValue(varItems[0]);
                        lvItems[x] = new ListViewItem(varItems);
                    }
                    catch (Exception er)
                    {
                        Log.debug(er);
                    }
                }
                // Adds all rows in one call after the loop, not one at a time. The empty slot of a
                // row that failed is skipped.
                this.listView1.Items.AddRange(Array.FindAll(lvItems, item => item != null));
            }
            catch (Exception er)
            {
                // If fetching either list fails, no rows are added, and the view stays empty after
                // the Clear above.
                Log.debug(er);
            }
        }

        #region private members
        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help/fennovan.chm", "html/variablelist.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            Feedback feedback = new Feedback(this.Text);
            feedback.Show();
        }

        private void toolStripButtonNewVariable_Click(object sender, EventArgs e)
        {
            InputDialog id = new InputDialog("Enter variable name and value", "Enter variable in format:  Variable_Name = Variable_Value");
            string IDvalue = "";
            if (id.ShowDialog() == DialogResult.OK)
            {
                
                IDvalue = id.getInput();
                // Exactly two tokens are required. For the sample entry testVariableNumber=245,
                // token 0 becomes the name and token 1 the value. Any other token count shows the
                // message and adds nothing.
                ArrayList eqTokens = UtilityMethods.getTokens(IDvalue, "=");
                if (eqTokens.Count != 2)
                {
                    MessageBox.Show("ERROR in entering variable.  example entry:   testVariableNumber=245");
                    return;
                }
                engine.mods.var.VariableUtilities.setDynamicVariable(eqTokens[0].ToString(), eqTokens[1].ToString());
            }
            else
            {
                // Cancelling returns before the reload, so the view is left as it was.
                return;
            }
            this.loadVariableList();
        }

        private void toolStripButtonDeleteVariable_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection lsc = this.listView1.SelectedItems;
            // Each variable is deleted by the text in its row's first column. The view is reloaded
            // only once, after all selected names have been deleted.
            for (int x = 0; x < lsc.Count; x++)
            {
                string varName = lsc[x].SubItems[0].Text;
                engine.mods.var.VariableUtilities.deleteVariable(varName);
            }
            this.loadVariableList();
        }
        #endregion
    }
}

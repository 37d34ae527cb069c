/*
 * Shows and edits the log settings kept in static properties of Log, through a Windows Forms
 * dialog. The constructor builds the controls, then loads the settings file but only checks the
 * result for null; the values it shows come from Log's current properties. Save parses both size
 * fields as integers, writes all four values back to Log and closes the form. A parse failure
 * leaves the form open with a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using com.fennovan.engine.utils;
using com.fennovan.engine.core;
using com.fennovan.gui.utils;
using com.fennovan.engine.mods.log;
using Calvero.Properties;

namespace com.fennovan.gui.mods.log
{
    public class LogSettings : Form
    {
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxMaxLogSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxTrimmedPercentage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxDateFormat;
        private System.Windows.Forms.CheckBox checkBoxClearTaskLog;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;

        /// <summary>
        /// The designer container is released only when disposing is true, before the base Form
        /// cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxMaxLogSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxTrimmedPercentage = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxDateFormat = new System.Windows.Forms.ComboBox();
            this.checkBoxClearTaskLog = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Maximum log size";
            // 
            // comboBoxMaxLogSize
            // 
            this.comboBoxMaxLogSize.FormattingEnabled = true;
            this.comboBoxMaxLogSize.Items.AddRange(new object[] {
            "200000",
            "400000",
            "600000",
            "800000",
            "1000000"});
            this.comboBoxMaxLogSize.Location = new System.Drawing.Point(139, 63);
            this.comboBoxMaxLogSize.Name = "comboBoxMaxLogSize";
            this.comboBoxMaxLogSize.Size = new System.Drawing.Size(163, 21);
            this.comboBoxMaxLogSize.TabIndex = 1;
            this.comboBoxMaxLogSize.Text = "200000";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Trimmed size (%)";
            // 
            // comboBoxTrimmedPercentage
            // 
            this.comboBoxTrimmedPercentage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTrimmedPercentage.FormattingEnabled = true;
            this.comboBoxTrimmedPercentage.Items.AddRange(new object[] {
            "0",
            "10",
            "20",
            "25",
            "30",
            "40",
            "50",
            "75"});
            this.comboBoxTrimmedPercentage.Location = new System.Drawing.Point(139, 101);
            this.comboBoxTrimmedPercentage.Name = "comboBoxTrimmedPercentage";
            this.comboBoxTrimmedPercentage.Size = new System.Drawing.Size(163, 21);
            this.comboBoxTrimmedPercentage.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Date format";
            // 
            // comboBoxDateFormat
            // 
            this.comboBoxDateFormat.FormattingEnabled = true;
            this.comboBoxDateFormat.Items.AddRange(new object[] {
            "default",
            "YY-pp-dd hh:mm:ss",
            "dd-pp-YY hh:mm:ss",
            "dd/pp/yy hh:mm:ss"});
            this.comboBoxDateFormat.Location = new System.Drawing.Point(139, 139);
            this.comboBoxDateFormat.Name = "comboBoxDateFormat";
            this.comboBoxDateFormat.Size = new System.Drawing.Size(163, 21);
            this.comboBoxDateFormat.TabIndex = 5;
            this.comboBoxDateFormat.Text = "default";
            // 
            // checkBoxClearTaskLog
            // 
            this.checkBoxClearTaskLog.AutoSize = true;
            this.checkBoxClearTaskLog.Location = new System.Drawing.Point(31, 189);
            this.checkBoxClearTaskLog.Name = "checkBoxClearTaskLog";
            this.checkBoxClearTaskLog.Size = new System.Drawing.Size(168, 17);
            this.checkBoxClearTaskLog.TabIndex = 6;
            this.checkBoxClearTaskLog.Text = "Clear task log before each run";
            this.checkBoxClearTaskLog.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(364, 47);
            this.toolStrip1.TabIndex = 22;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = Resources.save24;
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
            this.toolStripButtonHelp.Image = Resources.help24;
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
            this.toolStripButtonFeedback.Image = Resources.speaker24;
            this.toolStripButtonFeedback.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonFeedback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFeedback.Name = "toolStripButtonFeedback";
            this.toolStripButtonFeedback.Size = new System.Drawing.Size(66, 44);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonFeedback.Click += new System.EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // LogSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 218);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.checkBoxClearTaskLog);
            this.Controls.Add(this.comboBoxDateFormat);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxTrimmedPercentage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxMaxLogSize);
            this.Controls.Add(this.label1);
            this.Name = "LogSettings";
            this.Text = "LogSettings";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public LogSettings()
        {
            InitializeComponent();
            try
            {
                String LOG_SETTINGS_FILEPATH = Paths.LOG_SETTINGS_FILEPATH;

                System.Collections.Specialized.NameValueCollection properties = UtilityMethods.loadProperties(LOG_SETTINGS_FILEPATH);

                // When the file yields no properties, the controls keep their designer defaults,
                // such as "200000" and "default".
                if (properties == null) return;

                comboBoxMaxLogSize.Text = Convert.ToString(Log.MaxLogSize);
                comboBoxTrimmedPercentage.Text = Convert.ToString(Log.TrimLogSize);
                comboBoxDateFormat.Text = Log.LoggingDateFormat;
                if (Log.DelTaskLog)
                {
                    checkBoxClearTaskLog.Checked = true;
                }
            }
            catch (Exception e)
            {
                Log.debug(e);
            }
            
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                String maxLogSizeString = comboBoxMaxLogSize.Text;
                String trimSizeString = comboBoxTrimmedPercentage.Text;
                String loggingDateFormat = comboBoxDateFormat.Text;
  
                // Assignments run in order, so if "400000" parses but the trim text does not,
                // MaxLogSize is already 400000 and the remaining settings stay unchanged. Empty
                // text makes Convert.ToInt32 throw, and the catch reports it.
                Log.MaxLogSize = Convert.ToInt32(maxLogSizeString);
                Log.TrimLogSize = Convert.ToInt32(trimSizeString);
                Log.LoggingDateFormat = loggingDateFormat;
                
                Log.DelTaskLog = checkBoxClearTaskLog.Checked;
                
                // Close is reached only after every value has been written.
                Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show("Please fill all fields.  Detailed error is:" + exception.Message);
                return;
            }
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help/fennovan.chm", "html/logsettings.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            // The Feedback window opens without blocking, titled with this form's caption.
            new Feedback(this.Text).Show();
        }
    }
}

namespace com.fennovan.gui.mods.clipboard
{
    partial class Clipboard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonCopyFromClipboard = new System.Windows.Forms.RadioButton();
            this.radioButtonCopyToClipboard = new System.Windows.Forms.RadioButton();
            this.radioButtonClearClipboard = new System.Windows.Forms.RadioButton();
            this.comboBoxCopyFromClipboardIntoVariable = new System.Windows.Forms.ComboBox();
            this.comboBoxCopyToClipboardFromVariable = new System.Windows.Forms.ComboBox();
            this.textBoxTaskTitle = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSave,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(487, 47);
            this.toolStrip1.TabIndex = 2;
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonCopyFromClipboard);
            this.groupBox1.Controls.Add(this.radioButtonCopyToClipboard);
            this.groupBox1.Controls.Add(this.radioButtonClearClipboard);
            this.groupBox1.Controls.Add(this.comboBoxCopyFromClipboardIntoVariable);
            this.groupBox1.Controls.Add(this.comboBoxCopyToClipboardFromVariable);
            this.groupBox1.Location = new System.Drawing.Point(12, 95);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(463, 145);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Clipboard Option";
            // 
            // radioButtonCopyFromClipboard
            // 
            this.radioButtonCopyFromClipboard.AutoSize = true;
            this.radioButtonCopyFromClipboard.Location = new System.Drawing.Point(6, 108);
            this.radioButtonCopyFromClipboard.Name = "radioButtonCopyFromClipboard";
            this.radioButtonCopyFromClipboard.Size = new System.Drawing.Size(180, 17);
            this.radioButtonCopyFromClipboard.TabIndex = 28;
            this.radioButtonCopyFromClipboard.TabStop = true;
            this.radioButtonCopyFromClipboard.Text = "Copy from Clipboard into Variable";
            this.radioButtonCopyFromClipboard.UseVisualStyleBackColor = true;
            this.radioButtonCopyFromClipboard.CheckedChanged += new System.EventHandler(this.radioButtonCopyFromClipboard_CheckedChanged);
            // 
            // radioButtonCopyToClipboard
            // 
            this.radioButtonCopyToClipboard.AutoSize = true;
            this.radioButtonCopyToClipboard.Location = new System.Drawing.Point(6, 68);
            this.radioButtonCopyToClipboard.Name = "radioButtonCopyToClipboard";
            this.radioButtonCopyToClipboard.Size = new System.Drawing.Size(176, 17);
            this.radioButtonCopyToClipboard.TabIndex = 27;
            this.radioButtonCopyToClipboard.TabStop = true;
            this.radioButtonCopyToClipboard.Text = "Copy To Clipboard from Variable";
            this.radioButtonCopyToClipboard.UseVisualStyleBackColor = true;
            this.radioButtonCopyToClipboard.CheckedChanged += new System.EventHandler(this.radioButtonCopyToClipboard_CheckedChanged);
            // 
            // radioButtonClearClipboard
            // 
            this.radioButtonClearClipboard.AutoSize = true;
            this.radioButtonClearClipboard.Location = new System.Drawing.Point(6, 28);
            this.radioButtonClearClipboard.Name = "radioButtonClearClipboard";
            this.radioButtonClearClipboard.Size = new System.Drawing.Size(96, 17);
            this.radioButtonClearClipboard.TabIndex = 26;
            this.radioButtonClearClipboard.TabStop = true;
            this.radioButtonClearClipboard.Text = "Clear Clipboard";
            this.radioButtonClearClipboard.UseVisualStyleBackColor = true;
            this.radioButtonClearClipboard.CheckedChanged += new System.EventHandler(this.radioButtonClearClipboard_CheckedChanged);
            // 
            // comboBoxCopyFromClipboardIntoVariable
            // 
            this.comboBoxCopyFromClipboardIntoVariable.FormattingEnabled = true;
            this.comboBoxCopyFromClipboardIntoVariable.Location = new System.Drawing.Point(197, 107);
            this.comboBoxCopyFromClipboardIntoVariable.Name = "comboBoxCopyFromClipboardIntoVariable";
            this.comboBoxCopyFromClipboardIntoVariable.Size = new System.Drawing.Size(260, 21);
            this.comboBoxCopyFromClipboardIntoVariable.TabIndex = 25;
            // 
            // comboBoxCopyToClipboardFromVariable
            // 
            this.comboBoxCopyToClipboardFromVariable.FormattingEnabled = true;
            this.comboBoxCopyToClipboardFromVariable.Location = new System.Drawing.Point(197, 67);
            this.comboBoxCopyToClipboardFromVariable.Name = "comboBoxCopyToClipboardFromVariable";
            this.comboBoxCopyToClipboardFromVariable.Size = new System.Drawing.Size(260, 21);
            this.comboBoxCopyToClipboardFromVariable.TabIndex = 23;
            // 
            // textBoxTaskTitle
            // 
            this.textBoxTaskTitle.Location = new System.Drawing.Point(144, 60);
            this.textBoxTaskTitle.Name = "textBoxTaskTitle";
            this.textBoxTaskTitle.Size = new System.Drawing.Size(258, 20);
            this.textBoxTaskTitle.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(84, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "Task Title";
            // 
            // Clipboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 252);
            this.Controls.Add(this.textBoxTaskTitle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Clipboard";
            this.Text = "Clipboard";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripButton toolStripButtonFeedback;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonCopyToClipboard;
        private System.Windows.Forms.RadioButton radioButtonClearClipboard;
        private System.Windows.Forms.ComboBox comboBoxCopyFromClipboardIntoVariable;
        private System.Windows.Forms.ComboBox comboBoxCopyToClipboardFromVariable;
        private System.Windows.Forms.TextBox textBoxTaskTitle;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButtonCopyFromClipboard;


    }
}

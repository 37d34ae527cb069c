/*
 * Runs a window that copies the application's data folder to a directory the user picks, or copies
 * such a directory back into the data folder, depending on the mode string given to the
 * constructor. The constructor sets the window title, the action button text and a default path.
 * The browse button or typing can change that path. Clicking the action button resets the shared
 * log and file counter, can optionally remove known data subfolders from the target, then copies
 * recursively. cleanupDirectory and CopyDirectory append to the same StringBuilder and push the
 * whole log into the output box as they go, and the click handler adds the total at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using com.fennovan.engine.core;
using com.fennovan.engine.utils;
using Calvero.Properties;

namespace com.fennovan.gui.utils
{
    /// <summary>
    /// In BACKUP mode this copies Paths.DATA_FOLDER into the chosen directory. In RESTORE mode it
    /// copies the chosen directory into Paths.DATA_FOLDER, but only after the directory passes
    /// checkValidDataDirectory.
    /// </summary>
    public class BackupSettings : Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Compared with Equals against the mode passed in. Any other value keeps the title "Backup
        /// Settings" and the button text "Save", and clicking then only reports zero files copied.
        /// </summary>
        public static String BACKUP = "1";
        /// <summary>
        /// Selects restore mode; it is compared by value with Equals, so an equal string built
        /// elsewhere also matches.
        /// </summary>
        public static String RESTORE = "2";

        private TextBox dirText;
        private Label labelBackupDirectoryPath;
        private FolderBrowserDialog folderBrowserDialog;
        private CheckBox checkBoxCleanup;
        private TextBox textBoxOutput;
        private Button buttonBrowse;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonBackupRestore;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;
        /// <summary>
        /// Read on every action click, so the mode set at construction decides what each click
        /// does.
        /// </summary>
        public String mode = "";
        /// <summary>
        /// Log text built by cleanupDirectory and CopyDirectory; textBoxOutput is given its whole
        /// contents each time rather than having lines appended.
        /// </summary>
        private StringBuilder output = new StringBuilder();
        /// <summary>
        /// Files copied in the current run, increased only by CopyDirectory; folders and deleted
        /// folders are not counted.
        /// </summary>
        private int filesCopied;

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call (disposing true),
        /// and the base Form then releases its own controls.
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
            this.dirText = new System.Windows.Forms.TextBox();
            this.labelBackupDirectoryPath = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBoxCleanup = new System.Windows.Forms.CheckBox();
            this.textBoxOutput = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBackupRestore = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dirText
            // 
            this.dirText.Location = new System.Drawing.Point(98, 57);
            this.dirText.Name = "dirText";
            this.dirText.Size = new System.Drawing.Size(549, 20);
            this.dirText.TabIndex = 3;
            this.dirText.Text = "Enter backup directory";
            // 
            // labelBackupDirectoryPath
            // 
            this.labelBackupDirectoryPath.AutoSize = true;
            this.labelBackupDirectoryPath.Location = new System.Drawing.Point(3, 61);
            this.labelBackupDirectoryPath.Name = "labelBackupDirectoryPath";
            this.labelBackupDirectoryPath.Size = new System.Drawing.Size(89, 13);
            this.labelBackupDirectoryPath.TabIndex = 4;
            this.labelBackupDirectoryPath.Text = "Backup Directory";
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Please select Backup Directory";
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.ApplicationData;
            // 
            // checkBoxCleanup
            // 
            this.checkBoxCleanup.AutoSize = true;
            this.checkBoxCleanup.Location = new System.Drawing.Point(13, 94);
            this.checkBoxCleanup.Name = "checkBoxCleanup";
            this.checkBoxCleanup.Size = new System.Drawing.Size(218, 17);
            this.checkBoxCleanup.TabIndex = 6;
            this.checkBoxCleanup.Text = "Cleanup target folder before copying files";
            this.checkBoxCleanup.UseVisualStyleBackColor = true;
            // 
            // textBoxOutput
            // 
            this.textBoxOutput.Location = new System.Drawing.Point(6, 132);
            this.textBoxOutput.Multiline = true;
            this.textBoxOutput.Name = "textBoxOutput";
            this.textBoxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxOutput.Size = new System.Drawing.Size(722, 248);
            this.textBoxOutput.TabIndex = 7;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(653, 56);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 8;
            this.buttonBrowse.Text = "browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBackupRestore,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(733, 47);
            this.toolStrip1.TabIndex = 22;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonBackupRestore
            // 
            this.toolStripButtonBackupRestore.Image = Resources.newdir24;
            this.toolStripButtonBackupRestore.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonBackupRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBackupRestore.Name = "toolStripButtonBackupRestore";
            this.toolStripButtonBackupRestore.Size = new System.Drawing.Size(40, 44);
            this.toolStripButtonBackupRestore.Text = "Save";
            this.toolStripButtonBackupRestore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonBackupRestore.Click += new System.EventHandler(this.toolStripButtonBackupRestore_Click);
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
            // BackupSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 386);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxOutput);
            this.Controls.Add(this.checkBoxCleanup);
            this.Controls.Add(this.labelBackupDirectoryPath);
            this.Controls.Add(this.dirText);
            this.Name = "BackupSettings";
            this.Text = "Backup Settings";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the lines below overwrite the designer's
        /// placeholder path, title and button text.
        /// </summary>
        public BackupSettings(String mode)
        {
            InitializeComponent();
            // Pre-fills the path as AppData\<ProductName>\data.
            dirText.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + Application.ProductName + @"\data";
            this.mode = mode;
            // For example, new BackupSettings(BACKUP) shows "Backup Settings" with a "Backup"
            // button, while RESTORE gives "Restore Settings" with "Restore".
            if (mode.Equals(BACKUP))
            {
                this.Text = "Backup Settings";
                toolStripButtonBackupRestore.Text = "Backup";
            }
            else if (mode.Equals(RESTORE))
            {
                this.Text = "Restore Settings";
                toolStripButtonBackupRestore.Text = "Restore";
            }
         }

        

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // New folders cannot be created from the dialog, so only an existing folder can be
            // picked.
            folderBrowserDialog.ShowNewFolderButton = false;
            // Browsing is limited to the ApplicationData subtree.
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.ApplicationData;
            DialogResult d = folderBrowserDialog.ShowDialog();
            // On Cancel the text box keeps whatever path it already had.
            if (d == DialogResult.OK)
            {
                dirText.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Returns true only when p exists and holds at least three of the nine known data folder
        /// names as direct subfolders.
        /// </summary>
        private bool checkValidDataDirectory(String p)
        {
            // Counts top-level subfolders named like a known data folder. For example, a folder
            // holding logs, settings and tasks gives 3, which passes.
            int validSubFolders = 0;
            // A folder that does not exist is not a data folder. Throws if p cannot be read.
            if (!System.IO.Directory.Exists(p))
                return false;
            // Lists direct subfolders only, as full paths; nested folders are not inspected.
            string[] subfolders = System.IO.Directory.GetDirectories(p, "*");
            for (int i = 0; i < subfolders.Length; i++)
            {
                // String.Equals is case-sensitive, so "Logs" does not count; a name occurs once
                // per folder, so the count is at most nine.
                String subfolder = System.IO.Path.GetFileName(subfolders[i]);
                // The folder's own name must equal a data folder name; "mytasks" does not count.
                if (subfolder.Equals("logs"))
                    validSubFolders++;
                else if (subfolder.Equals("tasklogs"))
                    validSubFolders++;
                else if (subfolder.Equals("ftplogs"))
                    validSubFolders++;
                else if (subfolder.Equals("encryptlogs"))
                    validSubFolders++;
                else if (subfolder.Equals("settings"))
                    validSubFolders++;
                else if (subfolder.Equals("tasks"))
                    validSubFolders++;
                else if (subfolder.Equals("schedules"))
                    validSubFolders++;
                else if (subfolder.Equals("scripts"))
                    validSubFolders++;
                else if (subfolder.Equals("variables"))
                    validSubFolders++;
            }
            //minimally 3 valid subfolders are required
            if (validSubFolders < 3)
                return false;
            return true;
        }

        /// <summary>
        /// Recursively deletes only top-level subfolders named like a known data folder. Files
        /// directly in p and other folders are kept. Names are matched as in
        /// checkValidDataDirectory.
        /// </summary>
        private void cleanupDirectory(String p)
        {
            // Expects p to exist, since GetDirectories throws otherwise; the backup branch checks
            // existence before calling.
            string[] subfolders = System.IO.Directory.GetDirectories(p, "*");
            for (int i = 0; i < subfolders.Length; i++)
            {
                // The full path is used for logging and deletion, the bare name only for matching.
                String subfolder = subfolders[i];
                String name = System.IO.Path.GetFileName(subfolder);
                // For example, a target holding tasks and notes loses tasks and keeps notes.
                if (name.Equals("logs"))
                {
                    // The message is shown before the delete, so the folder being deleted is
                    // listed even if Delete throws.
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("tasklogs"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("ftplogs"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("encryptlogs"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("settings"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("tasks"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("schedules"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("scripts"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }
                else if (name.Equals("variables"))
                {
                    output.Append("Deleting Directory: " + subfolder + Environment.NewLine);
                    textBoxOutput.Text = output.ToString();
                    System.IO.Directory.Delete(subfolder, true);
                }

            }
        }
        
        /// <summary>
        /// Recursive copy that overwrites existing files. dst must be non-empty, because its last
        /// character is read.
        /// </summary>
        private void CopyDirectory(String src, String dst)
        {
            // The trailing separator lets child names be appended directly.
            if (dst[dst.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                dst += System.IO.Path.DirectorySeparatorChar;
            // CreateDirectory also makes any missing parent folders of dst.
            if (!System.IO.Directory.Exists(dst)) 
               System.IO.Directory.CreateDirectory(dst);
            // Files and subfolders come back together, as paths built from src.
            String[] files = System.IO.Directory.GetFileSystemEntries(src);
            foreach (String element in files)
            {
                if (System.IO.Directory.Exists(element))
                {
                    // Skips a source subfolder that is the destination itself, so copying into a
                    // direct child of src does not copy the copy. For example, src C:\d with dst
                    // C:\d\bak\ skips C:\d\bak.
                    if (element + System.IO.Path.DirectorySeparatorChar != dst)
                    {
                        CopyDirectory(element, dst + System.IO.Path.GetFileName(element));
                        // Logged after the recursive call, so a folder's files are listed before
                        // the folder line.
                        output.Append("Copying Directory: " + System.IO.Path.GetFullPath(element) + " To: " + dst + System.IO.Path.GetFileName(element) + Environment.NewLine);
                    }
                }
                else
                {
                    // Overwrite is on, so a file already in dst is replaced; files that exist only
                    // in dst are left in place.
                    System.IO.File.Copy(element, dst + System.IO.Path.GetFileName(element), true);
                    output.Append("Copying File: " + System.IO.Path.GetFullPath(element) + " To: " + dst + System.IO.Path.GetFileName(element) + Environment.NewLine);
                    // Counts files only, summed across all recursion levels.
                    filesCopied++;
                }
                // Refreshed after every entry, including skipped folders.
                textBoxOutput.Text = output.ToString();

            }
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file, given as a relative path, at the backup and restore page.
            Help.ShowHelp(this, "help/fennovan.chm", "html/backuprestore.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            // Passes the current window title, which the constructor set from the mode.
            new Feedback(this.Text).Show();
        }

        /// <summary>
        /// Runs cleanup and copy one after another inside this handler, on the UI thread.
        /// </summary>
        private void toolStripButtonBackupRestore_Click(object sender, EventArgs e)
        {
            // Reset on every click so the log and total cover only this run.
            output = new StringBuilder();
            filesCopied = 0;
            if (mode.Equals(BACKUP))
            {
                if (checkBoxCleanup.Checked && System.IO.Directory.Exists(dirText.Text))
                {
                    // In backup mode the cleanup runs on the chosen target before copying; a
                    // target that does not exist yet is created by the copy.
                    cleanupDirectory(dirText.Text);
                }
                // Copies the whole data folder under the chosen path; for example,
                // data\tasks\a.xml goes to the target's tasks\a.xml.
                CopyDirectory(Paths.DATA_FOLDER, dirText.Text);
            }
            else if (mode.Equals(RESTORE))
            {
                // Validation comes before cleanup, so Paths.DATA_FOLDER is only emptied when the
                // source looks like a data folder.
                if (!checkValidDataDirectory(dirText.Text))
                {
                    // Returns before any copy and before the total line is written.
                    MessageBox.Show("Invalid or empty backup directory selected: no correct data subfolders found");
                    return;
                }
                // Removes only the known subfolders from the live data folder; other entries there
                // stay and may be overwritten by the copy.
                if (checkBoxCleanup.Checked)
                {
                    cleanupDirectory(Paths.DATA_FOLDER);
                }
                // Copies the backup over the data folder; for example, the backup's settings\x
                // goes to settings\x under Paths.DATA_FOLDER.
                CopyDirectory(dirText.Text, Paths.DATA_FOLDER);
            }
                // The total is written even when nothing ran.
                output.Append(Environment.NewLine + Environment.NewLine + "Total files copied : " + filesCopied);
                // Shows the finished log, whose last line is the total; for example, "Total files
                // copied : 12" after twelve files.
                textBoxOutput.Text = output.ToString();
        }
    }
}

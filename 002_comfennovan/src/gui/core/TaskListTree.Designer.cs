using com.fennovan.engine.core;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.fennovan.gui.core
{
    partial class TaskListTree : Form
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
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Message");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Echo");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Delay");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Misc", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3,
            treeNode4});
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Create File");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Append Files");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("File Properties");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("File", new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8});
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Create Directory");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Delete Directory");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Rename Directory");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Directory Properties");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Directory", new System.Windows.Forms.TreeNode[] {
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Copy");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Delete");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Archive", new System.Windows.Forms.TreeNode[] {
            treeNode15,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Window Control");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Send Keys");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Window", new System.Windows.Forms.TreeNode[] {
            treeNode18,
            treeNode19});
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Process");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Process", new System.Windows.Forms.TreeNode[] {
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("FTP");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("FTP", new System.Windows.Forms.TreeNode[] {
            treeNode23});
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Telnet");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Telnet", new System.Windows.Forms.TreeNode[] {
            treeNode25});
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("SSH");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("SSH", new System.Windows.Forms.TreeNode[] {
            treeNode27});
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Task Account");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Account", new System.Windows.Forms.TreeNode[] {
            treeNode29});
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Set Variable");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Variable Monitor");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Replace Variable");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Extract Variable");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Variables", new System.Windows.Forms.TreeNode[] {
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode34});
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Set Task Parameter");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Task", new System.Windows.Forms.TreeNode[] {
            treeNode36});
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("File Watcher");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("File Monitor");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("File Monitoring", new System.Windows.Forms.TreeNode[] {
            treeNode38,
            treeNode39});
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Directory Monitor");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Directory Monitoring", new System.Windows.Forms.TreeNode[] {
            treeNode41});
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Subdirectory Monitor");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Subdirectory Loop");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Subdirectory Monitoring", new System.Windows.Forms.TreeNode[] {
            treeNode43,
            treeNode44});
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Download Webpages");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Web", new System.Windows.Forms.TreeNode[] {
            treeNode46});
            this.taskListTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // taskListTreeView
            // 
            this.taskListTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskListTreeView.Location = new System.Drawing.Point(0, 0);
            this.taskListTreeView.Name = "taskListTreeView";
            treeNode2.Name = "NodeMiscMessage";
            treeNode2.Text = "Message";
            treeNode3.Name = "NodeMiscEcho";
            treeNode3.Text = "Echo";
            treeNode4.Name = "NodeMiscDelay";
            treeNode4.Text = "Delay";
            treeNode5.Name = "NodeMisc";
            treeNode5.Text = "Misc";
            treeNode6.Name = "NodeCreateFile";
            treeNode6.Text = "Create File";
            treeNode7.Name = "NodeAppendFiles";
            treeNode7.Text = "Append Files";
            treeNode8.Name = "NodeFileProperties";
            treeNode8.Text = "File Properties";
            treeNode9.Name = "NodeFile";
            treeNode9.Text = "File";
            treeNode10.Name = "NodeCreateDirectory";
            treeNode10.Text = "Create Directory";
            treeNode11.Name = "NodeDeleteDirectory";
            treeNode11.Text = "Delete Directory";
            treeNode12.Name = "NodeRenameDirectory";
            treeNode12.Text = "Rename Directory";
            treeNode13.Name = "NodeDirectoryProperties";
            treeNode13.Text = "Directory Properties";
            treeNode14.Name = "NodeDirectory";
            treeNode14.Text = "Directory";
            treeNode15.Name = "NodeArchiveCopy";
            treeNode15.Text = "Copy";
            treeNode16.Name = "NodeArchiveDelete";
            treeNode16.Text = "Delete";
            treeNode17.Name = "NodeArchive";
            treeNode17.Text = "Archive";
            treeNode18.Name = "NodeWindowWindow";
            treeNode18.Text = "Window Control";
            treeNode19.Name = "NodeWindowSendKeys";
            treeNode19.Text = "Send Keys";
            treeNode20.Name = "NodeWindow";
            treeNode20.Text = "Window";
            treeNode21.Name = "NodeProcess";
            treeNode21.Text = "Process";
            treeNode22.Name = "NodeProcess";
            treeNode22.Text = "Process";
            treeNode23.Name = "NodeFTP";
            treeNode23.Text = "FTP";
            treeNode24.ImageKey = "trash16.png";
            treeNode24.Name = "NodeFtp";
            treeNode24.SelectedImageKey = "trash16.png";
            treeNode24.Text = "FTP";
            treeNode25.Name = "NodeTelnet";
            treeNode25.Text = "Telnet";
            treeNode26.Name = "NodeTelnet";
            treeNode26.Text = "Telnet";
            treeNode27.Name = "NodeSSH";
            treeNode27.Text = "SSH";
            treeNode28.Name = "NodeSFTPSSH";
            treeNode28.Text = "SSH";
            treeNode29.Name = "NodeTaskAccount";
            treeNode29.Text = "Task Account";
            treeNode30.Name = "NodeAccount";
            treeNode30.Text = "Account";
            treeNode31.Name = "NodeVariablesSetVariables";
            treeNode31.Text = "Set Variable";
            treeNode32.Name = "NodeVariablesVariableMonitor";
            treeNode32.Text = "Variable Monitor";
            treeNode33.Name = "NodeVariableReplace";
            treeNode33.Text = "Replace Variable";
            treeNode34.Name = "NodeVariableExtract";
            treeNode34.Text = "Extract Variable";
            treeNode35.Name = "NodeVariables";
            treeNode35.Text = "Variables";
            treeNode36.Name = "NodeSetTaskParameter";
            treeNode36.Text = "Set Task Parameter";
            treeNode37.Name = "NodeTask";
            treeNode37.Text = "Task";
            treeNode38.Name = "NodeFileWatcher";
            treeNode38.Text = "File Watcher";
            treeNode39.Name = "NodeFileMonitor";
            treeNode39.Text = "File Monitor";
            treeNode40.Name = "NodeFileMonitoring";
            treeNode40.Text = "File Monitoring";
            treeNode41.Name = "NodeDirectoryMonitor";
            treeNode41.Text = "Directory Monitor";
            treeNode42.Name = "NodeDirectoryMonitoring";
            treeNode42.Text = "Directory Monitoring";
            treeNode43.Name = "NodeSubdirectoryMonitoring";
            treeNode43.Text = "Subdirectory Monitor";
            treeNode44.Name = "NodeSubdirectoryLoop";
            treeNode44.Text = "Subdirectory Loop";
            treeNode45.Name = "NodeSubdirectoryMonitoring";
            treeNode45.Text = "Subdirectory Monitoring";
            treeNode46.Name = "NodeDownloadWebpages";
            treeNode46.Text = "Download Webpages";
            treeNode47.Name = "NodeWeb";
            treeNode47.Text = "Web";
            this.taskListTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode9,
            treeNode14,
            treeNode17,
            treeNode20,
            treeNode22,
            treeNode24,
            treeNode26,
            treeNode28,
            treeNode30,
            treeNode35,
            treeNode37,
            treeNode40,
            treeNode42,
            treeNode45,
            treeNode47});
            this.taskListTreeView.Size = new System.Drawing.Size(284, 463);
            this.taskListTreeView.TabIndex = 0;
            // 
            // TaskListTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 463);
            this.Controls.Add(this.taskListTreeView);
            this.Name = "TaskListTree";
            this.Text = "TaskListTree";
            this.ResumeLayout(false);

        }

        #endregion

        private TreeView taskListTreeView;


    }
}

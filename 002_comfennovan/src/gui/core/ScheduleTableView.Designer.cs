namespace com.fennovan.gui.core {
	partial class ScheduleTableView {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleTableView));
			this.panelScheduleTable = new System.Windows.Forms.Panel();
			this.schedulesListView = new System.Windows.Forms.ListView();
			this.columnHeaderTaskTitle = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeaderTaskType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeaderComment = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeaderExitCode = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeaderLastRun = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.columnHeaderNextRun = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.scheduleTableVerticalToolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonTableRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonColumnWidth = new System.Windows.Forms.ToolStripButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panelScheduleTable.SuspendLayout();
			this.scheduleTableVerticalToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelScheduleTable
			// 
			this.panelScheduleTable.AutoSize = true;
			this.panelScheduleTable.Controls.Add(this.schedulesListView);
			this.panelScheduleTable.Controls.Add(this.scheduleTableVerticalToolStrip);
			this.panelScheduleTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelScheduleTable.Location = new System.Drawing.Point(0, 0);
			this.panelScheduleTable.Name = "panelScheduleTable";
			this.panelScheduleTable.Size = new System.Drawing.Size(550, 382);
			this.panelScheduleTable.TabIndex = 0;
			// 
			// schedulesListView
			// 
			this.schedulesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTaskTitle,
            this.columnHeaderTaskType,
            this.columnHeaderComment,
            this.columnHeaderExitCode,
            this.columnHeaderLastRun,
            this.columnHeaderNextRun});
			this.schedulesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.schedulesListView.Location = new System.Drawing.Point(0, 0);
			this.schedulesListView.MultiSelect = false;
			this.schedulesListView.Name = "schedulesListView";
			this.schedulesListView.Size = new System.Drawing.Size(518, 382);
			this.schedulesListView.TabIndex = 4;
			this.schedulesListView.UseCompatibleStateImageBehavior = false;
			this.schedulesListView.View = System.Windows.Forms.View.Details;
			this.schedulesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.schedulesListView_ColumnClick);
			// 
			// columnHeaderTaskTitle
			// 
			this.columnHeaderTaskTitle.Text = "Task Title";
			this.columnHeaderTaskTitle.Width = 100;
			// 
			// columnHeaderTaskType
			// 
			this.columnHeaderTaskType.Text = "Task Type";
			this.columnHeaderTaskType.Width = 100;
			// 
			// columnHeaderComment
			// 
			this.columnHeaderComment.Text = "Comment";
			this.columnHeaderComment.Width = 150;
			// 
			// columnHeaderExitCode
			// 
			this.columnHeaderExitCode.Text = "Exit Code";
			// 
			// columnHeaderLastRun
			// 
			this.columnHeaderLastRun.Text = "Last Run";
			this.columnHeaderLastRun.Width = 100;
			// 
			// columnHeaderNextRun
			// 
			this.columnHeaderNextRun.Text = "Next Run";
			// 
			// scheduleTableVerticalToolStrip
			// 
			this.scheduleTableVerticalToolStrip.Dock = System.Windows.Forms.DockStyle.Right;
			this.scheduleTableVerticalToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonTableRefresh,
            this.toolStripButtonColumnWidth});
			this.scheduleTableVerticalToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this.scheduleTableVerticalToolStrip.Location = new System.Drawing.Point(518, 0);
			this.scheduleTableVerticalToolStrip.Name = "scheduleTableVerticalToolStrip";
			this.scheduleTableVerticalToolStrip.Size = new System.Drawing.Size(32, 382);
			this.scheduleTableVerticalToolStrip.TabIndex = 5;
			// 
			// toolStripButtonTableRefresh
			// 
			this.toolStripButtonTableRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonTableRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTableRefresh.Image")));
			this.toolStripButtonTableRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonTableRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonTableRefresh.Name = "toolStripButtonTableRefresh";
			this.toolStripButtonTableRefresh.Size = new System.Drawing.Size(29, 28);
			this.toolStripButtonTableRefresh.Text = "Refresh";
			this.toolStripButtonTableRefresh.Click += new System.EventHandler(this.toolStripButtonTableRefresh_Click);
			// 
			// toolStripButtonColumnWidth
			// 
			this.toolStripButtonColumnWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonColumnWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonColumnWidth.Image")));
			this.toolStripButtonColumnWidth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonColumnWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonColumnWidth.Name = "toolStripButtonColumnWidth";
			this.toolStripButtonColumnWidth.Size = new System.Drawing.Size(29, 28);
			this.toolStripButtonColumnWidth.Text = "Column Width";
			this.toolStripButtonColumnWidth.Click += new System.EventHandler(this.toolStripButtonColumnWidth_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folder.ico");
			this.imageList1.Images.SetKeyName(1, "file16.png");
			// 
			// ScheduleTableView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(550, 382);
			this.Controls.Add(this.panelScheduleTable);
			this.Name = "ScheduleTableView";
			this.Text = "ScheduleTableView";
			this.panelScheduleTable.ResumeLayout(false);
			this.panelScheduleTable.PerformLayout();
			this.scheduleTableVerticalToolStrip.ResumeLayout(false);
			this.scheduleTableVerticalToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStripButton toolStripButtonTableRefresh;
		private System.Windows.Forms.ToolStripButton toolStripButtonColumnWidth;
		private System.Windows.Forms.ListView schedulesListView;
		private System.Windows.Forms.ColumnHeader columnHeaderTaskTitle;
		private System.Windows.Forms.ColumnHeader columnHeaderTaskType;
		private System.Windows.Forms.ColumnHeader columnHeaderComment;
		private System.Windows.Forms.ColumnHeader columnHeaderExitCode;
		private System.Windows.Forms.ColumnHeader columnHeaderLastRun;
		private System.Windows.Forms.ColumnHeader columnHeaderNextRun;
		private System.Windows.Forms.ToolStrip scheduleTableVerticalToolStrip;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panelScheduleTable;
	}
}

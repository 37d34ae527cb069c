/*
 * Window that shows the categorized tree of task types; getTree hands its TreeView to callers, and
 * the constructor replaces the designer caption.
 */
using System.Windows.Forms;
using com.fennovan.engine.core;
using com.fennovan.gui.utils;

namespace com.fennovan.gui.core
{
    public partial class TaskListTree : Form
    {
        public TreeView getTree()
        {
            return taskListTreeView;
        }

        public TaskListTree()
        {
            InitializeComponent();
            this.Text = "Task List";
        }
    }
}

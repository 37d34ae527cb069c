using System.Windows.Forms;

namespace com.fennovan.gui.mods.script
{
	/// <summary>A task sequence: the task editors opened from it add their saved task as a step.</summary>
	public class TaskSequenceEditor : Form
	{
		private readonly ListBox listBoxSteps = new ListBox { Name = "listBoxSteps", Dock = DockStyle.Fill };

		public TaskSequenceEditor()
		{
			Text = "Task Sequence";
			Controls.Add(listBoxSteps);
		}

		public void addNewStep(string taskTitle)
		{
			listBoxSteps.Items.Add(taskTitle);
		}
	}
}

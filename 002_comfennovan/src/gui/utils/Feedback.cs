using System;
using System.Windows.Forms;
using com.fennovan.engine.utils;

namespace com.fennovan.gui.utils
{
	/// <summary>Sends the user's feedback on a window through PostData and shows the status it returns.</summary>
	public class Feedback : Form
	{
		private readonly string windowTitle;
		private readonly TextBox textBoxFeedback = new TextBox();
		private readonly Label labelStatus = new Label();

		public Feedback(string windowTitle)
		{
			this.windowTitle = windowTitle;
			Text = "Feedback - " + windowTitle;
			ClientSize = new System.Drawing.Size(400, 220);
			textBoxFeedback.Name = "textBoxFeedback";
			textBoxFeedback.Multiline = true;
			textBoxFeedback.Location = new System.Drawing.Point(10, 10);
			textBoxFeedback.Size = new System.Drawing.Size(380, 150);
			Button buttonSend = new Button { Name = "buttonSend", Text = "Send", Location = new System.Drawing.Point(315, 170) };
			buttonSend.Click += buttonSend_Click;
			labelStatus.Name = "labelStatus";
			labelStatus.Location = new System.Drawing.Point(10, 175);
			labelStatus.Size = new System.Drawing.Size(300, 20);
			Controls.AddRange(new Control[] { textBoxFeedback, buttonSend, labelStatus });
		}

		private void buttonSend_Click(object sender, EventArgs e)
		{
			PostData postData = new PostData();
			postData.GetMethod("window=" + Uri.EscapeDataString(windowTitle) + "&feedback=" + Uri.EscapeDataString(textBoxFeedback.Text));
			labelStatus.Text = postData.status;
		}
	}
}

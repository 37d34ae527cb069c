using System.Windows.Forms;

namespace com.fennovan.gui.utils
{
	/// <summary>Asks for one line of text; OK closes it with DialogResult.OK.</summary>
	public class InputDialog : Form
	{
		private readonly TextBox textBoxInput = new TextBox();

		public InputDialog(string title, string prompt)
		{
			Text = title;
			ClientSize = new System.Drawing.Size(360, 100);
			Label labelPrompt = new Label { Text = prompt, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(340, 20) };
			textBoxInput.Name = "textBoxInput";
			textBoxInput.Location = new System.Drawing.Point(10, 35);
			textBoxInput.Size = new System.Drawing.Size(340, 20);
			Button buttonOK = new Button { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(190, 65) };
			Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 65) };
			Controls.AddRange(new Control[] { labelPrompt, textBoxInput, buttonOK, buttonCancel });
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
		}

		public string getInput()
		{
			return textBoxInput.Text;
		}
	}
}

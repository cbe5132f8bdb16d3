/*
 * A fixed-size modal prompt: the constructor lays out a label, one text box and OK and Cancel
 * buttons, and after ShowDialog returns OK or Cancel the caller reads the typed text from Answer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelraBex.Shion.Extencibility
{
	/// <summary>
	/// A small modal dialog that shows a prompt and takes one line of text; Answer is the text
	/// typed.
	/// </summary>
	public class GetDialog : Form
	{
		private TextBox answer = new TextBox();

		public GetDialog(string prompt)
		{
			Label label = new Label();
			label.Text = prompt;
			label.Location = new Point(12, 9);
			label.Size = new Size(360, 30);
			answer.Location = new Point(12, 42);
			answer.Size = new Size(360, 20);
			Button ok = new Button();
			ok.Text = "OK";
			// A button with a DialogResult closes the modal form with that result, so neither
			// button needs a click handler.
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(216, 72);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(297, 72);
			Controls.Add(label);
			Controls.Add(answer);
			Controls.Add(ok);
			Controls.Add(cancel);
			// Enter presses OK and Escape presses Cancel.
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(384, 106);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Shion";
		}

		public string Answer
		{
			// Holds the text whichever button closed the dialog; the dialog result tells them
			// apart.
			get { return answer.Text; }
		}
	}
}

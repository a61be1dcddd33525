/*
 * Helpers used across the add-in. formatStr rewrites spoken text through the shared
 * RibbonSpeak.lookupDic. Draggable gives a control mouse dragging, with its state held in
 * closures. InputBox builds a modal OK/Cancel prompt each time it is called.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WordSpeakAddIn
{
	public static class MyExtensions
	{
		/// <summary>What the voice reads for the text: each word of lookupDic replaced by its reading.</summary>
		public static string formatStr(this string str)
		{
			foreach (KeyValuePair<string, string> pair in RibbonSpeak.lookupDic)
			{
				// Each replacement works on text already changed by earlier pairs, in the
				// dictionary's order, so one word's reading can be rewritten again by a later
				// word.
				str = str.Replace(pair.Key, pair.Value);
			}
			return str;
		}

		/// <summary>Lets the user drag the control with the left mouse button.</summary>
		public static void Draggable(this Control control, bool enable)
		{
			// Passing false adds nothing, and it does not remove handlers added by an earlier
			// call.
			if (!enable) { return; }
			bool dragging = false;
			Point grip = Point.Empty;
			control.MouseDown += (sender, e) => { if (e.Button == MouseButtons.Left) { dragging = true; grip = e.Location; } };
			// The control moves by the pointer's offset from the grip point. Gripped at (5,5) and
			// now at (12,9), the control shifts 7 right and 4 down. The control moves under the
			// pointer, so the grip point stays valid.
			control.MouseMove += (sender, e) => { if (dragging) { control.Left += e.X - grip.X; control.Top += e.Y - grip.Y; } };
			control.MouseUp += (sender, e) => { dragging = false; };
		}

		/// <summary>Asks the user for a line of text; value holds what was typed.</summary>
		public static DialogResult InputBox(string title, string promptText, ref string value)
		{
			Form form = new Form();
			Label label = new Label();
			TextBox textBox = new TextBox();
			Button buttonOk = new Button();
			Button buttonCancel = new Button();

			form.Text = title;
			label.Text = promptText;
			textBox.Text = value;
			buttonOk.Text = "確定";
			buttonCancel.Text = "取消";
			buttonOk.DialogResult = DialogResult.OK;
			buttonCancel.DialogResult = DialogResult.Cancel;

			label.SetBounds(9, 10, 372, 13);
			textBox.SetBounds(12, 36, 372, 20);
			buttonOk.SetBounds(228, 72, 75, 23);
			buttonCancel.SetBounds(309, 72, 75, 23);

			form.ClientSize = new Size(396, 107);
			form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterScreen;
			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.AcceptButton = buttonOk;
			form.CancelButton = buttonCancel;

			DialogResult dialogResult = form.ShowDialog();
			// value is written back even when the user cancels, so callers must check the result
			// before using it.
			value = textBox.Text;
			return dialogResult;
		}
	}
}

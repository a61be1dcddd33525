/*
 * A fixed wait message in a dialog with no control box, so it cannot be closed from its title bar
 * and has to be closed by code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WordSpeakAddIn
{
	/// <summary>Shown while the match game makes its tiles.</summary>
	public partial class FormPreLoad : Form
	{
		public FormPreLoad()
		{
			Label label1 = new Label { Text = "遊戲準備中，請稍候…", AutoSize = true, Location = new Point(20, 25) };
			this.Controls.Add(label1);
			this.ClientSize = new Size(260, 70);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "FormPreLoad";
			this.Text = "請稍候";
		}
	}
}

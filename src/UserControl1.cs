using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WordSpeakAddIn
{
	/// <summary>
	/// A flat button of the match game that shows its text as one label per setTxt call, each in
	/// its own font, and sizes itself to them. Mouse presses and clicks on a label count as the button's own.
	/// </summary>
	public class UserControl1 : Button
	{
		private const int border = 3;
		private readonly List<Label> labels = new List<Label>();

		/// <summary>The character as read inside its word.</summary>
		public string realPronounceStr;

		public void setTxt(string text, string fontName, float fontSize)
		{
			Label label = new Label { Text = text, Font = new Font(fontName, fontSize), AutoSize = true, BackColor = Color.Transparent };
			label.MouseDown += (sender, e) => OnMouseDown(ToButton(label, e));
			label.MouseMove += (sender, e) => OnMouseMove(ToButton(label, e));
			label.MouseUp += (sender, e) => OnMouseUp(ToButton(label, e));
			label.Click += (sender, e) => OnClick(e);
			labels.Add(label);
			Controls.Add(label);
			arrange();
		}

		public string getText()
		{
			return string.Concat(labels.Select(l => l.Text));
		}

		/// <summary>Tells targets and tiles apart: text, fonts and reading.</summary>
		public string getUniqId()
		{
			return getText() + string.Concat(labels.Select(l => l.Font.Name)) + realPronounceStr;
		}

		public UserControl1 clone()
		{
			UserControl1 copy = new UserControl1 { realPronounceStr = realPronounceStr };
			foreach (Label l in labels) { copy.setTxt(l.Text, l.Font.Name, l.Font.Size); }
			return copy;
		}

		public void addEachLabelFontSize(int size)
		{
			foreach (Label l in labels) { l.Font = new Font(l.Font.FontFamily, l.Font.Size + size); }
			arrange();
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(labels.Sum(l => l.PreferredWidth) + 2 * border, (labels.Count == 0 ? 0 : labels.Max(l => l.PreferredHeight)) + 2 * border);
		}

		private void arrange()
		{
			int left = border;
			foreach (Label l in labels)
			{
				l.Location = new Point(left, border);
				left += l.PreferredWidth;
			}
			Size = GetPreferredSize(Size.Empty);
		}

		private static MouseEventArgs ToButton(Label label, MouseEventArgs e)
		{
			return new MouseEventArgs(e.Button, e.Clicks, e.X + label.Left, e.Y + label.Top, e.Delta);
		}
	}
}

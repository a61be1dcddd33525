/*
 * Builds the pane's controls in one column and ties each to the ribbon. A check box or the text
 * box copies its value to the paired ribbon control and then calls that control's ribbon handler.
 * Each button calls a ribbon click handler. Pairs are not matched by number: checkBox1 drives the
 * ribbon's checkBox5, and button3 calls button4_Click. The ribbon is looked up through
 * Globals.Ribbons on every event, so it must exist before the user acts here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace WordSpeakAddIn
{
	/// <summary>
	/// The reading-assist pane: the ribbon's reading settings again. A change made here sets the
	/// ribbon's twin and runs the ribbon's handler for it; the ribbon sets these in turn.
	/// </summary>
	public partial class MyTaskPane : UserControl
	{
		internal CheckBox checkBox1;
		internal CheckBox checkBox2;
		internal CheckBox checkBox3;
		internal CheckBox checkBox4;
		internal CheckBox checkBox5;
		internal CheckBox checkBox6;
		internal CheckBox spaceBreakChb;
		internal TextBox textBox2;
		internal Button button1;
		internal Button button2;
		internal Button button3;
		internal Button button4;
		internal Button button5;
		private int nextTop = 12;

		public MyTaskPane()
		{
			InitializeComponent();
			mirror(checkBox1, r => r.checkBox5, r => r.checkBox5_Click(null, null));
			mirror(checkBox2, r => r.checkBox4, r => r.checkBox4_Click(null, null));
			mirror(checkBox3, r => r.checkBox3, r => r.checkBox3_Click(null, null));
			mirror(checkBox4, r => r.checkBox2, r => r.checkBox2_Click(null, null));
			mirror(checkBox5, r => r.checkBox8, r => r.checkBox8_Click(null, null));
			mirror(checkBox6, r => r.checkBox1, r => r.checkBox1_Click(null, null));
			mirror(spaceBreakChb, r => r.spaceBreakChb, r => r.spaceBreakChb_Click(null, null));
			textBox2.TextChanged += (sender, e) =>
			{
				RibbonSpeak ribbon = Globals.Ribbons.RibbonSpeak;
				// Returning when the texts already match breaks the loop between the two controls.
				// When the ribbon copies its text here, this handler fires, finds no difference
				// and leaves the ribbon alone.
				if (ribbon.editBox2.Text == textBox2.Text) { return; }
				ribbon.editBox2.Text = textBox2.Text;
				ribbon.editBox2_TextChanged(null, null);
			};
			button1.Click += (sender, e) => Globals.Ribbons.RibbonSpeak.button1_Click(null, null);
			button2.Click += (sender, e) => Globals.Ribbons.RibbonSpeak.button2_Click(null, null);
			button3.Click += (sender, e) => Globals.Ribbons.RibbonSpeak.button4_Click(null, null);
			button4.Click += (sender, e) => Globals.Ribbons.RibbonSpeak.button3_Click(null, null);
			button5.Click += (sender, e) => Globals.Ribbons.RibbonSpeak.button5_Click(null, null);
		}

		private void mirror(CheckBox box, Func<RibbonSpeak, RibbonCheckBox> twin, Action<RibbonSpeak> handler)
		{
			box.CheckedChanged += (sender, e) =>
			{
				RibbonSpeak ribbon = Globals.Ribbons.RibbonSpeak;
				// The same guard as for the text box: a change pushed from the ribbon finds the
				// twin equal, so its handler is not run a second time.
				if (twin(ribbon).Checked == box.Checked) { return; }
				twin(ribbon).Checked = box.Checked;
				handler(ribbon);
			};
		}

		private T add<T>(T control, string name, string text) where T : Control
		{
			control.Name = name;
			control.Text = text;
			control.AutoSize = true;
			control.Location = new Point(12, nextTop);
			// Each added control takes the next 30-pixel row, so the order of add calls is the
			// order on screen: checkBox6 at 12, then checkBox1 at 42.
			nextTop += 30;
			this.Controls.Add(control);
			return control;
		}

		/// <summary>
		/// The screen order differs from the field numbering. The pane's height comes from nextTop
		/// after the last add, plus a 12-pixel margin.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox6 = add(new CheckBox(), "checkBox6", "啟動語音念讀");
			this.checkBox1 = add(new CheckBox(), "checkBox1", "點選後隱藏或顯示小括號");
			this.checkBox2 = add(new CheckBox(), "checkBox2", "點選後隱藏或顯示中括號");
			this.checkBox3 = add(new CheckBox(), "checkBox3", "點選後隱藏或顯示文字框");
			this.checkBox4 = add(new CheckBox(), "checkBox4", "點選後隱藏或顯示圖片");
			this.checkBox5 = add(new CheckBox(), "checkBox5", "文字框內容複雜運作");
			this.spaceBreakChb = add(new CheckBox(), "spaceBreakChb", "空白字元斷句");
			add(new Label(), "label1", "斷句符號");
			this.textBox2 = add(new TextBox(), "textBox2", "");
			this.textBox2.AutoSize = false;
			this.textBox2.Width = 250;
			this.button1 = add(new Button(), "button1", "恢復斷句預設值");
			this.button4 = add(new Button(), "button4", "隱藏或顯示小括號");
			this.button5 = add(new Button(), "button5", "隱藏或顯示中括號");
			this.button3 = add(new Button(), "button3", "隱藏或顯示文字框");
			this.button2 = add(new Button(), "button2", "隱藏或顯示圖片");
			this.Name = "MyTaskPane";
			this.Size = new Size(280, nextTop + 12);
		}
	}
}

/*
 * Edits the custom readings. The constructor loads the file at RibbonSpeak.tmpFilePath, if there
 * is one, into the shared RibbonSpeak.lookupDic and shows it one pair a line. Saving parses the
 * box back into that dictionary, rewrites the file from it and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WordSpeakAddIn
{
	/// <summary>
	/// Custom readings of polyphonic words: one "word=reading" a line. They are kept in
	/// RibbonSpeak.lookupDic, which formatStr applies to all that is spoken, and in the file at
	/// RibbonSpeak.tmpFilePath.
	/// </summary>
	public partial class Form1 : Form
	{
		internal TextBox textBox1;
		internal Button button1;

		public Form1()
		{
			InitializeComponent();
			if (File.Exists(RibbonSpeak.tmpFilePath)) { fill(File.ReadAllLines(RibbonSpeak.tmpFilePath)); }
			textBox1.Lines = RibbonSpeak.lookupDic.Select(p => p.Key + "=" + p.Value).ToArray();
		}

		private static void fill(IEnumerable<string> lines)
		{
			// The dictionary is rebuilt from scratch, so a pair deleted from the box is gone after
			// saving.
			RibbonSpeak.lookupDic.Clear();
			foreach (string line in lines)
			{
				string[] pair = line.Split('=');
				// A line is dropped unless it has exactly one '=' and a non-empty word. A repeated
				// word keeps its last reading: 銀行=a then 銀行=b leaves b.
				if (pair.Length == 2 && pair[0].Trim().Length > 0) { RibbonSpeak.lookupDic[pair[0].Trim()] = pair[1].Trim(); }
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			fill(textBox1.Lines);
			File.WriteAllLines(RibbonSpeak.tmpFilePath, RibbonSpeak.lookupDic.Select(p => p.Key + "=" + p.Value));
			this.Close();
		}

		private void InitializeComponent()
		{
			Label label1 = new Label { Text = "每行一個語詞：語詞=念法（例如：銀行=銀航）", AutoSize = true, Location = new Point(12, 9) };
			this.textBox1 = new TextBox();
			this.button1 = new Button();
			this.textBox1.Location = new Point(12, 32);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = ScrollBars.Vertical;
			this.textBox1.Size = new Size(360, 300);
			this.button1.Location = new Point(297, 340);
			this.button1.Name = "button1";
			this.button1.Text = "儲存";
			this.button1.Click += new EventHandler(this.button1_Click);
			this.ClientSize = new Size(384, 375);
			this.Controls.Add(label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button1);
			this.Name = "Form1";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "破音字自定義";
		}
	}
}

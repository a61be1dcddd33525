/*
 * Lays out the match game's window and its own buttons; the targets and tiles are added from
 * outside. Retry hides the yellow-backed targets again, moves each tile back to the home position
 * kept in its Tag as an int[] {left, top}, and clears the shared mistake record. The track bar
 * changes tile fonts by difference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WordSpeakAddIn
{
	/// <summary>
	/// The match game: the selected text as boxes in flowLayoutPanel1, and the tiles, placed by the
	/// ribbon over panel1, to be dragged onto the yellow boxes that they match.
	/// </summary>
	public partial class FormMatch : Form
	{
		internal FlowLayoutPanel flowLayoutPanel1;
		internal Panel panel1;
		internal TrackBar trackBar1;
		internal CheckBox spaceReadChk;
		internal CheckBox readYellowChk;
		internal CheckBox readAboveChk;
		internal UserControl1 btnRetry;
		internal UserControl1 btnPageUp;
		internal UserControl1 btnPageDown;
		/// <summary>
		/// The amount already added to the tile fonts, so that each move of the track bar adds only
		/// the change.
		/// </summary>
		private int fontSizeAdded;

		public FormMatch()
		{
			InitializeComponent();
		}

		/// <summary>Starts the round again: targets yellow, tiles home, no mistakes.</summary>
		private void btnRetry_Click(object sender, EventArgs e)
		{
			foreach (Control c in flowLayoutPanel1.Controls)
			{
				// Yellow text on a yellow back makes the character invisible again.
				if (c.BackColor == Color.Yellow) { c.ForeColor = Color.Yellow; }
			}
			foreach (Control c in Controls)
			{
				// Only UserControl1 controls with an int[] Tag move. Tag[0] is the left and Tag[1]
				// the top they go back to.
				if (c is UserControl1 && c.Tag is int[]) { c.Left = ((int[])c.Tag)[0]; c.Top = ((int[])c.Tag)[1]; }
			}
			RibbonSpeak.matchGameWrongCharDic.Clear();
		}

		private void btnPageUp_Click(object sender, EventArgs e)
		{
			// AutoScrollPosition reads back negative but is set with positive values, hence the
			// sign flip. At Y -330 with a 328-pixel client height, page up sets 2.
			flowLayoutPanel1.AutoScrollPosition = new Point(0, -flowLayoutPanel1.AutoScrollPosition.Y - flowLayoutPanel1.ClientSize.Height);
		}

		private void btnPageDown_Click(object sender, EventArgs e)
		{
			flowLayoutPanel1.AutoScrollPosition = new Point(0, -flowLayoutPanel1.AutoScrollPosition.Y + flowLayoutPanel1.ClientSize.Height);
		}

		/// <summary>The track bar's value is added to the tiles' font size.</summary>
		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			foreach (Control c in Controls)
			{
				// addEachLabelFontSize adds to the current size, so only the change is passed.
				// Going from 3 to 5 adds 2, and going back to 0 adds -5.
				if (c is UserControl1 && c.Tag is int[]) { ((UserControl1)c).addEachLabelFontSize(trackBar1.Value - fontSizeAdded); }
			}
			fontSizeAdded = trackBar1.Value;
		}

		private void InitializeComponent()
		{
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.panel1 = new Panel();
			this.trackBar1 = new TrackBar();
			this.spaceReadChk = new CheckBox();
			this.readYellowChk = new CheckBox();
			this.readAboveChk = new CheckBox();
			this.btnRetry = new UserControl1();
			this.btnPageUp = new UserControl1();
			this.btnPageDown = new UserControl1();
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoScroll = true;
			this.flowLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
			this.flowLayoutPanel1.Location = new Point(12, 12);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new Size(976, 330);
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new Point(12, 350);
			this.trackBar1.Maximum = 20;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new Size(200, 45);
			this.trackBar1.ValueChanged += new EventHandler(this.trackBar1_ValueChanged);
			// 
			// spaceReadChk
			// 
			this.spaceReadChk.AutoSize = true;
			this.spaceReadChk.Location = new Point(230, 355);
			this.spaceReadChk.Name = "spaceReadChk";
			this.spaceReadChk.Text = "念出黃底字";
			// 
			// readYellowChk
			// 
			this.readYellowChk.AutoSize = true;
			this.readYellowChk.Location = new Point(350, 355);
			this.readYellowChk.Name = "readYellowChk";
			this.readYellowChk.Text = "點黃底字念單字";
			// 
			// readAboveChk
			// 
			this.readAboveChk.AutoSize = true;
			this.readAboveChk.Checked = true;
			this.readAboveChk.Location = new Point(500, 355);
			this.readAboveChk.Name = "readAboveChk";
			this.readAboveChk.Text = "按下字卡念讀";
			// 
			// btnRetry, btnPageUp, btnPageDown
			// 
			this.btnRetry.setTxt("重試", this.Font.Name, 12f);
			this.btnRetry.Location = new Point(700, 350);
			this.btnRetry.Click += new EventHandler(this.btnRetry_Click);
			this.btnPageUp.setTxt("上一頁", this.Font.Name, 12f);
			this.btnPageUp.Location = new Point(790, 350);
			this.btnPageUp.Click += new EventHandler(this.btnPageUp_Click);
			this.btnPageDown.setTxt("下一頁", this.Font.Name, 12f);
			this.btnPageDown.Location = new Point(890, 350);
			this.btnPageDown.Click += new EventHandler(this.btnPageDown_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Location = new Point(12, 400);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(976, 288);
			// 
			// FormMatch
			// 
			this.ClientSize = new Size(1000, 700);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.spaceReadChk);
			this.Controls.Add(this.readYellowChk);
			this.Controls.Add(this.readAboveChk);
			this.Controls.Add(this.btnRetry);
			this.Controls.Add(this.btnPageUp);
			this.Controls.Add(this.btnPageDown);
			this.Controls.Add(this.panel1);
			this.Name = "FormMatch";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "生字語詞配對";
		}
	}
}

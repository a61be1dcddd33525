/*
 * Adds a speech-reading ribbon to Word: loading it creates one shared speech synthesizer, fills
 * the voice and rate lists, restores saved settings and hooks Word's selection-change event. That
 * handler is the main path: in reading mode (checkBox1) it finds the sentence, bracketed span,
 * picture or text box that was clicked, toggles its visibility through font transparency or
 * picture brightness, and speaks it with the Chinese or English voice. Ribbon buttons hide or show
 * all bracketed text, pictures or text-box text at once, unprotecting the document around each
 * change. A matching game turns yellow-highlighted characters into targets and draggable tiles.
 * Right-click search items are rebuilt often, under tags that speakTime keeps unique.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;

namespace WordSpeakAddIn
{
	public partial class RibbonSpeak : RibbonBase
	{
		/// <summary>
		/// Set once in RibbonSpeak_Load to a fixed file name in the user's temp directory; because
		/// it is static, every instance of the ribbon sees the same path.
		/// </summary>
		public static string tmpFilePath;

		/// <summary>
		/// Created once in RibbonSpeak_Load and shown modally by button6_Click_1; the same instance
		/// is reused on every click rather than rebuilt.
		/// </summary>
		public Form1 frmLookupDictionary;

		public static Dictionary<string, string> lookupDic = new Dictionary<string, string>();

		/// <summary>
		/// Tiles the player dropped on a wrong spot, used as a set: the value is always true and
		/// ContainsKey guards the add, so a tile dropped wrongly three times counts once. Count is
		/// the error number shown at the end of a round. The set is cleared when a game form loads
		/// and after the retry reset in btnAbove_MouseUp.
		/// </summary>
		public static Dictionary<System.Windows.Forms.Button, bool> matchGameWrongCharDic = new Dictionary<System.Windows.Forms.Button, bool>();

		/// <summary>
		/// One key per distinct test item of the current game, so repeated items in the selection
		/// share a single draggable tile. It is cleared at the start of each form load; a count of
		/// zero after building means nothing yellow was found, and the form is then closed.
		/// </summary>
		public static Dictionary<string, bool> matchGameTestCharDic = new Dictionary<string, bool>();

		/// <summary>
		/// Tries every command bar of the application, not only the five that later rebuilds touch.
		/// A bar that rejects the lookup or the new controls throws, and the empty catch skips it
		/// so that one failure doesn't stop the rest.
		/// </summary>
		private void funAddCustomRightClickMenu()
		{
			foreach (CommandBar cb in Globals.ThisAddIn.Application.CommandBars)
			{
				try
				{
					//在指定的選單加入確定、檢視選單選項
					  MakeCommandBarAction(cb.Name);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Puts the six search and translate items on the named command bar, each once: the items
		/// that an earlier call put there are replaced, and speakTime keeps the new ones' tags apart.
		/// </summary>
		private void MakeCommandBarAction(string commandBarName)
		{
			// captions and handlers are parallel arrays: the item at index i gets caption i and
			// handler i, so both arrays must keep the same order and length when an item is added.
			string[] captions = { "漢語網", "教育百科", "搜尋圖片", "搜尋影片", "中翻英", "英翻中" };
			_CommandBarButtonEvents_ClickEventHandler[] handlers = { btnHanYuWan_Click, btnEduDic_Click, btnSearchPhoto_Click, btnSearchVideo_Click, btnTranslateCtoE_Click, btnTranslateEtoC_Click };
			// The bar is looked up again by its Name, so callers pass names such as "Text" or
			// "Lists".
			CommandBar cb = Globals.ThisAddIn.Application.CommandBars[commandBarName];
			// ToList takes a snapshot first, because deleting controls while enumerating
			// cb.Controls would change the collection being walked. Matching by caption removes
			// every copy left by earlier calls, whatever its tag.
			foreach (CommandBarControl control in cb.Controls.Cast<CommandBarControl>().Where(c => captions.Contains(c.Caption)).ToList())
			{
				control.Delete();
			}
			for (int i = 0; i < captions.Length; i++)
			{
				// The last argument marks each button as temporary, so Word doesn't keep it among
				// the saved customizations; with no position given, the items go to the end of the
				// menu.
				CommandBarButton button = (CommandBarButton)cb.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
				button.Caption = captions[i];
				// The tag joins the caption and the counter: caption 搜尋圖片 with speakTime 3 gives
				// 搜尋圖片3, so each rebuild yields tags that no earlier button used.
				button.Tag = captions[i] + speakTime;
				button.Click += new _CommandBarButtonEvents_ClickEventHandler(handlers[i]);
			}
		}

		/// <summary>
		/// Like the five handlers below, it leaves CancelDefault false, trims the text of the
		/// current selection, does nothing when the trimmed text is empty, and opens a web address
		/// in the default browser with the text appended. The six differ only in the site used: a
		/// custom site search here, then an encyclopedia entry, an image search, a video search,
		/// and translation into English or into Chinese.
		/// </summary>
		private void btnHanYuWan_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			CancelDefault = false;
			string txt = Globals.ThisAddIn.Application.Selection.Text.Trim();
			if (txt.Length > 0)
			{
				// Uri.EscapeDataString percent-encodes the text, so spaces, ampersands and Chinese
				// characters can't break the query; "a&b" becomes "a%26b".
				System.Diagnostics.Process.Start("https://cse.google.com/cse?cx=YOUR_CSE_ID&q=" + Uri.EscapeDataString(txt));
			}
		}

		private void btnEduDic_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			CancelDefault = false;
			string txt = Globals.ThisAddIn.Application.Selection.Text.Trim();
			if (txt.Length > 0)
			{
				System.Diagnostics.Process.Start("https://pedia.cloud.edu.tw/Entry/Detail?title=" + Uri.EscapeDataString(txt));
			}
		}

		private void btnSearchPhoto_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			CancelDefault = false;
			string txt = Globals.ThisAddIn.Application.Selection.Text.Trim();
			if (txt.Length > 0)
			{
				System.Diagnostics.Process.Start("https://www.google.com/search?espv=2&es_sm=90&biw=1093&bih=500&tbm=isch&sa=1&q=" + Uri.EscapeDataString(txt));
			}
		}

		private void btnSearchVideo_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			CancelDefault = false;
			string txt = Globals.ThisAddIn.Application.Selection.Text.Trim();
			if (txt.Length > 0)
			{
				System.Diagnostics.Process.Start("https://www.youtube.com/results?search_query=" + Uri.EscapeDataString(txt));
			}
		}

		private void btnTranslateCtoE_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			CancelDefault = false;
			string txt = Globals.ThisAddIn.Application.Selection.Text.Trim();
			if (txt.Length > 0)
			{
				// Here the escaped text follows '#', in a fragment that names auto as the source
				// language and en as the target; btnTranslateEtoC_Click differs only in naming
				// zh-TW.
				System.Diagnostics.Process.Start("https://translate.google.com/?source=gtx_c#auto/en/" + Uri.EscapeDataString(txt));
			}
		}

		private void btnTranslateEtoC_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			CancelDefault = false;
			string txt = Globals.ThisAddIn.Application.Selection.Text.Trim();
			if (txt.Length > 0)
			{
				System.Diagnostics.Process.Start("https://translate.google.com/?source=gtx_c#auto/zh-TW/" + Uri.EscapeDataString(txt));
			}
		}

		/// <summary>
		/// Runs when a spoken phrase ends. If right-click items are enabled, it bumps speakTime and
		/// rebuilds the items on the five context menus so that they carry fresh tags.
		/// </summary>
		private void speaker_SpeakCompleted(object sender, System.Speech.Synthesis.SpeakCompletedEventArgs e)
		{
			if (checkBox9.Checked)
			{
				speakTime = speakTime + 1;
				this.MakeCommandBarAction("Text");
				this.MakeCommandBarAction("Table Text");
				this.MakeCommandBarAction("Hyperlink Context Menu");
				this.MakeCommandBarAction("Lists");
				this.MakeCommandBarAction("Grammar (2)");
			}
		}

		/// <summary>
		/// StateChanged fires on every change of the synthesizer's state, for example from Ready to
		/// Speaking and back. Together with the other two handlers, one spoken phrase can therefore
		/// rebuild the menus several times.
		/// </summary>
		private void speaker_StateChanged(object sender, System.Speech.Synthesis.StateChangedEventArgs e)
		{
			if (checkBox9.Checked)
			{
				speakTime = speakTime + 1;
				this.MakeCommandBarAction("Text");
				this.MakeCommandBarAction("Table Text");
				this.MakeCommandBarAction("Hyperlink Context Menu");
				this.MakeCommandBarAction("Lists");
				this.MakeCommandBarAction("Grammar (2)");
			}
		}

		/// <summary>
		/// This handler has no checkBox9 test: each start of speech bumps speakTime and rebuilds
		/// the items on the five menus, whatever that option says.
		/// </summary>
		private void speaker_SpeakStarted(object sender, System.Speech.Synthesis.SpeakStartedEventArgs e)
		{
			speakTime = speakTime + 1;
			this.MakeCommandBarAction("Text");
			this.MakeCommandBarAction("Table Text");
			this.MakeCommandBarAction("Hyperlink Context Menu");
			this.MakeCommandBarAction("Lists");
			this.MakeCommandBarAction("Grammar (2)");
		}
		/// <summary>
		/// One synthesizer is shared by all the speaking code. Each speaking path sets the voice
		/// and rate just before it speaks and cancels pending speech, so a new click interrupts the
		/// previous reading instead of queueing behind it.
		/// </summary>
		private System.Speech.Synthesis.SpeechSynthesizer speaker;
		private object line;
		private object extend;
		/// <summary>
		/// The [left, right] flow-panel indexes of the word span shaded by the last btnDown_Click.
		/// It stays null until the first such click; after that it tells that method which tiles to
		/// unshade.
		/// </summary>
		private int[] previousLeftRightIndexArr;
		/// <summary>
		/// Rolling history of selection ranges: Application_WindowSelectionChange drops the oldest
		/// entry when more than four are held and then adds the new one, so at most five remain.
		/// The bracket hide/show buttons pop the newest entry after each selection they make
		/// themselves.
		/// </summary>
		private List<Microsoft.Office.Interop.Word.Range> listRange;
		/// <summary>
		/// Copy of editBox2's text. Every character in it ends a sentence for getLeftIndex,
		/// getRightIndex and the table scan, which test one character at a time with Contains.
		/// </summary>
		private string checkedStr;
		/// <summary>
		/// Break pattern built by spaceBreakChb_Click: "\r|\n", or "\r|\n|\s" when whitespace also
		/// splits sentences. It is only ever matched against single characters.
		/// </summary>
		private Regex reg;
		private Regex zuyinPattern;
		/// <summary>
		/// One player is reused for all game sounds; setting a new Stream and calling Play replaces
		/// whatever was still playing.
		/// </summary>
		SoundPlayer sndPlayer;
		/// <summary>
		/// Counter appended to context-menu tags; every rebuild of the items increments it first.
		/// </summary>
		public int speakTime;
		private bool selectionFirst;
		internal RibbonTab 語音念讀增益集;
		internal RibbonGroup group1;
		internal RibbonCheckBox checkBox1;
		internal RibbonGroup group2;
		internal RibbonDropDown dropDown3;
		internal RibbonDropDown dropDown4;
		internal RibbonGroup group3;
		internal RibbonCheckBox checkBox5;
		internal RibbonButton button3;
		internal RibbonEditBox editBox2;
		internal RibbonButton button1;
		internal RibbonButton button2;
		internal RibbonCheckBox checkBox2;
		internal RibbonCheckBox checkBox3;
		internal RibbonButton button4;
		internal RibbonCheckBox checkBox4;
		internal RibbonButton button5;
		internal RibbonGroup group4;
		internal RibbonCheckBox checkBox7;
		internal RibbonCheckBox checkBox8;
		internal RibbonDropDown dropDown5;
		internal RibbonDropDown dropDown1;
		internal RibbonCheckBox spaceBreakChb;
		internal RibbonCheckBox checkBox6;
		internal RibbonButton button6;
		internal RibbonButton button7;
		internal RibbonButton button8;
		internal RibbonCheckBox checkBox9;

		/// <summary>
		/// Reading-mode state that button3_Click and button5_Click save before they switch
		/// checkBox1 off; checkBox1Timer's tick writes it back.
		/// </summary>
		private bool checkBox1State;
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, so its tick can set the ribbon checkbox
		/// directly; 500 is in milliseconds.
		/// </summary>
		private System.Windows.Forms.Timer checkBox1Timer = new System.Windows.Forms.Timer { Interval = 500 };
		/// <summary>
		/// True while a FormMatch is being built. The build moves Word's selection once per
		/// character, and while this flag is set the selection handler doesn't rebuild the context
		/// menus. It is cleared at the end of each build.
		/// </summary>
		public bool formMatchOnProducing;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent creates the ribbon controls that the tick lambda touches. The lambda
		/// stops the timer before it restores checkBox1, so each Start produces exactly one
		/// restore.
		/// </summary>
		public RibbonSpeak()
			: base(Globals.Factory.GetRibbonFactory())
		{
			InitializeComponent();
			checkBox1Timer.Tick += (s, e) => { checkBox1Timer.Stop(); checkBox1.Checked = checkBox1State; };
		}

		/// <summary>
		/// Order matters here. The lists are filled before their saved indexes are applied. reg and
		/// checkedStr are built by calling the click and text handlers with null arguments, so they
		/// match the restored values. The selection handler is hooked last.
		/// </summary>
		private void RibbonSpeak_Load(object sender, RibbonUIEventArgs e)
		{
			speaker = new System.Speech.Synthesis.SpeechSynthesizer();
			speaker.SpeakStarted += new EventHandler<System.Speech.Synthesis.SpeakStartedEventArgs>(speaker_SpeakStarted);
			speaker.SpeakCompleted += new EventHandler<System.Speech.Synthesis.SpeakCompletedEventArgs>(speaker_SpeakCompleted);
			speaker.StateChanged += new EventHandler<System.Speech.Synthesis.StateChangedEventArgs>(speaker_StateChanged);
			// Local helper: each dropdown item has to be created by the ribbon factory before it
			// can be added to a list.
			void addItem(RibbonDropDown dropDown, string label)
			{
				RibbonDropDownItem item = this.Factory.CreateRibbonDropDownItem();
				item.Label = label;
				dropDown.Items.Add(item);
			}
			// Both voice lists hold every installed voice, and both rate lists the rates -10 to 10.
			foreach (System.Speech.Synthesis.InstalledVoice voice in speaker.GetInstalledVoices())
			{
				addItem(dropDown1, voice.VoiceInfo.Name);
				addItem(dropDown3, voice.VoiceInfo.Name);
			}
			// The rate lists hold the 21 labels "-10" to "10", so item index k stands for rate k -
			// 10 and index 10 means rate 0. The speaking code turns the label back into a number
			// with Convert.ToInt32.
			for (int rate = -10; rate <= 10; rate++)
			{
				addItem(dropDown4, rate.ToString());
				addItem(dropDown5, rate.ToString());
			}
			//程序設定之讀取
			this.dropDown1.SelectedItemIndex = WordSpeakAddIn.Properties.Settings.Default.chineseVoiceEngineIndex;
			// The saved settings are item indexes, not rates or voice names: a saved
			// chineseVoiceRate of 13 selects the label "3". Voice indexes follow the order in
			// which GetInstalledVoices returned the voices.
			this.dropDown4.SelectedItemIndex = WordSpeakAddIn.Properties.Settings.Default.chineseVoiceRate;
			this.dropDown3.SelectedItemIndex = WordSpeakAddIn.Properties.Settings.Default.englishVoiceEngineIndex;
			this.dropDown5.SelectedItemIndex = WordSpeakAddIn.Properties.Settings.Default.englishVoiceRate;
			this.spaceBreakChb.Checked = WordSpeakAddIn.Properties.Settings.Default.spaceBreak;
			this.editBox2.Text = WordSpeakAddIn.Properties.Settings.Default.checkedStr;
			this.checkBox9.Checked = WordSpeakAddIn.Properties.Settings.Default.boolRightClick;
			// Zhuyin symbols and tone marks are read with the Chinese voice.
			zuyinPattern = new Regex("[ㄅ-ㄩ˙ˊˇˋ]");
			listRange = new List<Microsoft.Office.Interop.Word.Range>();
			sndPlayer = new SoundPlayer();
			tmpFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WordSpeakAddIn_lookupDic.txt");
			// One dictionary form serves the whole session and is reused by button6_Click_1.
			frmLookupDictionary = new Form1();
			// spaceBreakChb_Click builds reg from the restored checkbox, and editBox2_TextChanged
			// copies the restored text into checkedStr. Both also push their values into any open
			// MyTaskPane.
			spaceBreakChb_Click(null, null);
			editBox2_TextChanged(null, null);
			// Hooked only after listRange exists, because the handler appends to listRange on
			// every selection change.
			Globals.ThisAddIn.Application.WindowSelectionChange += new ApplicationEvents4_WindowSelectionChangeEventHandler(Application_WindowSelectionChange);
			// At startup the items go onto every command bar through funAddCustomRightClickMenu;
			// later rebuilds touch only the five named bars.
			if (checkBox9.Checked) { funAddCustomRightClickMenu(); }
		}

		/// <summary>
		/// Mirrors this checkbox into each MyTaskPane. Ribbon and pane names don't line up:
		/// checkBox5 maps to the pane's checkBox1, checkBox2 to checkBox4, checkBox4 to checkBox2,
		/// checkBox3 to checkBox3, checkBox8 to checkBox5 and checkBox1 to checkBox6. Check the
		/// pane's field when editing any of these handlers.
		/// </summary>
		public void checkBox5_Click(object sender, RibbonControlEventArgs e)
		{	
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).checkBox1.Checked = checkBox5.Checked;
				}
			}
		}

		/// <summary>
		/// checkedStr is set first, so break detection follows the new text even when no task pane
		/// is open.
		/// </summary>
		public void editBox2_TextChanged(object sender, RibbonControlEventArgs e)
		{
			checkedStr = editBox2.Text;
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).textBox2.Text = editBox2.Text;
				}
			}
		}

		/// <summary>
		/// Restores the default break characters and turns whitespace breaking on. It then calls
		/// editBox2_TextChanged and spaceBreakChb_Click directly, so checkedStr and reg follow the
		/// values set in code, and finally copies both values into each MyTaskPane.
		/// </summary>
		public void button1_Click(object sender, RibbonControlEventArgs e)
		{
			spaceBreakChb.Checked = true;
			editBox2.Text = "()[].。,，?？！!；;：:（）［］①②③④⑤⑥⑦⑧⑨⑩⑴⑵⑶⑷⑸⑹⑺⑻⑼⑽";
			editBox2_TextChanged(sender, e);
			this.spaceBreakChb_Click(sender, e);
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).spaceBreakChb.Checked = this.spaceBreakChb.Checked;
					((MyTaskPane)cstr.Control).textBox2.Text = this.editBox2.Text;
				}
			}
		}

		/// <summary>
		/// Hides or shows every picture, both inline ones and those inside text boxes, by changing
		/// brightness. Right-click items are switched off through checkBox9_Click for the run and
		/// back on at the end, which saves that setting twice. checkBox2 is set so that later
		/// clicks on a picture also toggle it. Unprotecting may fail harmlessly; read-only
		/// protection returns only while reading mode is on.
		/// </summary>
		public void button2_Click(object sender, RibbonControlEventArgs e) //show or hide images
		{
			var formerSpeakStatu = checkBox9.Checked;
			if (formerSpeakStatu) { checkBox9.Checked = false; checkBox9_Click(null, null); }
			checkBox2.Checked = true;
			InlineShape ils;
			try
			{
				Globals.ThisAddIn.Application.ActiveDocument.Unprotect();
			}
			catch (Exception)
			{
			}
			//for InlineShapeImage
			foreach (InlineShape ils_1 in Globals.ThisAddIn.Application.ActiveDocument.InlineShapes)
			{
				ils = ils_1;
				// Length is checked first because Substring(0, 1) throws on an empty title.
				if (ils.Title.Length > 0 && ils.Title.Substring(0, 1) == "^") //Images whose title starts with "^" are not hidden or shown here.
				{
					continue;
				}
				// Brightness 0.5 counts as shown: adding 0.5 gives 1.0, which renders the picture
				// white, and a thin black dashed outline marks where it sits. Any other value
				// counts as hidden and is lowered by 0.5, so 1.0 returns to 0.5, and a picture
				// edited to 0.7 would drop to 0.2.
				if (ils.PictureFormat.Brightness == 0.5f)
				{
					ils.PictureFormat.IncrementBrightness(0.5f);
					ils.Line.ForeColor.RGB = 0;
					ils.Line.Weight = 0.5f;
					ils.Line.DashStyle = MsoLineDashStyle.msoLineDash;
				}
				else
				{
					ils.PictureFormat.IncrementBrightness(-0.5f);
				}
			}
			//for ShapeImage
			foreach (Microsoft.Office.Interop.Word.Shape s in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
			{
				// Pictures in a text box are inline shapes of its text frame; they get the same
				// toggle and the same "^" exemption.
				foreach (InlineShape s_ils in s.TextFrame.TextRange.InlineShapes)
				{
					ils = s_ils;
					if (ils.Title.Length > 0 && ils.Title.Substring(0, 1) == "^") //Images whose title starts with "^" are not hidden or shown here.
					{
						continue;
					}
					if (ils.PictureFormat.Brightness == 0.5f)
					{
						ils.PictureFormat.IncrementBrightness(0.5f);
						ils.Line.ForeColor.RGB = 0;
						ils.Line.Weight = 0.5f;
						ils.Line.DashStyle = MsoLineDashStyle.msoLineDash;
					}
					else
					{
						ils.PictureFormat.IncrementBrightness(-0.5f);
					}
				}
			}
			if (checkBox1.Checked)
			{
				// Read-only protection comes back only while reading mode is on; otherwise the
				// document is left unprotected.
				Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading);
			}
			if (formerSpeakStatu) { checkBox9.Checked = true; checkBox9_Click(null, null); }
		}

		public void checkBox2_Click(object sender, RibbonControlEventArgs e)
		{
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).checkBox4.Checked = checkBox2.Checked;
				}
			}
		}

		/// <summary>
		/// Hides or shows the text inside square brackets, both [ ] and full-width ［ ］, by flipping
		/// font transparency between 0 and 1. It switches right-click items and reading mode off
		/// for the run, because it moves Word's selection many times and the selection handler
		/// would otherwise act at each step. Both come back at the end; reading mode only after the
		/// timer delay.
		/// </summary>
		public void button5_Click(object sender, RibbonControlEventArgs e)
		{
			var formerSpeakStatu = checkBox9.Checked;
			if (formerSpeakStatu) { checkBox9.Checked = false; checkBox9_Click(null, null); }
			// Setting checkBox4 means that later clicks on square-bracketed text keep toggling it.
			checkBox4.Checked = true;
			// The saved state is read only when no restore is pending. During that half second
			// checkBox1 shows the forced false, and saving it then would make the restore leave
			// reading mode off. After two quick clicks, both restores use the state from before
			// the first click.
			if (!checkBox1Timer.Enabled) { checkBox1State = checkBox1.Checked; }
			checkBox1.Checked = false;

			// The transparency changes below need an unprotected document; the original protection
			// returns through checkBox1State once the work is done.
			if (Globals.ThisAddIn.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection)
			{
				Globals.ThisAddIn.Application.ActiveDocument.Unprotect();
			}

			//button5_click method body start
			int currentPagerNum = (int)Globals.ThisAddIn.Application.Selection.get_Information(WdInformation.wdActiveEndAdjustedPageNumber);
			// In complex text-box mode, bracket pairs inside each text box are found with .NET
			// regexes on that box's text, and each match's offsets are reused as positions for
			// Word's selection.
			if (checkBox8.Checked) //文字框內容複雜運作
			{
				///set frameTextBoxes' ()[] frame start
				string tmp = "";
				foreach (Microsoft.Office.Interop.Word.Shape s in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
				{
					s.TextFrame.TextRange.Select();
					tmp = s.TextFrame.TextRange.Text;
					// The lazy match splits "[a][b]" into "[a]" and "[b]" and skips "[]", because
					// .+? needs one character. The range from m1.Index + 1 to m1.Index + m1.Length
					// - 1 drops both brackets: in "x[ab]" the match is at 1 with length 4, giving
					// 2 to 4, which is just "ab".
					foreach (Match m1 in Regex.Matches(tmp, @"\[.+?\]"))
					{
						Globals.ThisAddIn.Application.Selection.SetRange(m1.Index + 1, m1.Index + m1.Length - 1);
						// Opacity flip: transparency 0 (visible) becomes 1 (invisible), and any
						// other value, including that of a mixed range, becomes 0.
						if (Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency == 0.0f) { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 1.0f; }
						else { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 0.0f; }
						try
						{
							// Moving the selection makes Application_WindowSelectionChange append
							// to listRange, and popping the newest entry after each step keeps the
							// history to the user's own selections. RemoveAt(-1) on an empty list
							// throws, and the catch absorbs that.
							listRange.RemoveAt(listRange.Count - 1);
						}
						catch (Exception)
						{
						}
					}
					// Another pop follows each bracket kind, so each text box drops two entries in
					// addition to one per match.
					try
					{
						listRange.RemoveAt(listRange.Count - 1);
					}
					catch (Exception ex) { }
					// The same toggle for full-width ［ ］ pairs in the same text.
					foreach (Match m2 in Regex.Matches(tmp, @"［.+?］"))
					{
						Globals.ThisAddIn.Application.Selection.SetRange(m2.Index + 1, m2.Index + m2.Length - 1);
						if (Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency == 0.0f) { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 1.0f; }
						else { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 0.0f; }
						try
						{
							listRange.RemoveAt(listRange.Count - 1);
						}
						catch (Exception ex) { }
					}
					try
					{
						listRange.RemoveAt(listRange.Count - 1);
					}
					catch (Exception ex) { }
				}
				///set frameTextBoxes' ()[] frame end
			}
			///avoid the list being changed, set main doc's range () frame start
			Globals.ThisAddIn.Application.ActiveDocument.Content.Select();
			// Find settings belong to the selection and persist between searches; clearing the
			// formatting on the search and on its replacement keeps criteria from an earlier Find
			// from narrowing this one.
			Globals.ThisAddIn.Application.Selection.Find.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.Text = "";
			// With wildcards on, ? is any one character and * any run, so the pattern needs at
			// least one character between the full-width brackets. ASCII brackets are wildcard
			// syntax, which is why the later pattern escapes them with a backslash.
			Globals.ThisAddIn.Application.Selection.Find.MatchWildcards = true;
			Globals.ThisAddIn.Application.Selection.Find.Text = @"［?*］";

			// Each successful Execute selects the next match after the current selection, so the
			// loop walks the document once and stops when Execute finds nothing.
			while (Globals.ThisAddIn.Application.Selection.Find.Execute())
			{
				if (Globals.ThisAddIn.Application.Selection.Find.Found)
				{
					// Start + 1 and End - 1 skip the brackets: a match from 10 to 15, "［abc］",
					// gives the inner range 11 to 14, "abc".
					int affectS = Globals.ThisAddIn.Application.Selection.Start + 1;
					int affectE = Globals.ThisAddIn.Application.Selection.End - 1;
					try
					{
						if (Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency == 0.0f)
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 1.0f;
						}
						else
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 0.0f;
						}
						// Here the pop shares the try with the toggle, so an empty listRange only
						// skips the pop after the toggle is done.
						listRange.RemoveAt(listRange.Count - 1);
					}
					catch (Exception ex) { }
				}
				else
				{
					break;
				}
			}
			///avoid the list being changed, set main doc's range () frame end

			/// real text can select
			Globals.ThisAddIn.Application.ActiveDocument.Content.Select();
			// The same pass for ASCII brackets; the whole content is selected again so that Find
			// starts from the top.
			Globals.ThisAddIn.Application.Selection.Find.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.Text = "";
			Globals.ThisAddIn.Application.Selection.Find.MatchWildcards = true;
			Globals.ThisAddIn.Application.Selection.Find.Text = @"\[?*\]";

			while (Globals.ThisAddIn.Application.Selection.Find.Execute())
			{
				if (Globals.ThisAddIn.Application.Selection.Find.Found)
				{
					int affectS = Globals.ThisAddIn.Application.Selection.Start + 1;
					int affectE = Globals.ThisAddIn.Application.Selection.End - 1;
					try
					{
						if (Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency == 0.0f)
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 1.0f;
						}
						else
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 0.0f;
						}
						listRange.RemoveAt(listRange.Count - 1);
					}
					catch (Exception ex) { }
				}
				else
				{
					break;
				}
			}

			// Two more entries are dropped, as many as the two whole-document selections above
			// added.
			try
			{
				listRange.RemoveAt(listRange.Count - 1);
				listRange.RemoveAt(listRange.Count - 1);
			}
			catch (Exception ex) { }
			// currentPagerNum was read from the selection before any of this ran. Going back to
			// that page restores the view, but the cursor lands at the start of the page rather
			// than where it was.
			Globals.ThisAddIn.Application.Selection.GoTo(WdGoToItem.wdGoToPage, Type.Missing, currentPagerNum, Type.Missing);
			//by default, the last setting of selection was the result end position of above codes performed.

			//button5_click method body end

			if (checkBox1State) { try { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); } catch (Exception ex) { } }
			// checkBox1 is restored half a second later by a timer on this thread, so this method
			// returns before checkBox1 changes back; another click before then restarts the wait.
			checkBox1Timer.Stop();
			checkBox1Timer.Start();
			if (formerSpeakStatu) { checkBox9.Checked = true; checkBox9_Click(null, null); }
		}

		/// <summary>
		/// Toggles the text of every floating shape's text frame at once, with the same 0/1
		/// transparency flip. It sets checkBox3 so that later clicks on a text box keep toggling
		/// it. It unprotects when needed and restores read-only protection only while reading mode
		/// is on. It selects nothing, so it leaves checkBox1 and checkBox9 alone.
		/// </summary>
		public void button4_Click(object sender, RibbonControlEventArgs e) //show or hide the text of text boxes
		{
			checkBox3.Checked = true;
			if (Globals.ThisAddIn.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection)
			{
				Globals.ThisAddIn.Application.ActiveDocument.Unprotect();
			}
			// A text box counts as shown or hidden by its first character.
			foreach (Microsoft.Office.Interop.Word.Shape s in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
			{
				if (s.TextFrame.TextRange.Font.Fill.Transparency == 0.0f) { s.TextFrame.TextRange.Font.Fill.Transparency = 1.0f; }
				else { s.TextFrame.TextRange.Font.Fill.Transparency = 0.0f; }
			}
			if (checkBox1.Checked)
			{
				Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading);
			}
		}

		public void checkBox4_Click(object sender, RibbonControlEventArgs e)
		{
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).checkBox2.Checked = checkBox4.Checked;
				}
			}
		}

		/// <summary>
		/// Enables checkBox3 and button4 only while checkBox8 is off, the same rule that
		/// checkBox8_Click applies.
		/// </summary>
		public void checkBox6_Click(object sender, RibbonControlEventArgs e)
		{
			checkBox3.Enabled = button4.Enabled = !checkBox8.Checked;
		}

		public void checkBox3_Click(object sender, RibbonControlEventArgs e)
		{
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).checkBox3.Checked = checkBox3.Checked;
				}
			}
		}

		private void button6_Click(object sender, RibbonControlEventArgs e)
		{
		}

		/// <summary>
		/// Shows or hides each custom task pane whose control is named MyTaskPane. The two loops
		/// differ only in the Visible value, and a pane that throws while being read or set is
		/// skipped.
		/// </summary>
		public void checkBox7_Click(object sender, RibbonControlEventArgs e)
		{
			if (checkBox7.Checked)
			{
				for (int j = 0; j < Globals.ThisAddIn.CustomTaskPanes.Count; j++)
				{
					try
					{
						if (Globals.ThisAddIn.CustomTaskPanes.ElementAt(j).Control.Name == "MyTaskPane")
						{
							Globals.ThisAddIn.CustomTaskPanes.ElementAt(j).Visible = true;
						}
					}
					catch (Exception ex)
					{
					}
				}
			}
			else
			{
				for (int j = 0; j < Globals.ThisAddIn.CustomTaskPanes.Count; j++)
				{
					try
					{
						if (Globals.ThisAddIn.CustomTaskPanes.ElementAt(j).Control.Name == "MyTaskPane")
						{
							Globals.ThisAddIn.CustomTaskPanes.ElementAt(j).Visible = false;
						}
					}
					catch (Exception ex)
					{
					}
				}
			}
		}

		/// <summary>
		/// In complex text-box mode a click inside a text box goes to the selection handler's
		/// bracket and sentence logic instead of the whole-box toggle. The toggle controls are
		/// therefore disabled while this mode is on: checkBox3 and button4 on the ribbon, and
		/// checkBox3 and button3 on the pane.
		/// </summary>
		public void checkBox8_Click(object sender, RibbonControlEventArgs e)
		{
			checkBox3.Enabled = button4.Enabled = !checkBox8.Checked;
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).checkBox5.Checked = checkBox8.Checked;
					((MyTaskPane)cstr.Control).checkBox3.Enabled = ((MyTaskPane)cstr.Control).button3.Enabled = !checkBox8.Checked;
				}
			}
		}
		/// <summary>
		/// Rebuilds the break regex: unchecked gives "\r|\n", checked gives "\r|\n|\s", so any
		/// whitespace character, including a space or a tab, then ends a sentence. The pattern is
		/// tested on one character at a time, so the order of the alternatives doesn't matter.
		/// </summary>
		public void spaceBreakChb_Click(object sender, RibbonControlEventArgs e)
		{
			string str = "\r|\n";
			if (spaceBreakChb.Checked)
			{
				str = str + @"|\s";
			}
			reg = new Regex(@str);
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).spaceBreakChb.Checked = this.spaceBreakChb.Checked;
				}
			}
		}

		/// <summary>
		/// Shows or hides each pane whose control is named DictionaryTaskPane; showing also sets
		/// its width to 600, and a pane that throws is skipped.
		/// </summary>
		private void checkBox6_Click_1(object sender, RibbonControlEventArgs e)
		{
			if (checkBox6.Checked)
			{
				for (int i = 0; i < Globals.ThisAddIn.CustomTaskPanes.Count; i++)
				{
					try
					{
						if (Globals.ThisAddIn.CustomTaskPanes.ElementAt(i).Control.Name == "DictionaryTaskPane")
						{
							Globals.ThisAddIn.CustomTaskPanes.ElementAt(i).Visible = true;
							Globals.ThisAddIn.CustomTaskPanes.ElementAt(i).Width = 600;
						}
					}
					catch (Exception ex)
					{
					}
				}

			}
			else
			{
				for (int i = 0; i < Globals.ThisAddIn.CustomTaskPanes.Count; i++)
				{
					try
					{
						if (Globals.ThisAddIn.CustomTaskPanes.ElementAt(i).Control.Name == "DictionaryTaskPane")
						{
							Globals.ThisAddIn.CustomTaskPanes.ElementAt(i).Visible = false;
						}
					}
					catch (Exception ex)
					{
					}
				}
			}
		}


		#region dictionary lookup
		private void button6_Click_1(object sender, RibbonControlEventArgs e)
		{
			// ShowDialog blocks until the form closes. A form closed after ShowDialog is hidden
			// rather than disposed, which lets the same instance be shown again.
			frmLookupDictionary.ShowDialog();
		}
		#endregion


		#region char language match and translate game
		//只有標爲黃色的內容才會被拿來測試
		private void button7_Click(object sender, RibbonControlEventArgs e)
		{
			// Building a game moves the selection one character at a time. With reading mode on,
			// the selection handler would react to those selections, for example by toggling and
			// reading a picture met on the way, so the game refuses to start.
			if (checkBox1.Checked) { System.Windows.Forms.MessageBox.Show("請取消啟動語音念讀，然後再試一次!"); return; }
			// Start equal to End means nothing is selected, and the game would have no content.
			if (Globals.ThisAddIn.Application.Selection.FormattedText.Start == Globals.ThisAddIn.Application.Selection.FormattedText.End) { System.Windows.Forms.MessageBox.Show("請選取部份或全部內容進行測驗!"); return; }
			FormMatch fm = new FormMatch();
			// Yes builds character mode through formMatch_Load, No builds word mode through
			// formMatch_Load2. The handler is attached before ShowDialog, so it runs while the
			// form loads and before the form appears.
			DialogResult result = System.Windows.Forms.MessageBox.Show("按Yes選擇生字模式\n按No選擇語詞模式", "遊戲配對模式", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
			if (result == DialogResult.Yes) { fm.Load += new System.EventHandler(this.formMatch_Load); } else { fm.Load += new System.EventHandler(this.formMatch_Load2); }
			fm.ShowDialog();
		}

		/// <summary>
		/// Builds a character-mode game without the tile's clone or getUniqId. Each yellow word
		/// character becomes a target in flowLayoutPanel1, and the first occurrence of each
		/// text-plus-font-plus-spoken-character key also gets a draggable tile on the form. The
		/// rest of the selection is copied into the flow panel as plain tiles or pictures, and the
		/// tiles are then scattered over panel1's quadrants.
		/// </summary>
		private void formMatch_Load4(object sender, EventArgs e)
		{
			this.formMatchOnProducing = true;
			FormMatch tmp = sender as FormMatch;
			RibbonSpeak.matchGameWrongCharDic.Clear();
			RibbonSpeak.matchGameTestCharDic.Clear();
			Random random = new Random();
			// Start and End are read once into i and t, because the loop below moves the selection
			// away from them.
			Microsoft.Office.Interop.Word.Range r = Globals.ThisAddIn.Application.Selection.FormattedText;
			int i = r.Start;
			int t = r.End;

			// Each picture is made one point smaller and then restored, so it ends at its original
			// size; a picture that refuses is skipped.
			foreach (InlineShape il in Globals.ThisAddIn.Application.Selection.InlineShapes)
			{
				try
				{
					il.Height -= 1;
					il.Width -= 1;
					il.Height += 1;
					il.Width += 1;
				}
				catch (Exception exception)
				{
				}
			}
			// A progress form is shown without blocking while the build runs, and closed after the
			// tiles are placed.
			FormPreLoad f2 = new FormPreLoad();
			f2.StartPosition = FormStartPosition.CenterParent;
			f2.Show();
			// Each position from i to t - 1 is selected on its own, so the checks below see a
			// single position at a time.
			for (int j = i; j < t; j++) // any pic will split up to one or more parts
			{
				Globals.ThisAddIn.Application.Selection.SetRange(j, j + 1);
				UserControl1 b = new UserControl1(); //配對按鈕              
				b.FlatStyle = FlatStyle.Flat;// Change options as they apply to look of your button
				// A target needs both yellow highlight and a word character; yellow punctuation or
				// a yellow space is treated as ordinary text. The target's ForeColor is also set
				// to yellow, and btnAbove_MouseUp reads that color as "not yet matched" and turns
				// it red on a match.
				if (Globals.ThisAddIn.Application.Selection.Range.HighlightColorIndex == WdColorIndex.wdYellow && Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w"))
				{
					b.ForeColor = System.Drawing.Color.Yellow; //重要！為了後面的判斷
					b.BackColor = System.Drawing.Color.Yellow;
					b.FlatAppearance.BorderColor = System.Drawing.Color.Black;
					b.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
					b.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Yellow;
					string realStr = "";
					//以下判斷取出整個語詞進行念讀
					int stuckIndex = j;
					int stuckIndex1 = j;
					int stuckIndex2 = j;
					// Finds the whole word around j without leaving the selection: stuckIndex1
					// walks left and stuckIndex2 walks right while characters match \w, stepping
					// back one at the first miss. With "中文字" at 100 to 102 and j = 101, they end
					// at 100 and 102, and realStr becomes the character at offset 1 of the
					// formatStr result.
					while (stuckIndex1 > i) { stuckIndex1--; Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex1, stuckIndex1 + 1); if (!Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w")) { stuckIndex1++; break; } }
					while (stuckIndex2 < t - 1) { stuckIndex2++; Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex2, stuckIndex2 + 1); if (!Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w")) { stuckIndex2--; break; } }
					Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex1, stuckIndex2 + 1);
					realStr = Globals.ThisAddIn.Application.Selection.Text.formatStr();
					realStr = realStr.Substring(stuckIndex - stuckIndex1, 1); //取出單字以供念讀
					b.realPronounceStr = realStr;
					Globals.ThisAddIn.Application.Selection.SetRange(j, j + 1);
					// The key joins the character, its font name and realStr, so the same glyph in
					// two fonts gets two tiles, while a repeat in the same font shares one.
					if (!RibbonSpeak.matchGameTestCharDic.ContainsKey(Globals.ThisAddIn.Application.Selection.Text + Globals.ThisAddIn.Application.Selection.Font.Name + realStr))
					{
						RibbonSpeak.matchGameTestCharDic.Add(Globals.ThisAddIn.Application.Selection.Text + Globals.ThisAddIn.Application.Selection.Font.Name + realStr, true); //字 + 字型 + 真正單字
						UserControl1 b2 = new UserControl1();
						b2.realPronounceStr = realStr;
						b2.BackColor = System.Drawing.Color.White;
						b2.ForeColor = System.Drawing.Color.Red;
						b2.FlatStyle = FlatStyle.Flat;
						b2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
						// The tile takes the target's text and font, with the size raised by the
						// form's trackBar1 value, so tiles can be drawn larger than the text in
						// the flow panel.
						b2.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size + tmp.trackBar1.Value);
						b2.AutoSize = true;
						tmp.Controls.Add(b2);
						// Child index 0 puts the tile in front of the flow panel and the other
						// controls, so it stays visible while dragged over targets.
						tmp.Controls.SetChildIndex(b2, 0);
						b2.Draggable(true);
						b2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAbove_MouseDown);
						b2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnAbove_MouseUp);
						// Placed at random inside panel1; Tag keeps this spot as the tile's home,
						// where a wrong drop sends it back.
						b2.Left = tmp.panel1.Left + random.Next(0, tmp.panel1.Width - b2.Width);
						b2.Top = tmp.panel1.Top + random.Next(0, tmp.panel1.Height - b2.Height);
						b2.Tag = new int[] { b2.Left, b2.Top };
					}
				}
				// An inline picture is copied as an image through the clipboard into a PictureBox,
				// replacing whatever the clipboard held. The PictureBox's Tag holds the picture's
				// title for pictureBox1_Click to read aloud, and continue skips the text tile for
				// this position.
				if (Globals.ThisAddIn.Application.Selection.Type == WdSelectionType.wdSelectionInlineShape)
				{
					Globals.ThisAddIn.Application.Selection.CopyAsPicture();
					System.Windows.Forms.PictureBox pic = new System.Windows.Forms.PictureBox();
					tmp.flowLayoutPanel1.Controls.Add(pic);
					pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
					pic.Image = System.Windows.Forms.Clipboard.GetImage();
					pic.Tag = Globals.ThisAddIn.Application.Selection.InlineShapes[1].Title;
					pic.Click += new System.EventHandler(this.pictureBox1_Click);
					continue;
				}
				else
				{
					b.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
					b.AutoSize = true;
					tmp.flowLayoutPanel1.Controls.Add(b);
					// A whitespace tile gets no border and no hover color, so it reads as a gap.
					if (Regex.IsMatch(b.getText(), @"\s"))
					{
						b.FlatAppearance.BorderSize = 0;
						b.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
						b.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
						// A paragraph mark ends the row. Empty filler tiles are appended until one
						// lands at a smaller Left than the one before, meaning the flow panel
						// wrapped it onto a new row; that filler is removed and the loop stops.
						// With fillers at 240 and 280 and no room for one at 320, the next wraps
						// to 0 and is removed.
						if (Regex.IsMatch(b.getText(), @"\r"))
						{
							b.AutoSize = false;
							b.Width = 0;
							var fColLeft = b.Left;
							if (fColLeft < b.Width) { tmp.flowLayoutPanel1.Controls.Remove(b); }
							else
							{
								while (true)
								{
									UserControl1 b2 = new UserControl1();
									b2.setTxt("", Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
									b2.FlatStyle = FlatStyle.Flat;
									b2.FlatAppearance.BorderSize = 0;
									b2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
									b2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
									b2.AutoSize = true;
									tmp.flowLayoutPanel1.Controls.Add(b2);
									if (b2.Left < fColLeft)
									{
										tmp.flowLayoutPanel1.Controls.Remove(b2);
										break;
									}
									else
									{
										fColLeft = b2.Left;
									}
								}
							}
						}
					}
					b.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_Click);
				}
			}
			Random random2 = new Random();
			// Scatter pass over the form's own controls, not the flow panel's. It skips controls
			// that aren't tiles and the three tiles whose text marks them as the form's retry and
			// page buttons. The index modulo 4 picks a quadrant of panel1: 0 top-left, 1
			// top-right, 2 bottom-left, 3 bottom-right. The two ifs pull a tile back inside when
			// it overflows.
			for (int j = 0; j < tmp.Controls.Count; j++)//控制項隨機配置 1 2 3 4區
			{
				if (!(tmp.Controls[j] is UserControl1) || ((UserControl1)tmp.Controls[j]).getText() == "重試" || ((UserControl1)tmp.Controls[j]).getText() == "上一頁" || ((UserControl1)tmp.Controls[j]).getText() == "下一頁") { continue; }
				Debug.Print(j.ToString());
				if (j % 4 == 0)
				{
					// With panel1 at Left 10 and Width 400, index 8 gets a Left from 10 to 209. A
					// 60-wide tile starting at 180 would end at 240, past the middle at 210, so it
					// is moved to 150.
					tmp.Controls[j].Left = tmp.panel1.Left + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width / 2)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height / 2)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 1)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 2)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width / 2)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 3)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else
				{
				}
			}
			f2.Close();
			// No key added means nothing highlighted in yellow was found; the user is told, and
			// the form is closed before it ever shows.
			if (RibbonSpeak.matchGameTestCharDic.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("你所選取的內容中，沒有任何字具有黃底色的高亮顯示，以做為生字測試之用，因此本測驗不具任何功用!");
				tmp.Close();
			}
			this.formMatchOnProducing = false;
		}

		/// <summary>
		/// Word-mode build: a run of consecutive yellow word characters becomes one target and one
		/// tile, so the player matches whole highlighted words. The rest follows formMatch_Load.
		/// Pictures are copied into PictureBoxes, whitespace becomes borderless gaps and paragraph
		/// marks end rows. Tiles are keyed by getUniqId and scattered over panel1's quadrants.
		/// </summary>
		private void formMatch_Load2(object sender, EventArgs e)
		{
			this.formMatchOnProducing = true;
			FormMatch tmp = sender as FormMatch;
			RibbonSpeak.matchGameWrongCharDic.Clear();
			RibbonSpeak.matchGameTestCharDic.Clear();
			Random random = new Random();

			Microsoft.Office.Interop.Word.Range r = Globals.ThisAddIn.Application.Selection.FormattedText;
			int i = r.Start;
			int t = r.End;

			foreach (InlineShape il in Globals.ThisAddIn.Application.Selection.InlineShapes)
			{
				try
				{
					il.Height -= 1;
					il.Width -= 1;
					il.Height += 1;
					il.Width += 1;
				}
				catch (Exception exception)
				{
				}
			}
			FormPreLoad f2 = new FormPreLoad();
			f2.StartPosition = FormStartPosition.CenterParent;
			f2.Show();
			for (int j = i; j < t; j++) //任何圖片都會被拆解為單一或多個部份
			{
				Globals.ThisAddIn.Application.Selection.SetRange(j, j + 1);
				UserControl1 b = new UserControl1(); //配對按鈕
				b.FlatStyle = FlatStyle.Flat; // Change options as they apply to look of your button
				if (Globals.ThisAddIn.Application.Selection.Range.HighlightColorIndex == WdColorIndex.wdYellow && Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w"))
				{
					b.ForeColor = System.Drawing.Color.Yellow; //重要！為了後面的判斷
					b.BackColor = System.Drawing.Color.Yellow;
					b.FlatAppearance.BorderColor = System.Drawing.Color.Black;
					b.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
					b.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Yellow;
					b.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
					// Joins the following yellow word characters into the same target, calling
					// setTxt for each one and advancing j past it so that the outer loop doesn't
					// visit it again. The bound j < t - 2 stops joining at position t - 2: with t
					// = 10, a run from 6 ends at 8, and position 9 becomes its own target.
					while (j < t - 2) //判斷如果後面的字(i + 1)也有黃色則把語詞連結成一個整體來念讀
					{
						Globals.ThisAddIn.Application.Selection.SetRange(j + 1, j + 2);
						if (Globals.ThisAddIn.Application.Selection.Range.HighlightColorIndex == WdColorIndex.wdYellow && Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w"))
						{
							b.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
							j++;
						}
						else { break; }
					}
					// Only a target that stayed a single character gets realPronounceStr, found
					// with the same word scan as in character mode; a joined word is spoken from
					// its own text.
					if (b.getText().Length == 1)
					{

						string realStr = "";
						//以下判斷取出整個語詞進行念讀
						int stuckIndex = j;
						int stuckIndex1 = j;
						int stuckIndex2 = j;
						while (stuckIndex1 > i) { stuckIndex1--; Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex1, stuckIndex1 + 1); if (!Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w")) { stuckIndex1++; break; } }
						while (stuckIndex2 < t - 1) { stuckIndex2++; Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex2, stuckIndex2 + 1); if (!Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w")) { stuckIndex2--; break; } }
						Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex1, stuckIndex2 + 1);
						realStr = Globals.ThisAddIn.Application.Selection.Text.formatStr();
						realStr = realStr.Substring(stuckIndex - stuckIndex1, 1); //取出單字以供念讀
						b.realPronounceStr = realStr;
					}
					// getUniqId decides sharing: targets with the same id share one tile, which
					// the player must drop on each of them in turn.
					if (!RibbonSpeak.matchGameTestCharDic.ContainsKey(b.getUniqId()))
					{
						RibbonSpeak.matchGameTestCharDic.Add(b.getUniqId(), true);
						// The tile starts as a copy of the target, and its labels' font sizes are
						// then raised by trackBar1's value.
						UserControl1 b2 = b.clone();
						b2.addEachLabelFontSize(tmp.trackBar1.Value);
						b2.BackColor = System.Drawing.Color.White;
						b2.ForeColor = System.Drawing.Color.Red;
						b2.FlatStyle = FlatStyle.Flat;
						b2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
						b2.AutoSize = true;
						tmp.Controls.Add(b2);
						tmp.Controls.SetChildIndex(b2, 0);
						b2.Draggable(true);
						b2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAbove_MouseDown);
						b2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnAbove_MouseUp);
						b2.Left = tmp.panel1.Left + random.Next(0, tmp.panel1.Width - b2.Width);
						b2.Top = tmp.panel1.Top + random.Next(0, tmp.panel1.Height - b2.Height);
						b2.Tag = new int[] { b2.Left, b2.Top };
					}
				}
				else
				{
					if (Globals.ThisAddIn.Application.Selection.Type == WdSelectionType.wdSelectionInlineShape)
					{
						Globals.ThisAddIn.Application.Selection.CopyAsPicture();
						System.Windows.Forms.PictureBox pic = new System.Windows.Forms.PictureBox();
						tmp.flowLayoutPanel1.Controls.Add(pic);
						pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						pic.Image = System.Windows.Forms.Clipboard.GetImage();
						pic.Tag = Globals.ThisAddIn.Application.Selection.InlineShapes[1].Title;
						pic.Click += new System.EventHandler(this.pictureBox1_Click);
						continue;
					}
					if (Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\s"))
					{
						// Whitespace targets are emptied and drawn as borderless gaps; the
						// paragraph-mark filler logic follows as in character mode.
						b.Text = "";
						b.FlatAppearance.BorderSize = 0;
						b.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
						b.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
						if (Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\r"))
						{
							// b isn't in the panel yet, so its Left is the default 0; with Width 0
							// the removal test is false, and the filler loop always runs.
							b.AutoSize = false;
							b.Width = 0;
							var fColLeft = b.Left;
							if (fColLeft < b.Width) { tmp.flowLayoutPanel1.Controls.Remove(b); }
							else
							{
								while (true)
								{
									UserControl1 b2 = new UserControl1();
									b2.setTxt("", Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
									b2.FlatStyle = FlatStyle.Flat;
									b2.FlatAppearance.BorderSize = 0;
									b2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
									b2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
									b2.AutoSize = true;
									tmp.flowLayoutPanel1.Controls.Add(b2);
									if (b2.Left < fColLeft)
									{
										tmp.flowLayoutPanel1.Controls.Remove(b2);
										break;
									}
									else
									{
										fColLeft = b2.Left;
									}
								}
							}
						}
					}
					else
					{
						b.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
					}
				}
				// Every position that isn't a picture, target or not, ends up as one tile in the
				// flow panel with btnDown_Click attached. This keeps the panel's order the same as
				// the order of the text.
				b.AutoSize = true;
				tmp.flowLayoutPanel1.Controls.Add(b);
				b.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_Click);
			}
			Random random2 = new Random();
			for (int j = 0; j < tmp.Controls.Count; j++)//控制項隨機配置 1 2 3 4區
			{
				if (!(tmp.Controls[j] is UserControl1) || ((UserControl1)tmp.Controls[j]).getText() == "重試" || ((UserControl1)tmp.Controls[j]).getText() == "上一頁" || ((UserControl1)tmp.Controls[j]).getText() == "下一頁") { continue; }
				Debug.Print(j.ToString());
				if (j % 4 == 0)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width / 2)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height / 2)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 1)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 2)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width / 2)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 3)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else
				{
				}
			}
			f2.Close();
			if (RibbonSpeak.matchGameTestCharDic.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("你所選取的內容中，沒有任何字具有黃底色的高亮顯示，以做為生字測試之用，因此本測驗不具任何功用!");
				tmp.Close();
			}
			this.formMatchOnProducing = false;
		}

		/// <summary>
		/// Character-mode build, the path that Yes chooses in button7_Click. Each yellow word
		/// character becomes its own target, with realPronounceStr set to the character at its
		/// offset in the formatStr result of the surrounding word. Targets with the same getUniqId
		/// share one draggable tile. Other characters become plain tiles, pictures become clickable
		/// PictureBoxes, and the draggable tiles are scattered over panel1's four quadrants before
		/// the form appears.
		/// </summary>
		private void formMatch_Load(object sender, EventArgs e)
		{
			this.formMatchOnProducing = true;
			FormMatch tmp = sender as FormMatch;
			RibbonSpeak.matchGameWrongCharDic.Clear();
			RibbonSpeak.matchGameTestCharDic.Clear();
			Random random = new Random();

			Microsoft.Office.Interop.Word.Range r = Globals.ThisAddIn.Application.Selection.FormattedText;
			int i = r.Start;
			int t = r.End;

			foreach (InlineShape il in Globals.ThisAddIn.Application.Selection.InlineShapes)
			{
				try
				{
					il.Height -= 1;
					il.Width -= 1;
					il.Height += 1;
					il.Width += 1;
				}
				catch (Exception exception)
				{
				}
			}
			FormPreLoad f2 = new FormPreLoad();
			f2.StartPosition = FormStartPosition.CenterParent;
			f2.Show();
			for (int j = i; j < t; j++) //任何圖片都會被拆解為單一或多個部份
			{
				Globals.ThisAddIn.Application.Selection.SetRange(j, j + 1);
				UserControl1 b = new UserControl1(); //配對按鈕
				b.FlatStyle = FlatStyle.Flat;// Change options as they apply to look of your button
				if (Globals.ThisAddIn.Application.Selection.Range.HighlightColorIndex == WdColorIndex.wdYellow && Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w"))
				{
					b.ForeColor = System.Drawing.Color.Yellow; //重要！為了後面的判斷
					b.BackColor = System.Drawing.Color.Yellow;
					b.FlatAppearance.BorderColor = System.Drawing.Color.Black;
					b.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Yellow;
					b.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Yellow;
					b.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);                    
					
					string realStr = "";
					//以下判斷取出整個語詞進行念讀
					int stuckIndex = j;
					int stuckIndex1 = j;
					int stuckIndex2 = j;
					// The scan never passes i or t - 1. With a word "ab" at 55 to 56 inside a
					// selection from 50 to 60, j = 56 gives stuckIndex1 = 55 and stuckIndex2 = 56,
					// because position 57 doesn't match \w.
					while (stuckIndex1 > i) { stuckIndex1--; Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex1, stuckIndex1 + 1); if (!Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w")) { stuckIndex1++; break; } }
					while (stuckIndex2 < t - 1) { stuckIndex2++; Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex2, stuckIndex2 + 1); if (!Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\w")) { stuckIndex2--; break; } }
					Globals.ThisAddIn.Application.Selection.SetRange(stuckIndex1, stuckIndex2 + 1);
					realStr = Globals.ThisAddIn.Application.Selection.Text.formatStr();
					realStr = realStr.Substring(stuckIndex - stuckIndex1, 1); //取出單字以供念讀
					b.realPronounceStr = realStr;
					
					// Only the first target with a given id creates a tile; later targets with the
					// same id reuse it.
					if (!RibbonSpeak.matchGameTestCharDic.ContainsKey(b.getUniqId()))
					{
						RibbonSpeak.matchGameTestCharDic.Add(b.getUniqId(), true);
						UserControl1 b2 = b.clone();
						b2.addEachLabelFontSize(tmp.trackBar1.Value);
						b2.BackColor = System.Drawing.Color.White;    
						b2.ForeColor = System.Drawing.Color.Red;
						b2.FlatStyle = FlatStyle.Flat;
						b2.FlatAppearance.BorderColor = System.Drawing.Color.Black;						
						b2.AutoSize = true;
						tmp.Controls.Add(b2);
						tmp.Controls.SetChildIndex(b2, 0);
						b2.Draggable(true);
						b2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnAbove_MouseDown);
						b2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnAbove_MouseUp);
						b2.Left = tmp.panel1.Left + random.Next(0, tmp.panel1.Width - b2.Width);
						b2.Top = tmp.panel1.Top + random.Next(0, tmp.panel1.Height - b2.Height);
						b2.Tag = new int[] { b2.Left, b2.Top };
					}
				}
				else
				{
					if (Globals.ThisAddIn.Application.Selection.Type == WdSelectionType.wdSelectionInlineShape)
					{
						Globals.ThisAddIn.Application.Selection.CopyAsPicture();
						System.Windows.Forms.PictureBox pic = new System.Windows.Forms.PictureBox();
						tmp.flowLayoutPanel1.Controls.Add(pic);
						pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						pic.Image = System.Windows.Forms.Clipboard.GetImage();
						pic.Tag = Globals.ThisAddIn.Application.Selection.InlineShapes[1].Title;
						pic.Click += new System.EventHandler(this.pictureBox1_Click);
						continue;
					}					
					if (Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\s"))
					{
						b.Text = "";
						b.FlatAppearance.BorderSize = 0;
						b.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
						b.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
						if (Regex.IsMatch(Globals.ThisAddIn.Application.Selection.Range.Text, @"\r"))
						{
							b.AutoSize = false;
							b.Width = 0;
							var fColLeft = b.Left;
							if (fColLeft < b.Width) { tmp.flowLayoutPanel1.Controls.Remove(b); }
							else
							{
								while (true)
								{
									UserControl1 b2 = new UserControl1();
									b2.setTxt("", Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
									b2.FlatStyle = FlatStyle.Flat;               
									b2.FlatAppearance.BorderSize = 0;
									b2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
									b2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
									b2.AutoSize = true;
									tmp.flowLayoutPanel1.Controls.Add(b2);
									if (b2.Left < fColLeft)
									{
										tmp.flowLayoutPanel1.Controls.Remove(b2);
										break;
									}
									else
									{
										fColLeft = b2.Left;
									}
								}
							}
						}               
					}
					else
					{
						b.setTxt(Globals.ThisAddIn.Application.Selection.Text, Globals.ThisAddIn.Application.Selection.Font.Name, Globals.ThisAddIn.Application.Selection.Font.Size);
					}									
				}
				b.AutoSize = true;
				tmp.flowLayoutPanel1.Controls.Add(b);
				b.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDown_Click);
			}
			Random random2 = new Random();
			// The same quadrant scatter as in the other builders. Indexes follow the form's
			// control order, in which each new tile was moved to index 0.
			for (int j = 0; j < tmp.Controls.Count; j++)//控制項隨機配置 1 2 3 4區
			{
				if (!(tmp.Controls[j] is UserControl1) || ((UserControl1)tmp.Controls[j]).getText() == "重試" || ((UserControl1)tmp.Controls[j]).getText() == "上一頁" || ((UserControl1)tmp.Controls[j]).getText() == "下一頁") { continue; }
				Debug.Print(j.ToString());
				if (j % 4 == 0)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width / 2)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height / 2)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 1)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 2)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width / 2)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else if (j % 4 == 3)
				{
					tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width / 2 + random2.Next(0, tmp.panel1.Width / 2);
					tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height / 2 + random2.Next(0, tmp.panel1.Height / 2);
					if (tmp.Controls[j].Left + tmp.Controls[j].Width > tmp.panel1.Left + tmp.panel1.Width)
					{
						tmp.Controls[j].Left = tmp.panel1.Left + tmp.panel1.Width - tmp.Controls[j].Width;
					}
					if (tmp.Controls[j].Top + tmp.Controls[j].Height > tmp.panel1.Top + tmp.panel1.Height)
					{
						tmp.Controls[j].Top = tmp.panel1.Top + tmp.panel1.Height - tmp.Controls[j].Height;
					}
				}
				else
				{
				}
			}
			f2.Close(); 
			if (RibbonSpeak.matchGameTestCharDic.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("你所選取的內容中，沒有任何字具有黃底色的高亮顯示，以做為生字測試之用，因此本測驗不具任何功用!");
				tmp.Close();
			}
			this.formMatchOnProducing = false;
		}

		/// <summary>
		/// Speaks a copied picture's title when the picture is clicked; a picture without a Tag
		/// stays silent.
		/// </summary>
		private void pictureBox1_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.PictureBox b = sender as System.Windows.Forms.PictureBox;
			if (b.Tag == null) { return; }
			string str = b.Tag.ToString();
			// Voice rule used throughout: text holding a character in the range 一 to 龥 or a Zhuyin
			// symbol goes to the Chinese voice and rate (dropDown1, dropDown4), and anything else
			// to the English ones (dropDown3, dropDown5). A title such as "apple 蘋果" therefore
			// goes to the Chinese voice.
			if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
			{
				speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
				speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
				speaker.SpeakAsyncCancelAll();
				speaker.SpeakAsync(str.formatStr());
			}
			else
			{
				speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
				speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
				speaker.SpeakAsyncCancelAll();
				speaker.SpeakAsync(str.formatStr());
			}
		}

		/// <summary>
		/// Handles a click on a flow-panel tile. A tile with any non-word character is read as it
		/// is. A word tile is widened to its run of neighbouring word tiles, x1 to y1. Depending on
		/// the form's checkboxes, either the clicked character alone is read, or the whole run is
		/// read and shaded while the previous run is unshaded.
		/// </summary>
		private void btnDown_Click(object sender, EventArgs e) //匹配様式
		{
			UserControl1 btn = sender as UserControl1;
			System.Windows.Forms.FlowLayoutPanel fCol1 = btn.Parent as System.Windows.Forms.FlowLayoutPanel;
			FormMatch tmp = fCol1.Parent as FormMatch;
			string str;
			// [^\w] is true for punctuation, spaces and paragraph marks; a tile with empty text
			// has no character at all and takes the word path.
			if (Regex.IsMatch(btn.getText(), @"[^\w]"))
			{
				str = btn.getText();
				if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
				{
					speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
					speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
					speaker.SpeakAsyncCancelAll();
					speaker.SpeakAsync(str.formatStr());
				}
				else
				{
					speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
					speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
					speaker.SpeakAsyncCancelAll();
					speaker.SpeakAsync(str.formatStr());
				}
			}
			else
			{
				int j = fCol1.Controls.GetChildIndex(btn);
				// x1 and y1 bound the run of UserControl1 tiles whose text contains a word
				// character. For tiles 我, 們, space, 好 and a click on 們 at index 1, x1 is 0 and y1
				// is 1.
				int x1 = this.GetCurrentLeftIndex(j, fCol1);
				int y1 = GetCurrentRightIndex(j, fCol1);
				// When the run's last tile lies within two tile heights of the panel's bottom, the
				// panel scrolls to the end and then brings the run's first tile into view.
				if (fCol1.Controls[y1].Top > fCol1.Height - (fCol1.Controls[y1].Height) * 2)
				{
					fCol1.AutoScrollPosition = new System.Drawing.Point(0, fCol1.VerticalScroll.Maximum);//上拉至最底
					fCol1.ScrollControlIntoView(fCol1.Controls[x1]);
				}
				//read the chars
				string readThoseChars = "";
				str = "";
				for (int i = x1; i <= y1; i++)
				{
					if (!(fCol1.Controls[i] is UserControl1)) { continue; }
					var fUserControl1 = fCol1.Controls[i] as UserControl1;
					// Target tiles keep their yellow background for the whole game. spaceReadChk
					// decides whether they are read as their own text or replaced in the reading
					// by the full stop 。, while str always keeps the real text.
					if (fUserControl1.BackColor != System.Drawing.Color.Yellow)
					{
						readThoseChars = readThoseChars + fUserControl1.getText();
						str = str + fUserControl1.getText();
					}
					else
					{
						if (tmp.spaceReadChk.Checked)
						{
							readThoseChars = readThoseChars + fUserControl1.getText();
							str = str + fUserControl1.getText();
						}
						else
						{
							readThoseChars = readThoseChars + @"。";
							str = str + fUserControl1.getText();
						}
					}
				}
				// A target whose ForeColor is red has been matched. Without readYellowChk, only
				// such a target is read on its own; an unmatched one falls through to the run
				// reading below.
				if (!tmp.readYellowChk.Checked && btn.BackColor == System.Drawing.Color.Yellow && btn.ForeColor == System.Drawing.Color.Red)
				{
					// When formatStr leaves the run's length unchanged, the tile lengths can be
					// summed to find the clicked character: tiles 我, 們, 好 with a click on 好 give
					// intermediateInt 2 and the character at offset 2. A tile holding several
					// characters, or a run whose length formatStr changed, is spoken as the tile's
					// own text.
					if (str.Length == str.formatStr().Length)
					{
						int intermediateInt = 0;
						// The cast holds because GetCurrentLeftIndex only walks over UserControl1
						// tiles.
						for (int i = x1; i < j; i++) { intermediateInt = intermediateInt + ((UserControl1)fCol1.Controls[i]).getText().Length; }
						str = str.formatStr().Substring(intermediateInt, 1);
						if (btn.getText().Length > 1) { str = btn.getText().formatStr(); }
					}
					else { str = btn.getText().formatStr(); }
					if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
					{
						speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
						speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
						speaker.SpeakAsyncCancelAll();
						speaker.SpeakAsync(str.formatStr());
					}
					else
					{
						speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
						speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
						speaker.SpeakAsyncCancelAll();
						speaker.SpeakAsync(str.formatStr());
					}
				}
				else if (tmp.readYellowChk.Checked && btn.BackColor == System.Drawing.Color.Yellow)
				{
					// With readYellowChk, any target, matched or not, is read on its own using the
					// same offset rule.
					if (str.Length == str.formatStr().Length)
					{
						int intermediateInt = 0;
						for (int i = x1; i < j; i++) { intermediateInt = intermediateInt + ((UserControl1)fCol1.Controls[i]).getText().Length; }
						str = str.formatStr().Substring(intermediateInt, 1);
						if (btn.getText().Length > 1) { str = btn.getText().formatStr(); }
					}
					else { str = btn.getText().formatStr(); }
					if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
					{
						speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
						speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
						speaker.SpeakAsyncCancelAll();
						speaker.SpeakAsync(str.formatStr());
					}
					else
					{
						speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
						speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
						speaker.SpeakAsyncCancelAll();
						speaker.SpeakAsync(str.formatStr());
					}
				}
				else
				{
					// Reached for tiles that aren't targets and, without readYellowChk, for
					// unmatched targets: the whole run is read.
					if (Regex.IsMatch(readThoseChars.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(readThoseChars.formatStr())) { speaker.SelectVoice(this.dropDown1.SelectedItem.Label); speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label); speaker.SpeakAsyncCancelAll(); speaker.SpeakAsync(readThoseChars.formatStr()); }
					else { speaker.SelectVoice(this.dropDown3.SelectedItem.Label); speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label); speaker.SpeakAsyncCancelAll(); speaker.SpeakAsync(readThoseChars.formatStr()); }

					//paint the positions
					for (int i = 0; i < fCol1.Controls.Count; i++)
					{
						if (!(fCol1.Controls[i] is UserControl1)) { continue; }
						var fUserControl1 = fCol1.Controls[i] as UserControl1;
						// Tiles in the new run turn dark grey, and tiles of the previous run go
						// back to the normal control color. Yellow targets keep their background
						// in both cases, because the game logic relies on that color.
						if (i >= x1 && i <= y1)
						{
							if (fUserControl1.BackColor != System.Drawing.Color.Yellow) { fUserControl1.BackColor = System.Drawing.SystemColors.ControlDark; }
						}
						else
						{
							if (previousLeftRightIndexArr != null)
							{
								if (i >= previousLeftRightIndexArr[0] && i <= previousLeftRightIndexArr[1])
								{
									if (fUserControl1.BackColor != System.Drawing.Color.Yellow) { fUserControl1.BackColor = System.Drawing.SystemColors.Control; }
								}
							}
						}
					}

					// Remembered so the next click can unshade this run.
					previousLeftRightIndexArr = new int[] { x1, y1 };
				}
			}
		}

		/// <summary>
		/// Returns the index of the last tile in the run of word tiles to the right of
		/// currentIndex, recursing once per tile. It stops before a control that isn't a tile or a
		/// tile without a word character, and returns Count - 1 at the end of the panel. From index
		/// 0 in 我, 們, space it returns 1; the recursion depth equals the run length.
		/// </summary>
		private int GetCurrentRightIndex(int currentIndex, System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1)
		{
			if (currentIndex < flowLayoutPanel1.Controls.Count) { currentIndex = currentIndex + 1; }
			if (currentIndex == flowLayoutPanel1.Controls.Count) { return currentIndex = currentIndex - 1; }
			if (flowLayoutPanel1.Controls[currentIndex] is UserControl1 && Regex.IsMatch(((UserControl1)flowLayoutPanel1.Controls[currentIndex]).getText(), @"[\w]")) { return GetCurrentRightIndex(currentIndex, flowLayoutPanel1); }
			else { return currentIndex = currentIndex - 1; }
		}

		/// <summary>
		/// Mirror of GetCurrentRightIndex, going left: it returns the first index of the run, or 0
		/// at the panel's start. From index 3 in space, 好, 們, 的 it steps to 2 and then 1, finds
		/// that index 0 is a space, and returns 1.
		/// </summary>
		private int GetCurrentLeftIndex(int currentIndex, System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1)
		{
			if (currentIndex > 0) { currentIndex = currentIndex - 1; }
			else { return 0; }
			if (flowLayoutPanel1.Controls[currentIndex] is UserControl1 && Regex.IsMatch(((UserControl1)flowLayoutPanel1.Controls[currentIndex]).getText(), @"[\w]")) { return GetCurrentLeftIndex(currentIndex, flowLayoutPanel1); }
			else { return currentIndex = currentIndex + 1; }
		}

		/// <summary>
		/// Handles the drop of a tile. A drop outside the flow panel just makes the new spot the
		/// tile's home. Otherwise the first flow tile that overlaps it, is still unmatched and has
		/// the same getUniqId gets marked as matched. Any other drop is an error that sends the
		/// tile home and records it. When no flow control is unmatched, the round ends with a score
		/// message.
		/// </summary>
		private void btnAbove_MouseUp(object sender, MouseEventArgs e)
		{
			UserControl1 btnAbove = sender as UserControl1;
			FormMatch fPanel1 = btnAbove.Parent as FormMatch;
			// Tag becomes the current position, so later wrong drops return here.
			if (!btnAbove.Bounds.IntersectsWith(fPanel1.flowLayoutPanel1.Bounds)) { btnAbove.Tag = new int[] { btnAbove.Left, btnAbove.Top }; return; }
			bool isCorrect = false;
			Random random = new Random();
			for (int i = 0; i < fPanel1.flowLayoutPanel1.Controls.Count; i++)
			{
				if (!(fPanel1.flowLayoutPanel1.Controls[i] is UserControl1)) { continue; }
				UserControl1 fLabel = fPanel1.flowLayoutPanel1.Controls[i] as UserControl1;
				// A flow-panel child's bounds are relative to the panel; adding the panel's Left
				// and Top converts them to the form coordinates that the dragged tile uses.
				var xRan = new System.Drawing.Rectangle(fLabel.Bounds.X + fPanel1.flowLayoutPanel1.Left, fLabel.Bounds.Y + fPanel1.flowLayoutPanel1.Top, fLabel.Width, fLabel.Height);
				if (xRan.IntersectsWith(btnAbove.Bounds) && fLabel.ForeColor == System.Drawing.Color.Yellow && fLabel.getUniqId() == btnAbove.getUniqId())
				{
					isCorrect = true;
					fLabel.ForeColor = System.Drawing.Color.Red;
					sndPlayer.Stream = WordSpeakAddIn.Properties.Resources.success;
					sndPlayer.Play();
					// If another unmatched target with the same id remains, the tile jumps to a
					// new random spot in panel1 to be used again. Otherwise it is parked at Top
					// -5000, a value the error test below reads as finished.
					bool isPass = false;
					foreach (System.Windows.Forms.Control fx in fPanel1.flowLayoutPanel1.Controls)
					{
						if (fx is UserControl1)
						{
							UserControl1 fx1 = fx as UserControl1;
							if (fx1.ForeColor == System.Drawing.Color.Yellow && fx1.getUniqId() == btnAbove.getUniqId()) { isPass = true; break; }
						}
					}
					if (isPass)
					{
						btnAbove.Left = fPanel1.panel1.Left + random.Next(0, fPanel1.panel1.Width - btnAbove.Width);
						btnAbove.Top = fPanel1.panel1.Top + random.Next(0, fPanel1.panel1.Height - btnAbove.Height);
						btnAbove.Tag = new int[] { btnAbove.Left, btnAbove.Top };
					}
					else
					{
						btnAbove.Top = -5000;
					}
					break;
				}
			}
			if (btnAbove.Top != -5000 && !isCorrect)
			{
				sndPlayer.Stream = WordSpeakAddIn.Properties.Resources.wrong;
				sndPlayer.Play();
				btnAbove.Left = (btnAbove.Tag as int[])[0];
				btnAbove.Top = (btnAbove.Tag as int[])[1];
				// ContainsKey keeps one entry per tile, so the count shown at the end counts tiles
				// that ever missed, not individual misses.
				if (!RibbonSpeak.matchGameWrongCharDic.ContainsKey(btnAbove)) { RibbonSpeak.matchGameWrongCharDic.Add(btnAbove, true); }
			}
			// The round is complete when no flow control has a yellow ForeColor, that is, when
			// every target has turned red.
			bool isOk = true;
			foreach (System.Windows.Forms.Control f in fPanel1.flowLayoutPanel1.Controls)
			{
				if (f.ForeColor == System.Drawing.Color.Yellow) { isOk = false; }
			}
			if (isOk)
			{
				sndPlayer.Stream = WordSpeakAddIn.Properties.Resources.applause;
				sndPlayer.Play();
				if (matchGameWrongCharDic.Count > 0)
				{
					System.Windows.Forms.MessageBox.Show("你有" + matchGameWrongCharDic.Count + "次錯誤，請再試一次!");
					//把沒還原的重新回到原始狀態
					foreach (UserControl1 c in matchGameWrongCharDic.Keys)
					{
						// For each tile that missed, every form tile with the same id goes back to
						// the home in its Tag; parked tiles still hold a home there, since their
						// Tag was never set to -5000. The matching targets turn unmatched again.
						foreach (System.Windows.Forms.Control f in fPanel1.Controls)
						{
							if (f is UserControl1)
							{
								UserControl1 fButtonStep = f as UserControl1;
								if (fButtonStep.getUniqId() == c.getUniqId())
								{
									fButtonStep.Left = Convert.ToInt16(((int[])fButtonStep.Tag)[0]);
									fButtonStep.Top = Convert.ToInt16(((int[])fButtonStep.Tag)[1]);
								}
							}
						}
						foreach (System.Windows.Forms.Control f in fPanel1.flowLayoutPanel1.Controls)
						{
							if (f is UserControl1)
							{
								UserControl1 fLabelStep = f as UserControl1;
								if (fLabelStep.getUniqId() == c.getUniqId() && fLabelStep.BackColor == System.Drawing.Color.Yellow) { fLabelStep.ForeColor = System.Drawing.Color.Yellow; }
							}
						}
					}
					// Clearing here lets the retry count its errors afresh; the other targets stay
					// matched.
					RibbonSpeak.matchGameWrongCharDic.Clear(); //關鍵點
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("全部都答對囉，100分!!");
				}
			}
		}

		/// <summary>
		/// On press the tile is brought to the front of the form. With readAboveChk the tile is
		/// read; in the Chinese branch, a one-character tile with realPronounceStr set is read as
		/// that string instead of its text.
		/// </summary>
		private void btnAbove_MouseDown(object sender, MouseEventArgs e)
		{
			UserControl1 @this = sender as UserControl1;
			FormMatch fPanel1 = @this.Parent as FormMatch;
			fPanel1.Controls.SetChildIndex(@this, 0);
			if (fPanel1.readAboveChk.Checked)
			{
				string str = @this.getText();
				if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
				{
					speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
					speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
					speaker.SpeakAsyncCancelAll();
					if (str.Length == 1 && @this.realPronounceStr != null) { speaker.SpeakAsync(@this.realPronounceStr); }
					else { speaker.SpeakAsync(str.formatStr()); }
				}
				else
				{
					speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
					speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
					speaker.SpeakAsyncCancelAll();
					speaker.SpeakAsync(str.formatStr());
				}
			}
		}

		private void btnRng_MouseDown(object sender, MouseEventArgs e)
		{

		}

		private void btn1_MouseDown(object sender, MouseEventArgs e)
		{

		}

		#endregion

		/// <summary>
		/// Highlights in yellow every occurrence of each character the user types, which makes
		/// those characters game targets. Each character gets its own pass from the start of the
		/// document. Find runs forward, each hit is left selected by Execute and highlighted, and
		/// the next search continues after it. A character repeated in the input simply repeats its
		/// pass.
		/// </summary>
		private void button8_Click(object sender, RibbonControlEventArgs e)
		{
			var inputStr = "";
			if (MyExtensions.InputBox("請輸入一連串的生字內容", "", ref inputStr) != DialogResult.OK || inputStr.Length == 0) { return; }
			char c;
			foreach (Char item in inputStr)
			{
				c = item;
				Globals.ThisAddIn.Application.ActiveDocument.Range(0, 0).Select();
				while (true)
				{
					Globals.ThisAddIn.Application.Selection.Find.Text = c.ToString();
					Globals.ThisAddIn.Application.Selection.Find.Replacement.Text = c.ToString();
					Globals.ThisAddIn.Application.Selection.Find.Replacement.Highlight = 1;
					Globals.ThisAddIn.Application.Selection.Find.Forward = true;
					if (Globals.ThisAddIn.Application.Selection.Find.Execute())
					{
						Globals.ThisAddIn.Application.Selection.Range.HighlightColorIndex = WdColorIndex.wdYellow;
					}
					else { break; }
				}
			}
			// The cursor ends at the start of the document.
			Globals.ThisAddIn.Application.ActiveDocument.Range(0, 0).Select();
		}

		/// <summary>
		/// Makes the same checks as button7_Click but always builds a word-mode game.
		/// </summary>
		private void button9_Click(object sender, RibbonControlEventArgs e)
		{
			if (checkBox1.Checked) { System.Windows.Forms.MessageBox.Show("請取消啟動語音念讀，然後再試一次!"); return; }
			if (Globals.ThisAddIn.Application.Selection.FormattedText.Start == Globals.ThisAddIn.Application.Selection.FormattedText.End) { System.Windows.Forms.MessageBox.Show("請選取部份或全部內容進行測驗!"); return; }
			FormMatch fm = new FormMatch();
			fm.Load += new System.EventHandler(this.formMatch_Load2);
			fm.ShowDialog();
		}

		private void DropDown1_SelectionChanged(object sender, RibbonControlEventArgs e)
		{

		}

		/// <summary>
		/// When checked, it bumps speakTime and rebuilds the items on the five context menus. When
		/// unchecked, it resets four of those bars, which removes every customization on them, the
		/// added items included. The choice is saved each time. button2, button3 and button5 call
		/// this method to switch the items off and back on around their work.
		/// </summary>
		private void checkBox9_Click(object sender, RibbonControlEventArgs e)
		{
			if (checkBox9.Checked)
			{
				speakTime = speakTime + 1;
				this.MakeCommandBarAction("Text");
				this.MakeCommandBarAction("Table Text");
				this.MakeCommandBarAction("Hyperlink Context Menu");
				this.MakeCommandBarAction("Lists");
				this.MakeCommandBarAction("Grammar (2)");
			}
			else
			{
				Globals.ThisAddIn.Application.CommandBars["Text"].Reset();
				Globals.ThisAddIn.Application.CommandBars["Table Text"].Reset();
				Globals.ThisAddIn.Application.CommandBars["Hyperlink Context Menu"].Reset();
				Globals.ThisAddIn.Application.CommandBars["Lists"].Reset();
			}
			//程序設定之儲存
			WordSpeakAddIn.Properties.Settings.Default.boolRightClick = checkBox9.Checked;
			WordSpeakAddIn.Properties.Settings.Default.Save();
		}
		/// <summary>
		/// Runs on every selection change in Word and first records the range in listRange. With
		/// reading mode off it can only rebuild context-menu items. With it on, a selection that
		/// resolves to a shape's text frame is handled in the try. Any other selection throws at
		/// ChildShapeRange and lands in the outer catch, which handles an insertion point, an
		/// inline picture or a whole shape.
		/// </summary>
		private void Application_WindowSelectionChange(Microsoft.Office.Interop.Word.Selection Sel)
		{
			if (listRange.Count > 4) { listRange.RemoveAt(0); }
			listRange.Add(Sel.Range);
			if (!checkBox1.Checked) //未checkBox1功能時，判斷是否有點到選取範圍以進行單字複誦功能
			{
				// Rebuilding is skipped while a game form is being built, and it only happens for
				// a normal text selection such as a dragged span.
				if (!formMatchOnProducing && checkBox9.Checked)
				{
					if (Sel.Type == WdSelectionType.wdSelectionNormal) { speakTime = speakTime + 1; this.MakeCommandBarAction("Text"); this.MakeCommandBarAction("Table Text"); this.MakeCommandBarAction("Hyperlink Context Menu"); this.MakeCommandBarAction("Lists"); this.MakeCommandBarAction("Grammar (2)"); }
				}
			}
			else
			{
				try
				{
					// The clicked range is kept, because the Select calls below move the selection
					// away from it.
					var tmp = Sel.Range;

					Sel.ChildShapeRange.TextFrame.TextRange.Select();

					// The full text of the text box, used for speaking and, in the paragraph path,
					// as the string that getLeftIndex and getRightIndex scan.
					var str = Sel.ChildShapeRange.TextFrame.TextRange.Text;//临时保留时需要的内容
					try
					{
						Globals.ThisAddIn.Application.ActiveDocument.Unprotect();
						Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdNoProtection); //要Unprotect再Protect
					}
					catch (Exception)
					{
					}
					// Simple mode treats a text box as one unit. With checkBox3 its first
					// paragraph's visibility flips, and the whole text is read only when it is
					// revealed; without checkBox3 the whole text is simply read. Either way a
					// visible dictionary pane looks the text up.
					if (!checkBox8.Checked) //不勾選checkBox8時，以原先模式運作
					{
						if (checkBox3.Checked)
						{
							if (Sel.Paragraphs[1].Range.Font.Fill.Transparency == 0.0f) { Sel.Paragraphs[1].Range.Font.Fill.Transparency = 1.0f; }
							else
							{
								Sel.Paragraphs[1].Range.Font.Fill.Transparency = 0.0f;
								if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
								{
									speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(str.formatStr());
								}
								else
								{
									speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(str.formatStr());
								}
								// dic_Doc_DicPane maps each document to its own dictionary pane;
								// only the active document's pane navigates.
								if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + str.formatStr()); }
							}
						}
						else
						{
							if (Regex.IsMatch(str.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(str.formatStr()))
							{
								speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
								speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
								speaker.SpeakAsyncCancelAll();
								speaker.SpeakAsync(str.formatStr());
							}
							else
							{
								speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
								speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
								speaker.SpeakAsyncCancelAll();
								speaker.SpeakAsync(str.formatStr());
							}
							if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + str.formatStr()); }
						}
						//恢复之前的文件保护模式
						if (checkBox1.Checked) { try { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); } catch (Exception ex) { } }
						return;
					}
					//以下則為文字框內容複雜運作方式
					try
					{
						// Table path: tmp.Tables[1] throws when the click isn't in a table, which
						// skips to the catch and on to the paragraph path below.
						try
						{
							#region 如果是在表格中判斷是否为特定字頭的段落
							var myRangeText = tmp.Tables[1].Range.Text;
							tmp.Select();
							// result starts as the clicked range; the two scans replace only its
							// Start and End.
							var result = Sel.Range;
							var myRangeIdx = 0;
							// MoveLeft returns how many characters it moved, so 0 at the start of
							// the story ends the scan.
							try { myRangeIdx = Sel.MoveLeft(WdUnits.wdCharacter, 1); } catch (Exception ex) { }
							while (myRangeIdx > 0)
							{
								// The scan stops on a character listed in checkedStr, one that
								// matches reg, or one whose first character code is 21.
								// result.Start then takes the selection's start, the position of
								// the break itself.
								if (checkedStr.Contains(Sel.Text) || reg.IsMatch(Sel.Text) || Convert.ToInt32(Sel.Text[0]) == 21)
								{
									break;
								}
								else
								{
									try { myRangeIdx = Sel.MoveLeft(WdUnits.wdCharacter, 1); } catch (Exception ex) { break; }
								}
							}
							result.Start = Sel.Start;

							tmp.Select();
							// Walks right to the next break in the same way, then steps once more
							// past it so that result.End includes the break. A failed move, or one
							// that moves zero characters, ends the walk where it stands.
							while (true)
							{
								if (checkedStr.Contains(Sel.Text) || reg.IsMatch(Sel.Text) || Convert.ToInt32(Sel.Text[0]) == 21)
								{
									Sel.MoveRight(WdUnits.wdCharacter, 1); break;
								}
								else
								{
									try { myRangeIdx = Sel.MoveRight(WdUnits.wdCharacter, 1); if (myRangeIdx == 0) { break; } } catch (Exception ex) { break; }
								}
							}
							result.End = Sel.End;
							// Protecting and then unprotecting leaves the document unprotected
							// whatever its state was, so the changes below are allowed; an error
							// in either call is ignored.
							try { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); Globals.ThisAddIn.Application.ActiveDocument.Unprotect(); } catch (Exception ex) { }
							// Bracket-span test: the text must start with an opening parenthesis
							// and end with a closing one or with whitespace, so "(abc)" and "(abc)
							// " match but "(abc" doesn't. SetRange then drops the first and last
							// character, so only the inside toggles.
							if (checkBox5.Checked && (Regex.IsMatch(result.Text, @"^\(.*[\)\s]$") || Regex.IsMatch(result.Text, @"^（.*[）\s]$"))) //mark everything between () or （）
							{
								// For "(abc)" from 20 to 25 the range becomes 21 to 24, "abc".
								// Text that ended in whitespace loses that whitespace instead and
								// keeps its closing bracket.
								result.SetRange(result.Start + 1, result.End - 1);
								// Hiding is silent; only revealing reads the text and looks it up
								// in the dictionary pane.
								if (result.Font.Fill.Transparency == 0.0f) { result.Font.Fill.Transparency = 1.0f; }
								else
								{
									result.Font.Fill.Transparency = 0.0f;
									if (Regex.IsMatch(result.Text.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(result.Text.formatStr()))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(result.Text.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(result.Text.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + result.Text.formatStr()); }
								}
							}
							else if (checkBox4.Checked && (Regex.IsMatch(result.Text, @"^\[.*[\]\s]$") || Regex.IsMatch(result.Text, @"^［.*[］\s]$")))//mark everything between [] or ［］
							{
								result.SetRange(result.Start + 1, result.End - 1);
								if (result.Font.Fill.Transparency == 0.0f) { result.Font.Fill.Transparency = 1.0f; }
								else
								{
									result.Font.Fill.Transparency = 0.0f;
									if (Regex.IsMatch(result.Text.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(result.Text.formatStr()))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(result.Text.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(result.Text.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + result.Text.formatStr()); }
								}
							}
							else//general case
							{
								if (Regex.IsMatch(result.Text.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(result.Text.formatStr()))
								{
									speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(result.Text.formatStr());
								}
								else
								{
									speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(result.Text.formatStr());
								}
								if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + result.Text.formatStr()); }
							}
							//恢復之前的文件保護模式
							if (checkBox1.Checked) { try { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); } catch (Exception ex) { } }
							return;
							#endregion
						}
						catch (Exception ex)
						{
						}
						//以下則為一般正常段落內容
						tmp.Select(); //強制焦点移向文本
						// firstI and lastI start at the click position; the same number serves
						// both as a document position and as an index into str.
						int firstI = Sel.Start;
						int lastI = Sel.Start;
						try
						{
							// Example: str is "a(cd)e" with ( and ) in checkedStr, and the click
							// is at 3. getLeftIndex stops at the ( at 1 and getRightIndex at the )
							// at 4. An error in either scan ends the handler.
							firstI = getLeftIndex(firstI, str); //需要考虑左侧是以【或[开始的情况
							lastI = getRightIndex(lastI, str); //需要考虑右侧是以】或]结束的情况
						}
						catch (Exception ex) { return; }
						// getLeftIndex returns the position of the break itself, so + 1 starts
						// after it: 1 becomes 2, giving the span 2 to 4, "cd".
						if (firstI > 0) { firstI = firstI + 1; }
						// At 0 there may be no break before the text; if the text starts with an
						// opening bracket listed in editBox2, the start moves past that bracket.
						if (firstI == 0)
						{
							if (editBox2.Text.Contains("(") && str.Substring(0, 1) == "(") { firstI = firstI + 1; }
							if (editBox2.Text.Contains("（") && str.Substring(0, 1) == "（") { firstI = firstI + 1; }
							if (editBox2.Text.Contains("［") && str.Substring(0, 1) == "［") { firstI = firstI + 1; }
							if (editBox2.Text.Contains("[") && str.Substring(0, 1) == "[") { firstI = firstI + 1; }
						}
						try
						{
							Sel.Start = firstI;
							Sel.End = lastI;
						}
						catch (Exception ex) { return; } //左右臨界值等於時的Bug處理 e.g. 選到句尾打。
						string selStr;
						// selStr adds one character on each side so the bracket tests can see the
						// delimiters: Start 2 and End 4 give Substring(1, 4), "(cd)". At position
						// 0 nothing lies to the left, so only the character on the right is added.
						if (Sel.Start == 0) { selStr = str.Substring(Sel.Start, Sel.End - Sel.Start + 1); }
						else { selStr = str.Substring(Sel.Start - 1, Sel.End - Sel.Start + 2); }
						if (checkBox5.Checked && (Regex.IsMatch(selStr, @"^\(.*[\)\s]$") || Regex.IsMatch(selStr, @"^（.*[）\s]$"))) //mark everything between () or （）
						{
							if (Sel.Range.Font.Fill.Transparency == 0.0f) { Sel.Range.Font.Fill.Transparency = 1.0f; }
							else
							{
								Sel.Range.Font.Fill.Transparency = 0.0f;
								if (Regex.IsMatch(selStr.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(selStr.formatStr()))
								{
									speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(selStr.formatStr());
								}
								else
								{
									speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(selStr.formatStr());
								}
								if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + selStr.formatStr()); }
							}
						}
						else if (checkBox4.Checked && (Regex.IsMatch(selStr, @"^\[.*[\]\s]$") || Regex.IsMatch(selStr, @"^［.*[］\s]$"))) //mark everything between [] or ［］
						{
							if (Globals.ThisAddIn.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection) { Globals.ThisAddIn.Application.ActiveDocument.Unprotect(); }
							if (Sel.Range.Font.Fill.Transparency == 0.0f) { Sel.Range.Font.Fill.Transparency = 1.0f; }
							else
							{
								Sel.Range.Font.Fill.Transparency = 0.0f;
								if (Regex.IsMatch(selStr.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(selStr.formatStr()))
								{
									speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(selStr.formatStr());
								}
								else
								{
									speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(selStr.formatStr());
								}
								if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + selStr.formatStr()); }
							}
						}
						else//general case
						{
							if (Regex.IsMatch(selStr.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(selStr.formatStr()))
							{
								speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
								speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
								speaker.SpeakAsyncCancelAll();
								speaker.SpeakAsync(selStr.formatStr());
							}
							else
							{
								speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
								speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
								speaker.SpeakAsyncCancelAll();
								speaker.SpeakAsync(selStr.formatStr());
							}
							if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + selStr.formatStr()); }
						}
					}
					catch (Exception ex)
					{
					}
					finally
					{
						//恢復之前的文件保護模式
						if (checkBox1.Checked) { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); }
					}
				}
				catch (Exception)
				{
					// Insertion-point path: the same sentence logic as the text-box paragraph
					// path, except that getLeftIndex and getRightIndex read the document directly,
					// since they get no reference string.
					if (Sel.Type == WdSelectionType.wdSelectionIP)
					{
						try { Globals.ThisAddIn.Application.ActiveDocument.Unprotect(); } catch (Exception) { }
						try
						{
							int firstI = Sel.Start;
							int lastI = Sel.Start;
							try
							{
								firstI = getLeftIndex(firstI);
								lastI = getRightIndex(lastI);
							}
							catch (Exception) { return; }
							if (firstI > 0) { firstI = firstI + 1; }
							if (firstI == 0)
							{
								// At position 0 the document's first character is checked for an
								// opening bracket listed in editBox2.
								if (editBox2.Text.Contains("(") && Globals.ThisAddIn.Application.ActiveDocument.Range(0, 1).Text == "(") { firstI = firstI + 1; }
								if (editBox2.Text.Contains("（") && Globals.ThisAddIn.Application.ActiveDocument.Range(0, 1).Text == "（") { firstI = firstI + 1; }
								if (editBox2.Text.Contains("［") && Globals.ThisAddIn.Application.ActiveDocument.Range(0, 1).Text == "［") { firstI = firstI + 1; }
								if (editBox2.Text.Contains("[") && Globals.ThisAddIn.Application.ActiveDocument.Range(0, 1).Text == "[") { firstI = firstI + 1; }
							}
							try
							{
								Sel.Start = firstI;
								Sel.End = lastI;
							}
							catch (Exception) { return; } //左右臨界值等於時的Bug處理 e.g. 選到句尾打。
							string selStr;
							// selStr is read from the document with one extra character on each
							// side: for a span from 2 to 4, Range(Start - 1, End + 1) reads 1 to
							// 5.
							if (Sel.Start == 0) { selStr = Globals.ThisAddIn.Application.ActiveDocument.Range(Sel.Start, Sel.End + 1).Text; }
							else { selStr = Globals.ThisAddIn.Application.ActiveDocument.Range(Sel.Start - 1, Sel.End + 1).Text; }
							if (checkBox5.Checked && (Regex.IsMatch(selStr, @"^\(.*[\)\s]$") || Regex.IsMatch(selStr, @"^（.*[）\s]$"))) //mark everything between () or （）
							{
								if (Sel.Range.Font.Fill.Transparency == 0.0f) { Sel.Range.Font.Fill.Transparency = 1.0f; }
								else
								{
									Sel.Range.Font.Fill.Transparency = 0.0f;
									if (Regex.IsMatch(selStr.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(selStr.formatStr()))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(selStr.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(selStr.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + selStr.formatStr()); }
								}
							}
							else if (checkBox4.Checked && (Regex.IsMatch(selStr, @"^\[.*[\]\s]$") || Regex.IsMatch(selStr, @"^［.*[］\s]$"))) //mark everything between [] or ［］
							{
								if (Globals.ThisAddIn.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection) { Globals.ThisAddIn.Application.ActiveDocument.Unprotect(); }
								if (Sel.Range.Font.Fill.Transparency == 0.0f) { Sel.Range.Font.Fill.Transparency = 1.0f; }
								else
								{
									Sel.Range.Font.Fill.Transparency = 0.0f;
									if (Regex.IsMatch(selStr.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(selStr.formatStr()))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(selStr.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(selStr.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + selStr.formatStr()); }
								}
							}
							else//general case
							{
								if (Regex.IsMatch(selStr.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(selStr.formatStr()))
								{
									speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(selStr.formatStr());
								}
								else
								{
									speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
									speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
									speaker.SpeakAsyncCancelAll();
									speaker.SpeakAsync(selStr.formatStr());
								}
								if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + selStr.formatStr()); }
							}
						}
						catch (Exception ex2) { }
						finally
						{
							// Runs after every outcome of the try, the early returns included, so
							// in reading mode the document is read-only again.
							if (checkBox1.Checked) { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); }
						}
					}
					else if (Sel.Type == WdSelectionType.wdSelectionInlineShape)
					{
						#region 判斷是否带有^特定字頭，而另出程序處理
						// Picture path. Reading the brightness first works as a probe: if the
						// selection holds no inline picture, the handler returns before it
						// unprotects anything.
						var inlineRange = Sel.Range;
						float brightness;
						try { brightness = inlineRange.InlineShapes[1].PictureFormat.Brightness; } catch { return; }
						try { Globals.ThisAddIn.Application.ActiveDocument.Unprotect(); } catch (Exception ex) { }
						// With checkBox2, a click toggles the picture. At brightness 0.5 the
						// picture is hidden (+0.5 and a dashed outline), unless its title starts
						// with "^"; then the title is read and the picture stays visible. At any
						// other brightness the picture is revealed (−0.5) and its title read.
						if (checkBox2.Checked) //hide or show pics
						{
							if (inlineRange.InlineShapes[1].PictureFormat.Brightness == 0.5f)
							{
								if (inlineRange.InlineShapes[1].Title.Length > 0 && inlineRange.InlineShapes[1].Title.Substring(0, 1) == "^")//特定字頭才念出
								{
									try
									{
										if (Regex.IsMatch(inlineRange.InlineShapes[1].Title, @"[一-龥]") || zuyinPattern.IsMatch(inlineRange.InlineShapes[1].Title))
										{
											speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
											speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
											speaker.SpeakAsyncCancelAll();
											speaker.SpeakAsync(inlineRange.InlineShapes[1].Title.formatStr());
										}
										else
										{
											speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
											speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
											speaker.SpeakAsyncCancelAll();
											speaker.SpeakAsync(inlineRange.InlineShapes[1].Title);
										}
										if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + inlineRange.InlineShapes[1].Title); }
									}
									catch (Exception ex) { }
								}
								else
								{
									inlineRange.InlineShapes[1].PictureFormat.IncrementBrightness(0.5f);
									inlineRange.InlineShapes[1].Line.ForeColor.RGB = (int)0;
									inlineRange.InlineShapes[1].Line.Weight = 0.5f;
									inlineRange.InlineShapes[1].Line.DashStyle = MsoLineDashStyle.msoLineDash;
								}
							}
							else
							{
								inlineRange.InlineShapes[1].PictureFormat.IncrementBrightness(-0.5f);
								speaker.SpeakAsyncCancelAll(); //强制停止后才开始念
								try
								{
									if (Regex.IsMatch(inlineRange.InlineShapes[1].Title, @"[一-龥]") || zuyinPattern.IsMatch(inlineRange.InlineShapes[1].Title))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsync(inlineRange.InlineShapes[1].Title.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsync(inlineRange.InlineShapes[1].Title.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + inlineRange.InlineShapes[1].Title); }
								}
								catch (Exception ex) { }
							}
							// Selecting the picture and moving left collapses the selection to
							// just before it, so the picture isn't left selected.
							inlineRange.Select();
							Sel.MoveLeft(WdUnits.wdCharacter, 1);
						}
						else
						{
							// Without checkBox2 nothing changes on screen: a shown picture, at
							// brightness 0.5, has its title read, and a hidden one stays silent.
							if (inlineRange.InlineShapes[1].PictureFormat.Brightness == 0.5f)
							{
								speaker.SpeakAsyncCancelAll(); //强制停止后才开始念
								try
								{
									if (Regex.IsMatch(inlineRange.InlineShapes[1].Title, @"[一-龥]") || zuyinPattern.IsMatch(inlineRange.InlineShapes[1].Title))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsync(inlineRange.InlineShapes[1].Title.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsync(inlineRange.InlineShapes[1].Title.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + inlineRange.InlineShapes[1].Title); }
								}
								catch (Exception ex) { }
							}
						}
						//恢復之前的文件保護模式
						if (checkBox1.Checked) { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); }
						#endregion
					}
					else
					{
						//進到文字框後切換念讀設定
						if (Sel.Type == WdSelectionType.wdSelectionShape) //如果是在文字框上
						{
							// Shape path, for a whole selected text box. With checkBox3 the text's
							// visibility flips and only a reveal is read; without it the text is
							// simply read. Any error ends the handler before the menu rebuild
							// below.
							try
							{
								Sel.ChildShapeRange.TextFrame.TextRange.Select();
								if (checkBox3.Checked)
								{
									if (Globals.ThisAddIn.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection) { Globals.ThisAddIn.Application.ActiveDocument.Unprotect(); } //解保
									//在文字框內啟動念讀以及顯示與否轉換
									if (Sel.ChildShapeRange.TextFrame.TextRange.Font.Fill.Transparency == 0.0f) { Sel.ChildShapeRange.TextFrame.TextRange.Font.Fill.Transparency = 1.0f; }
									else
									{
										Sel.ChildShapeRange.TextFrame.TextRange.Font.Fill.Transparency = 0.0f;
										if (Regex.IsMatch(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr()))
										{
											speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
											speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
											speaker.SpeakAsyncCancelAll();
											speaker.SpeakAsync(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr());
										}
										else
										{
											speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
											speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
											speaker.SpeakAsyncCancelAll();
											speaker.SpeakAsync(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr());
										}
										if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + Sel.ShapeRange.TextFrame.TextRange.Text.formatStr()); }
									}
									//恢復之前的文件保護模式
									if (checkBox1.Checked) { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); }
								}
								else//在文字框內啟動句子念讀工具
								{
									if (Regex.IsMatch(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr(), @"[一-龥]") || zuyinPattern.IsMatch(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr()))
									{
										speaker.SelectVoice(this.dropDown1.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr());
									}
									else
									{
										speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
										speaker.Rate = Convert.ToInt32(this.dropDown5.SelectedItem.Label);
										speaker.SpeakAsyncCancelAll();
										speaker.SpeakAsync(Sel.ShapeRange.TextFrame.TextRange.Text.formatStr());
									}
									if (Globals.ThisAddIn.dictionaryTaskPane.Visible) { ((WebBrowser)Globals.ThisAddIn.dic_Doc_DicPane[Globals.ThisAddIn.Application.ActiveDocument].Control.Controls["webBrowser1"]).Navigate("https://tw.dictionary.yahoo.com/dictionary?p=" + Sel.ShapeRange.TextFrame.TextRange.Text.formatStr()); }
								}
							}
							catch (Exception ex) { return; }
						}
						// Reached for the remaining selection kinds in reading mode, such as a
						// dragged text span, and after a shape has been handled.
						if (!formMatchOnProducing && checkBox9.Checked) { speakTime = speakTime + 1; this.MakeCommandBarAction("Text"); this.MakeCommandBarAction("Table Text"); this.MakeCommandBarAction("Hyperlink Context Menu"); this.MakeCommandBarAction("Lists"); this.MakeCommandBarAction("Grammar (2)"); }
					}
				}
			}
		}

		/// <summary>
		/// Applies the English voice at once; every speaking path selects its voice again before it
		/// speaks, so this choice matters only until the next reading.
		/// </summary>
		private void dropDown3_SelectionChanged(object sender, RibbonControlEventArgs e)
		{
			speaker.SelectVoice(this.dropDown3.SelectedItem.Label);
		}

		/// <summary>
		/// Applies the Chinese rate at once, subject to the same reselection before each reading.
		/// </summary>
		private void dropDown4_SelectionChanged(object sender, RibbonControlEventArgs e)
		{
			speaker.Rate = Convert.ToInt32(this.dropDown4.SelectedItem.Label);
		}

		/// <summary>
		/// Saves item indexes, not voice names or rate values; RibbonSpeak_Load applies them back
		/// as indexes.
		/// </summary>
		private void RibbonSpeak_Close(object sender, EventArgs e)
		{
			WordSpeakAddIn.Properties.Settings.Default.chineseVoiceEngineIndex = this.dropDown1.SelectedItemIndex;
			WordSpeakAddIn.Properties.Settings.Default.chineseVoiceRate = this.dropDown4.SelectedItemIndex;
			WordSpeakAddIn.Properties.Settings.Default.englishVoiceEngineIndex = this.dropDown3.SelectedItemIndex;
			WordSpeakAddIn.Properties.Settings.Default.englishVoiceRate = this.dropDown5.SelectedItemIndex;
			WordSpeakAddIn.Properties.Settings.Default.spaceBreak = this.spaceBreakChb.Checked;
			WordSpeakAddIn.Properties.Settings.Default.checkedStr = this.editBox2.Text;
			WordSpeakAddIn.Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Scans right from index to the next break character and returns its position. When there
		/// is nothing left to read, the resulting error marks the end and index is returned as it
		/// stands. With a reference string it indexes that string; otherwise it reads one-character
		/// document ranges. Unlike in getLeftIndex, character code 21 doesn't stop this scan. For
		/// "abc。d" with 。 in editBox2, starting at 1, it returns 3.
		/// </summary>
		private int getRightIndex(int index, string referenceStr = "")
		{
			while (true)
			{
				string str;
				try
				{
					if (referenceStr.Length == 0) { str = Globals.ThisAddIn.Application.ActiveDocument.Range(index, index + 1).Text; } else { str = referenceStr.Substring(index, 1); }
					if (checkedStr.Contains(str) || reg.IsMatch(str)) { return index; }
					index++;
				}
				catch (Exception) { return index; }//右側最界線
			}
		}

		/// <summary>
		/// Scans left and returns the position of the break before index, 0 when it reaches the
		/// start, or index − 1 after an error. For "ab。cd" with 。 in editBox2, starting at 4, it
		/// checks "c" at 3, then finds "。" at 2 and returns 2.
		/// </summary>
		private int getLeftIndex(int index, string referenceStr = "")
		{
			while (index > 0)
			{
				string str;
				try
				{
					if (referenceStr.Length == 0) { str = Globals.ThisAddIn.Application.ActiveDocument.Range(index - 1, index).Text; } else { str = referenceStr.Substring(index - 1, 1); }
					if (checkedStr.Contains(str) || reg.IsMatch(str) || Convert.ToInt32(str[0]) == 21) { return index - 1; }
					index--;
				}
				catch (Exception) { return index - 1; }//左側界線強制中斷
			}
			return 0;
		}

		/// <summary>
		/// Reading mode makes every open document read-only, which blocks edits so that clicks only
		/// select; the handlers unprotect around their own changes. Switching it off unprotects
		/// each document and protects it with no protection. A document whose protection can't be
		/// changed is skipped.
		/// </summary>
		public void checkBox1_Click(object sender, RibbonControlEventArgs e)
		{
			foreach (CustomTaskPane cstr in Globals.ThisAddIn.CustomTaskPanes)
			{
				if (cstr.Control.Name == "MyTaskPane")
				{
					((MyTaskPane)cstr.Control).checkBox6.Checked = checkBox1.Checked;
				}
			}
			if (checkBox1.Checked)
			{
				foreach (Document doc in Globals.ThisAddIn.Application.Documents)
				{
					try
					{
						doc.Protect(WdProtectionType.wdAllowOnlyReading);
					}
					catch (Exception ex)
					{
					}
				}
			}
			else//反之
			{
				foreach (Document doc in Globals.ThisAddIn.Application.Documents)
				{
					try
					{
						doc.Unprotect();
						doc.Protect(WdProtectionType.wdNoProtection);
					}
					catch (Exception ex)
					{
					}
				}
			}
		}

		/// <summary>
		/// Parentheses counterpart of button5_Click: the same steps and the same listRange pops,
		/// using ( ) and （ ） instead of square brackets. In the main-document passes, each pop has
		/// its own try, separate from the toggle's.
		/// </summary>
		public void button3_Click(object sender, RibbonControlEventArgs e) //show or hide content in parentheses
		{
			var formerSpeakStatu = checkBox9.Checked;
			if (formerSpeakStatu) { checkBox9.Checked = false; checkBox9_Click(null, null); }
			checkBox5.Checked = true;
			if (!checkBox1Timer.Enabled) { checkBox1State = checkBox1.Checked; }
			checkBox1.Checked = false;

			if (Globals.ThisAddIn.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection)
			{
				Globals.ThisAddIn.Application.ActiveDocument.Unprotect();
			}

			//button3_click method body
			int currentPagerNum = (int)Globals.ThisAddIn.Application.Selection.get_Information(WdInformation.wdActiveEndAdjustedPageNumber);
			if (checkBox8.Checked) //文字框內容複雜運作
			{
				///set frameTextBoxes' ()[] frame start
				string tmp = "";
				foreach (Microsoft.Office.Interop.Word.Shape s in Globals.ThisAddIn.Application.ActiveDocument.Shapes)
				{
					s.TextFrame.TextRange.Select();
					tmp = s.TextFrame.TextRange.Text;
					// "(a)(b)" yields the matches "(a)" and "(b)", while "()" yields nothing.
					foreach (Match m1 in Regex.Matches(tmp, @"\(.+?\)"))
					{
						Globals.ThisAddIn.Application.Selection.SetRange(m1.Index + 1, m1.Index + m1.Length - 1);
						if (Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency == 0.0f) { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 1.0f; }
						else { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 0.0f; }
						try
						{
							listRange.RemoveAt(listRange.Count - 1);
						}
						catch (Exception)
						{
						}
					}
					try
					{
						listRange.RemoveAt(listRange.Count - 1);
					}
					catch (Exception ex) { }
					foreach (Match m2 in Regex.Matches(tmp, @"（.+?）"))
					{
						Globals.ThisAddIn.Application.Selection.SetRange(m2.Index + 1, m2.Index + m2.Length - 1);
						if (Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency == 0.0f) { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 1.0f; }
						else { Globals.ThisAddIn.Application.Selection.Font.Fill.Transparency = 0.0f; }
						try
						{
							listRange.RemoveAt(listRange.Count - 1);
						}
						catch (Exception ex) { }
					}
					try
					{
						listRange.RemoveAt(listRange.Count - 1);
					}
					catch (Exception ex) { }
				}
				///set frameTextBoxes' ()[] frame end
			}
			///avoid the list being changed, set main doc's range () frame start
			Globals.ThisAddIn.Application.ActiveDocument.Content.Select();
			Globals.ThisAddIn.Application.Selection.Find.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.Text = "";
			Globals.ThisAddIn.Application.Selection.Find.MatchWildcards = true;
			// Full-width parentheses, with at least one character between them.
			Globals.ThisAddIn.Application.Selection.Find.Text = @"（?*）";

			while (Globals.ThisAddIn.Application.Selection.Find.Execute())
			{
				if (Globals.ThisAddIn.Application.Selection.Find.Found)
				{
					int affectS = Globals.ThisAddIn.Application.Selection.Start + 1;
					int affectE = Globals.ThisAddIn.Application.Selection.End - 1;
					try
					{
						if (Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency == 0.0f)
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 1.0f;
						}
						else
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 0.0f;
						}
						try
						{
							listRange.RemoveAt(listRange.Count - 1);
						}
						catch (Exception ex) { }
					}
					catch (Exception ex) { }
				}
				else
				{
					break;
				}
			}
			///avoid the list being changed, set main doc's range () frame end

			/// real text can select
			Globals.ThisAddIn.Application.ActiveDocument.Content.Select();
			Globals.ThisAddIn.Application.Selection.Find.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.ClearFormatting();
			Globals.ThisAddIn.Application.Selection.Find.Replacement.Text = "";
			Globals.ThisAddIn.Application.Selection.Find.MatchWildcards = true;
			Globals.ThisAddIn.Application.Selection.Find.Text = @"\(?*\)";

			while (Globals.ThisAddIn.Application.Selection.Find.Execute())
			{
				if (Globals.ThisAddIn.Application.Selection.Find.Found)
				{
					int affectS = Globals.ThisAddIn.Application.Selection.Start + 1;
					int affectE = Globals.ThisAddIn.Application.Selection.End - 1;
					try
					{
						if (Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency == 0.0f)
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 1.0f;
						}
						else
						{
							Globals.ThisAddIn.Application.ActiveDocument.Range(affectS, affectE).Font.Fill.Transparency = 0.0f;
						}
						try
						{
							listRange.RemoveAt(listRange.Count - 1);

						}
						catch (Exception ex) { }
					}
					catch (Exception ex) { }
				}
				else
				{
					break;
				}
			}

			try
			{
				listRange.RemoveAt(listRange.Count - 1);
				listRange.RemoveAt(listRange.Count - 1);
			}
			catch (Exception ex) { }
			Globals.ThisAddIn.Application.Selection.GoTo(WdGoToItem.wdGoToPage, Type.Missing, currentPagerNum, Type.Missing);
			//by default, the last setting of selection was the result end position of above codes performed.

			//button3_click method body end

			if (checkBox1State) { try { Globals.ThisAddIn.Application.ActiveDocument.Protect(WdProtectionType.wdAllowOnlyReading); } catch (Exception ex) { } }
			checkBox1Timer.Stop();
			checkBox1Timer.Start();
			if (formerSpeakStatu) { checkBox9.Checked = true; checkBox9_Click(null, null); }
		}

		/// <summary>
		/// Disposes the designer components only when called from Dispose rather than from a
		/// finalizer, then lets the base class clean up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer-built layout. checkBox9 starts checked here, but RibbonSpeak_Load replaces that
		/// with the saved setting. The Load and Close handlers wired at the end are the ones that
		/// restore and save the settings.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonSpeak));
			this.語音念讀增益集 = this.Factory.CreateRibbonTab();
			this.group1 = this.Factory.CreateRibbonGroup();
			this.group2 = this.Factory.CreateRibbonGroup();
			this.dropDown1 = this.Factory.CreateRibbonDropDown();
			this.dropDown3 = this.Factory.CreateRibbonDropDown();
			this.editBox2 = this.Factory.CreateRibbonEditBox();
			this.dropDown4 = this.Factory.CreateRibbonDropDown();
			this.dropDown5 = this.Factory.CreateRibbonDropDown();
			this.spaceBreakChb = this.Factory.CreateRibbonCheckBox();
			this.checkBox8 = this.Factory.CreateRibbonCheckBox();
			this.button1 = this.Factory.CreateRibbonButton();
			this.group3 = this.Factory.CreateRibbonGroup();
			this.checkBox5 = this.Factory.CreateRibbonCheckBox();
			this.checkBox4 = this.Factory.CreateRibbonCheckBox();
			this.checkBox3 = this.Factory.CreateRibbonCheckBox();
			this.button3 = this.Factory.CreateRibbonButton();
			this.button5 = this.Factory.CreateRibbonButton();
			this.button4 = this.Factory.CreateRibbonButton();
			this.group4 = this.Factory.CreateRibbonGroup();
			this.checkBox2 = this.Factory.CreateRibbonCheckBox();
			this.checkBox7 = this.Factory.CreateRibbonCheckBox();
			this.checkBox6 = this.Factory.CreateRibbonCheckBox();
			this.button2 = this.Factory.CreateRibbonButton();
			this.checkBox1 = this.Factory.CreateRibbonCheckBox();
			this.button6 = this.Factory.CreateRibbonButton();
			this.button7 = this.Factory.CreateRibbonButton();
			this.button8 = this.Factory.CreateRibbonButton();
			this.checkBox9 = this.Factory.CreateRibbonCheckBox();
			this.語音念讀增益集.SuspendLayout();
			this.group2.SuspendLayout();
			this.group3.SuspendLayout();
			this.group4.SuspendLayout();
			// 
			// 語音念讀增益集
			// 
			this.語音念讀增益集.Groups.Add(this.group1);
			this.語音念讀增益集.Groups.Add(this.group2);
			this.語音念讀增益集.Groups.Add(this.group3);
			this.語音念讀增益集.Groups.Add(this.group4);
			this.語音念讀增益集.Label = "語音念讀增益集";
			this.語音念讀增益集.Name = "語音念讀增益集";
			// 
			// group1
			// 
			this.group1.Name = "group1";
			// 
			// group2
			// 
			this.group2.Items.Add(this.dropDown1);
			this.group2.Items.Add(this.dropDown3);
			this.group2.Items.Add(this.editBox2);
			this.group2.Items.Add(this.dropDown4);
			this.group2.Items.Add(this.dropDown5);
			this.group2.Items.Add(this.spaceBreakChb);
			this.group2.Items.Add(this.checkBox8);
			this.group2.Items.Add(this.button1);
			this.group2.Label = "語音念讀 - 基本設定";
			this.group2.Name = "group2";
			// 
			// dropDown1
			// 
			this.dropDown1.Label = "中文語音選擇";
			this.dropDown1.Name = "dropDown1";
			this.dropDown1.SelectionChanged += new RibbonControlEventHandler(this.DropDown1_SelectionChanged);
			// 
			// dropDown3
			// 
			this.dropDown3.Label = "英文語音選擇";
			this.dropDown3.Name = "dropDown3";
			this.dropDown3.SelectionChanged += new RibbonControlEventHandler(this.dropDown3_SelectionChanged);
			// 
			// editBox2
			// 
			this.editBox2.Label = "斷句符號";
			this.editBox2.Name = "editBox2";
			this.editBox2.Text = null;
			this.editBox2.TextChanged += new RibbonControlEventHandler(this.editBox2_TextChanged);
			// 
			// dropDown4
			// 
			this.dropDown4.Label = "中文語音速度";
			this.dropDown4.Name = "dropDown4";
			this.dropDown4.SelectionChanged += new RibbonControlEventHandler(this.dropDown4_SelectionChanged);
			// 
			// dropDown5
			// 
			this.dropDown5.Label = "英文語音速度";
			this.dropDown5.Name = "dropDown5";
			// 
			// spaceBreakChb
			// 
			this.spaceBreakChb.Label = "空白字元斷句";
			this.spaceBreakChb.Name = "spaceBreakChb";
			this.spaceBreakChb.Click += new RibbonControlEventHandler(this.spaceBreakChb_Click);
			// 
			// checkBox8
			// 
			this.checkBox8.Label = "文字框內容複雜運作";
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Click += new RibbonControlEventHandler(this.checkBox8_Click);
			// 
			// button1
			// 
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.button1.Label = "恢復斷句預設值";
			this.button1.Name = "button1";
			this.button1.ShowImage = true;
			this.button1.Click += new RibbonControlEventHandler(this.button1_Click);
			// 
			// group3
			// 
			this.group3.Items.Add(this.checkBox5);
			this.group3.Items.Add(this.checkBox4);
			this.group3.Items.Add(this.checkBox3);
			this.group3.Items.Add(this.button3);
			this.group3.Items.Add(this.button5);
			this.group3.Items.Add(this.button4);
			this.group3.Name = "group3";
			// 
			// checkBox5
			// 
			this.checkBox5.Label = "點選後隱藏或顯示小括號";
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Click += new RibbonControlEventHandler(this.checkBox5_Click);
			// 
			// checkBox4
			// 
			this.checkBox4.Label = "點選後隱藏或顯示中括號";
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Click += new RibbonControlEventHandler(this.checkBox4_Click);
			// 
			// checkBox3
			// 
			this.checkBox3.Label = "點選後隱藏或顯示文字框";
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Click += new RibbonControlEventHandler(this.checkBox3_Click);
			// 
			// button3
			// 
			this.button3.Image = ((System.Drawing.Image)(resources.GetObject("button3.Image")));
			this.button3.Label = "隱藏或顯示小括號";
			this.button3.Name = "button3";
			this.button3.ShowImage = true;
			this.button3.Click += new RibbonControlEventHandler(this.button3_Click);
			// 
			// button5
			// 
			this.button5.Image = ((System.Drawing.Image)(resources.GetObject("button5.Image")));
			this.button5.Label = "隱藏或顯示中括號";
			this.button5.Name = "button5";
			this.button5.ShowImage = true;
			this.button5.Click += new RibbonControlEventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.Image = ((System.Drawing.Image)(resources.GetObject("button4.Image")));
			this.button4.Label = "隱藏或顯示文字框";
			this.button4.Name = "button4";
			this.button4.ShowImage = true;
			this.button4.Click += new RibbonControlEventHandler(this.button4_Click);
			// 
			// group4
			// 
			this.group4.Items.Add(this.checkBox2);
			this.group4.Items.Add(this.checkBox7);
			this.group4.Items.Add(this.checkBox6);
			this.group4.Items.Add(this.button2);
			this.group4.Items.Add(this.checkBox1);
			this.group4.Items.Add(this.button6);
			this.group4.Items.Add(this.button7);
			this.group4.Items.Add(this.button8);
			this.group4.Items.Add(this.checkBox9);
			this.group4.Name = "group4";
			// 
			// checkBox2
			// 
			this.checkBox2.Label = "點選後隱藏或顯示圖片";
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Click += new RibbonControlEventHandler(this.checkBox2_Click);
			// 
			// checkBox7
			// 
			this.checkBox7.Label = "語音念讀輔助面板";
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Click += new RibbonControlEventHandler(this.checkBox7_Click);
			// 
			// checkBox6
			// 
			this.checkBox6.Label = "英文字典面板";
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Click += new RibbonControlEventHandler(this.checkBox6_Click_1);
			// 
			// button2
			// 
			this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
			this.button2.Label = "隱藏或顯示圖片";
			this.button2.Name = "button2";
			this.button2.ShowImage = true;
			this.button2.Click += new RibbonControlEventHandler(this.button2_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Label = "啟動語音念讀";
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Click += new RibbonControlEventHandler(this.checkBox1_Click);
			// 
			// button6
			// 
			this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
			this.button6.Label = "破音字自定義";
			this.button6.Name = "button6";
			this.button6.ShowImage = true;
			this.button6.Click += new RibbonControlEventHandler(this.button6_Click_1);
			// 
			// button7
			// 
			this.button7.Image = ((System.Drawing.Image)(resources.GetObject("button7.Image")));
			this.button7.Label = "生字語詞配對";
			this.button7.Name = "button7";
			this.button7.ShowImage = true;
			this.button7.Click += new RibbonControlEventHandler(this.button7_Click);
			// 
			// button8
			// 
			this.button8.Image = ((System.Drawing.Image)(resources.GetObject("button8.Image")));
			this.button8.Label = "生字變黃底字";
			this.button8.Name = "button8";
			this.button8.ShowImage = true;
			this.button8.Click += new RibbonControlEventHandler(this.button8_Click);
			// 
			// checkBox9
			// 
			this.checkBox9.Checked = true;
			this.checkBox9.Label = "啟動右鍵功能";
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.Click += new RibbonControlEventHandler(this.checkBox9_Click);
			// 
			// RibbonSpeak
			// 
			this.Name = "RibbonSpeak";
			this.RibbonType = "Microsoft.Word.Document";
			this.Tabs.Add(this.語音念讀增益集);
			this.Close += new System.EventHandler(this.RibbonSpeak_Close);
			this.Load += new RibbonUIEventHandler(this.RibbonSpeak_Load);
			this.語音念讀增益集.ResumeLayout(false);
			this.語音念讀增益集.PerformLayout();
			this.group2.ResumeLayout(false);
			this.group2.PerformLayout();
			this.group3.ResumeLayout(false);
			this.group3.PerformLayout();
			this.group4.ResumeLayout(false);
			this.group4.PerformLayout();
		}
		#endregion
	}
}

/*
 * Checks how ribbon buttons, reading-mode clicks and the task panes hide and show parts of a
 * lesson document, and what gets spoken. In the strings Session returns, each hidden character
 * shows as an underscore, and a hidden picture shows as □ where a shown one is ▣. Lesson and Box
 * hold the main story and the text-box story exactly as the document opens, so a test that ends on
 * either of them proves that everything was restored.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Xunit;

namespace WordSpeakAddIn.Tests
{
	public class HideShowTests
	{
		private const string Chinese = "speak " + Session.Chinese + " ";
		private const string English = "speak " + Session.English + " ";
		/// <summary>
		/// Each picture is one position, marked ▣. The English line uses half-width brackets, while
		/// the second line uses full-width ones.
		/// </summary>
		private const string Lesson = "小明(明天)去學校上課。\r我們（今天）看［書本］。\rTom likes (red apples) and [green pears].\r這是▣和▣。\rㄅㄆㄇ，大家好。\r";
		private const string Box = "文字框(內容)說明。\rText box line.\r";

		[Fact]
		public void ReadingMode_ClicksHideBracketsPicturesAndTextBoxes_AndShowAndSpeakThemAgain()
		{
			Session s = new Session();
			// Turns on checkBox5, 4, 2 and 3, then reading mode with checkBox1.
			foreach (var box in new[] { s.Ribbon.checkBox5, s.Ribbon.checkBox4, s.Ribbon.checkBox2, s.Ribbon.checkBox3, s.Ribbon.checkBox1 }) { box.PerformClick(); }
			s.Click(3);
			s.Click(16);
			s.Click(21);
			// A click inside [green pears] hides only the word clicked, which shows as five
			// underscores.
			s.Click(58);
			s.Select(70, 71);
			s.ClickInBox(1, 3);
			Assert.Equal("小明(__)去學校上課。\r我們（__）看［__］。\rTom likes (red apples) and [_____ pears].\r這是□和▣。\rㄅㄆㄇ，大家好。\r", s.Main);
			Assert.Equal("___________Text box line.\r", s.Box);
			// Hiding something speaks nothing.
			Assert.Empty(s.Spoken());
			s.Click(3);
			s.Select(70, 71);
			// The picture at 72 is titled with a leading ^, so it was never hidden, yet a click on
			// it is still spoken.
			s.Select(72, 73);
			s.ClickInBox(1, 3);
			Assert.Equal("小明(明天)去學校上課。\r我們（__）看［__］。\rTom likes (red apples) and [_____ pears].\r這是▣和▣。\rㄅㄆㄇ，大家好。\r", s.Main);
			Assert.Equal(Box, s.Box);
			Assert.Equal(new[] { Chinese + "0: (明天)", Chinese + "0: 蘋果", Chinese + "0: ^香蕉", Chinese + "0: " + Box }, s.Spoken());
		}

		[Fact]
		public void TextBoxClicks_ReadPhraseByPhrase_OnlyWithCheckBox8()
		{
			Session s = new Session();
			s.Ribbon.checkBox5.PerformClick();
			s.Ribbon.checkBox1.PerformClick();
			// Before checkBox8 is on, a click in the box speaks the whole box.
			s.ClickInBox(1, 4);
			s.Ribbon.checkBox8.PerformClick();
			s.ClickInBox(1, 1);
			// With checkBox8 on, a click at position 4, inside (內容), hides that phrase instead of
			// speaking it.
			s.ClickInBox(1, 4);
			Assert.Equal(new[] { Chinese + "0: " + Box, Chinese + "0: 文字框(" }, s.Spoken());
			Assert.Equal("文字框(__)說明。\rText box line.\r", s.Box);
		}

		[Fact]
		public void Button3_HidesAndShowsParentheses_InTextBoxesWithCheckBox8()
		{
			Session s = new Session();
			s.Ribbon.button3.PerformClick();
			Assert.Equal("小明(__)去學校上課。\r我們（__）看［書本］。\rTom likes (__________) and [green pears].\r這是▣和▣。\rㄅㄆㄇ，大家好。\r", s.Main);
			s.Ribbon.checkBox8.PerformClick();
			// A second press shows the main text again and, now that checkBox8 is on, hides the
			// parentheses of the text box.
			s.Ribbon.button3.PerformClick();
			Assert.Equal(Lesson, s.Main);
			Assert.Equal("文字框(__)說明。\rText box line.\r", s.Box);
		}

		[Fact]
		public void Button5_HidesAndShowsBrackets_AlsoInADocumentWithoutAny()
		{
			Session plain = new Session("plain.docx");
			// A document without brackets stays unchanged, but checkBox9 still ends up checked.
			plain.Ribbon.button5.PerformClick();
			Assert.Equal("你好。Hello.\r", plain.Main);
			Assert.True(plain.Ribbon.checkBox9.Checked);
			Session s = new Session();
			s.Ribbon.button5.PerformClick();
			Assert.Equal("小明(明天)去學校上課。\r我們（今天）看［__］。\rTom likes (red apples) and [___________].\r這是▣和▣。\rㄅㄆㄇ，大家好。\r", s.Main);
			s.Ribbon.button5.PerformClick();
			Assert.Equal(Lesson, s.Main);
		}

		[Fact]
		public void Button4_HidesAndShowsTheTextOfTextBoxes()
		{
			Session s = new Session();
			s.Ribbon.button4.PerformClick();
			// The paragraph mark of the box is hidden too, so the whole story turns to
			// underscores.
			Assert.Equal(new string('_', Box.Length), s.Box);
			Assert.Equal(Lesson, s.Main);
			s.Ribbon.button4.PerformClick();
			Assert.Equal(Box, s.Box);
		}

		[Fact]
		public void Button2_HidesAndShowsPictures_ButThoseTitledWithACaret()
		{
			Session s = new Session();
			s.Ribbon.button2.PerformClick();
			Assert.Contains("這是□和▣。", s.Main);
			s.Ribbon.button2.PerformClick();
			Assert.Equal(Lesson, s.Main);
		}

		[Fact]
		public void ReadingAssistPane_MirrorsTheRibbonBothWays()
		{
			Session s = new Session();
			s.Ribbon.checkBox7.PerformClick();
			// The reading-assist pane is found among the add-in's panes by the type of its
			// control; the checks that follow change the pane, then the ribbon, and read the other
			// side.
			CustomTaskPane pane = s.AddIn.CustomTaskPanes.First(p => p.Control is MyTaskPane);
			MyTaskPane controls = (MyTaskPane)pane.Control;
			Assert.True(pane.Visible);
			controls.checkBox6.Checked = true;
			Assert.True(s.Ribbon.checkBox1.Checked);
			Assert.Equal(WdProtectionType.wdAllowOnlyReading, s.Doc.ProtectionType);
			controls.textBox2.Text = "。";
			Assert.Equal("。", s.Ribbon.editBox2.Text);
			s.Ribbon.checkBox4.PerformClick();
			Assert.True(controls.checkBox2.Checked);
			controls.button3.PerformClick();
			Assert.Equal(new string('_', Box.Length), s.Box);
			s.Ribbon.checkBox7.PerformClick();
			Assert.False(pane.Visible);
		}

		[Fact]
		public void DictionaryPane_ShowsAt600_AndStaysInReach_OfReadingMode()
		{
			Session s = new Session();
			s.Ribbon.checkBox6.PerformClick();
			// The pane is stored per document, opens 600 wide and is the same object as
			// dictionaryTaskPane.
			CustomTaskPane pane = s.AddIn.dic_Doc_DicPane[s.Doc];
			Assert.Same(s.AddIn.dictionaryTaskPane, pane);
			Assert.True(pane.Visible);
			Assert.Equal(600, pane.Width);
			s.Ribbon.checkBox1.PerformClick();
			s.Click(31);
			Assert.Equal(new[] { English + "0:  likes " }, s.Spoken());
			s.Ribbon.checkBox6.PerformClick();
			Assert.False(pane.Visible);
		}

		[Fact]
		public void PolyphoneReadings_AreSavedFromForm1_AndSpokenInstead()
		{
			Session s = new Session();
			// The line "=x" has an empty key, so only 明天=名天 is saved.
			Session.WithDialogs(() => s.Ribbon.button6.PerformClick(), (f => f is Form1, f => { ((Form1)f).textBox1.Text = "明天=名天\r\n=x"; ((Form1)f).button1.PerformClick(); }));
			Assert.Equal(new[] { "明天=名天" }, File.ReadAllLines(RibbonSpeak.tmpFilePath));
			s.Ribbon.checkBox1.PerformClick();
			s.Click(3);
			// 明天 is spoken with its saved reading, 名天.
			Assert.Equal(new[] { Chinese + "0: (名天)" }, s.Spoken());
			RibbonSpeak.lookupDic.Clear();
			// A new Form1 loads the file back into the cleared lookupDic.
			new Form1().Dispose();
			Assert.Equal("名天", RibbonSpeak.lookupDic["明天"]);
		}
	}
}

/*
 * Drives the ribbon and clicks in the lesson document through a new Session for each test. It then
 * compares what the add-in speaks with the expected phrases, read back from Session.Spoken as
 * lines of voice, rate and text.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace WordSpeakAddIn.Tests
{
	public class ReadingTests
	{
		/// <summary>
		/// These are the prefixes of the expected spoken lines: the Chinese voice is the one
		/// Session picks in dropDown1, and the English voice is the one it picks in dropDown3.
		/// </summary>
		private const string Chinese = "speak " + Session.Chinese + " ";
		private const string English = "speak " + Session.English + " ";

		[Fact]
		public void Start_FillsTheListsRestoresTheSettingsAndAddsTheMenuItems()
		{
			Session s = new Session();
			RibbonSpeak r = s.Ribbon;
			Assert.Contains(r.dropDown1.Items, i => i.Label == Session.Chinese);
			Assert.Equal(r.dropDown1.Items.Select(i => i.Label), r.dropDown3.Items.Select(i => i.Label));
			// Range(-10, 21) gives the 21 rate labels -10 through 10.
			Assert.Equal(Enumerable.Range(-10, 21).Select(n => n.ToString()), r.dropDown4.Items.Select(i => i.Label));
			Assert.Equal("0", r.dropDown5.SelectedItem.Label);
			Assert.Equal(WordSpeakAddIn.Properties.Settings.Default.checkedStr, r.editBox2.Text);
			Assert.True(r.spaceBreakChb.Checked);
			Assert.Equal(new[] { "MyTaskPane", "DictionaryTaskPane" }, s.AddIn.CustomTaskPanes.Select(p => p.Control.Name));
			Assert.Equal(new[] { "漢語網", "教育百科", "搜尋圖片", "搜尋影片", "中翻英", "英翻中" }, s.TextMenu);
		}

		[Fact]
		public void ReadingMode_ProtectsTheDocumentAndSpeaksTheClickedPhrase()
		{
			Session s = new Session();
			s.Ribbon.dropDown4.PerformSelect("3");
			s.Ribbon.dropDown5.PerformSelect("-2");
			s.Ribbon.checkBox1.PerformClick();
			Assert.Equal(WdProtectionType.wdAllowOnlyReading, s.Doc.ProtectionType);
			s.Click(7);
			s.Click(31);
			// Rate 3 from dropDown4 goes with the Chinese voice and -2 from dropDown5 with the
			// English one, each printed between the voice and the colon.
			Assert.Equal(new[] { Chinese + "3: )去學校上課。", English + "-2:  likes " }, s.Spoken());
			s.Ribbon.checkBox1.PerformClick();
			Assert.Equal(WdProtectionType.wdNoProtection, s.Doc.ProtectionType);
			s.Click(7);
			// Unchecking reading mode lifts the protection and stops clicks from speaking.
			Assert.Empty(s.Spoken());
		}

		[Fact]
		public void ClickedPhrase_StartsAtTheTextsStart_AndTakesTheVoiceOfItsScript()
		{
			Session s = new Session();
			s.Ribbon.checkBox1.PerformClick();
			s.Click(1);
			s.Click(76);
			s.Click(42);
			// Each phrase is voiced by its script: the Chinese phrases by the dropDown1 voice, and
			// " apples)" by the dropDown3 voice.
			Assert.Equal(new[] { Chinese + "0: 小明(", Chinese + "0: \rㄅㄆㄇ，", English + "0:  apples)" }, s.Spoken());
		}

		[Fact]
		public void BreakRules_FollowTheEditBoxAndSpaceBreak_AndButton1RestoresThem()
		{
			Session s = new Session();
			s.Ribbon.checkBox1.PerformClick();
			s.Ribbon.editBox2.PerformTextChange("去");
			s.Ribbon.spaceBreakChb.PerformClick();
			s.Click(8);
			s.Click(31);
			s.Ribbon.button1.PerformClick();
			s.Click(8);
			s.Click(31);
			// With 去 as the break character and space break off, clicks 8 and 31 speak longer
			// spans; after button1, the same clicks give the default cuts.
			Assert.Equal(new[] { Chinese + "0: 去學校上課。\r", English + "0: \rTom likes (red apples) and [green pears].\r", Chinese + "0: )去學校上課。", English + "0:  likes " }, s.Spoken());
			Assert.Equal(WordSpeakAddIn.Properties.Settings.Default.Properties["checkedStr"].DefaultValue, s.Ribbon.editBox2.Text);
		}

		[Fact]
		public void Close_SavesTheVoicesRatesAndBreakRules_ForTheNextStart()
		{
			Session s = new Session();
			s.Ribbon.dropDown4.PerformSelect("3");
			s.Ribbon.spaceBreakChb.PerformClick();
			s.Ribbon.editBox2.PerformTextChange("，");
			s.Ribbon.PerformClose();
			// Reload drops the in-memory values and rereads the saved ones, so the next Session
			// sees only what PerformClose stored.
			WordSpeakAddIn.Properties.Settings.Default.Reload();
			RibbonSpeak next = new Session(freshSettings: false).Ribbon;
			Assert.Equal(new[] { Session.Chinese, Session.English, "3" }, new[] { next.dropDown1, next.dropDown3, next.dropDown4 }.Select(d => d.SelectedItem.Label));
			Assert.False(next.spaceBreakChb.Checked);
			Assert.Equal("，", next.editBox2.Text);
		}
	}
}

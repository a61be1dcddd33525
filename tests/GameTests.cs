/*
 * Drives the add-in through a Session and checks two features: the input box behind button8, which
 * highlights characters in the document, and the matching game that button7 opens. Each call to
 * Session.WithDialogs takes an action together with pairs of a test on a form and what to do with
 * that form, so the message boxes and games that appear while the action runs are answered. Inside
 * the FormMatch handler, tiles are dragged with synthetic mouse events onto the yellow target
 * boxes of flowLayoutPanel1. Results are read back from highlight positions, tile colours,
 * RibbonSpeak.matchGameWrongCharDic and the list Session keeps of spoken text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace WordSpeakAddIn.Tests
{
	public class GameTests
	{
		private const string Chinese = "speak " + Session.Chinese + " ";

		private static int[] Yellow(Session s)
		{
			// Each position is read as a range of its own, because HighlightColorIndex of a longer
			// range reports only its first character.
			return Enumerable.Range(0, s.Doc.Content.End).Where(i => s.Doc.Range(i, i + 1).HighlightColorIndex == WdColorIndex.wdYellow).ToArray();
		}

		private static void TypeInInputBox(Session s, string text, string button)
		{
			// The input box is recognised by its title; its single TextBox is filled, then the
			// button with the given caption is pressed.
			Session.WithDialogs(() => s.Ribbon.button8.PerformClick(), (f => f.Text == "請輸入一連串的生字內容", f => { f.Controls.OfType<TextBox>().Single().Text = text; Session.Press(f, button); }));
		}

		[Fact]
		public void Button8_HighlightsEveryTypedCharacter_UnlessCancelledOrEmpty()
		{
			Session s = new Session();
			TypeInInputBox(s, "天", "取消");
			TypeInInputBox(s, "", "確定");
			// A cancelled entry and an empty entry add nothing, so only the highlights the
			// document starts with remain: 學校 at 7 and 8 and 大家 at 79 and 80.
			Assert.Equal(new[] { 7, 8, 79, 80 }, Yellow(s));
			TypeInInputBox(s, "明e", "確定");
			// 明e adds each occurrence of either character: 明 at 1 in 小明 and at 3 in 明天, plus every
			// lower-case e of the English line.
			Assert.Equal(new[] { 1, 3, 7, 8, 33, 38, 45, 56, 57, 61, 79, 80 }, Yellow(s));
		}

		private static List<UserControl1> Tiles(FormMatch game)
		{
			return game.Controls.OfType<UserControl1>().Where(c => c.Tag is int[]).ToList();
		}

		private static List<UserControl1> Targets(FormMatch game)
		{
			return game.flowLayoutPanel1.Controls.OfType<UserControl1>().Where(c => c.BackColor == Color.Yellow).ToList();
		}

		/// <summary>Drags the tile with the mouse and lets it go over the box.</summary>
		private static void Drop(FormMatch game, UserControl1 tile, Control box)
		{
			// The box's position inside the panel is turned into form coordinates, then taken
			// relative to the tile, so that the mouse move carries the tile over the box.
			int dx = game.flowLayoutPanel1.Left + box.Left - tile.Left;
			int dy = game.flowLayoutPanel1.Top + box.Top - tile.Top;
			Session.Mouse(tile, "MouseDown");
			Session.Mouse(tile, "MouseMove", 2 + dx, 2 + dy);
			Session.Mouse(tile, "MouseUp");
		}

		private static void DropAll(FormMatch game)
		{
			// Each tile is dropped on the target whose getUniqId equals its own, which is always a
			// right answer.
			foreach (UserControl1 tile in Tiles(game)) { Drop(game, tile, Targets(game).First(t => t.getUniqId() == tile.getUniqId())); }
		}

		[Fact]
		public void MatchGame_CharacterMode_IsPlayedToTheEnd()
		{
			Session s = new Session();
			s.Select(0, 13);
			List<string> tiles = null;
			List<Color> after = null;
			Session.WithDialogs(() => s.Ribbon.button7.PerformClick(),
				(Session.IsMessageBox, f => Session.Press(f, "Yes")),
				(f => f is FormMatch, f =>
				{
					FormMatch game = (FormMatch)f;
					Session.Mouse(game.flowLayoutPanel1.Controls[0], "MouseDown");
					// Sorting on the test t == "校" puts 校 last, so the check does not depend on
					// the order in which the tiles were laid out.
					tiles = Tiles(game).Select(t => t.getText()).OrderBy(t => t == "校").ToList();
					DropAll(game);
					after = Targets(game).Select(t => t.ForeColor).ToList();
					game.Close();
				}),
				(Session.IsMessageBox, f => Session.Press(f, "OK")));
			Assert.Equal(new[] { "學", "校" }, tiles);
			// Both targets turn red once the right tiles land on them.
			Assert.Equal(new[] { Color.Red, Color.Red }, after);
			Assert.Equal(Chinese + "0: 小明", s.Spoken()[0]);
		}

		[Fact]
		public void MatchGame_WordMode_SendsWrongTilesHome_AndResetsThemAtTheEnd()
		{
			Session s = new Session();
			s.Select(0, 84);
			List<string> seen = new List<string>();
			Session.WithDialogs(() => s.Ribbon.button7.PerformClick(),
				(Session.IsMessageBox, f => Session.Press(f, "No")),
				(f => f is FormMatch, f =>
				{
					FormMatch game = (FormMatch)f;
					Session.Mouse(game.flowLayoutPanel1.Controls.OfType<PictureBox>().First(), "Click");
					UserControl1 school = Tiles(game).Single(t => t.getText() == "學校");
					int[] home = (int[])school.Tag;
					Drop(game, school, Targets(game).Single(t => t.getText() == "大家"));
					// A wrong drop puts the tile back at its home coordinates from Tag and records
					// one entry in matchGameWrongCharDic.
					seen.Add(school.Left == home[0] && school.Top == home[1] ? "home" : "lost");
					seen.Add(RibbonSpeak.matchGameWrongCharDic.Count + " wrong");
					DropAll(game);
					seen.Add(string.Join(" ", Targets(game).Select(t => t.getText() + (t.ForeColor == Color.Red ? " red" : " yellow"))));
					Session.Mouse(Targets(game).Single(t => t.getText() == "大家"), "MouseDown");
					game.btnRetry.PerformClick();
					seen.Add(string.Join(" ", Targets(game).Select(t => t.getText() + (t.ForeColor == Color.Red ? " red" : " yellow"))));
					game.Close();
				}),
				(Session.IsMessageBox, f => Session.Press(f, "OK")));
			Assert.Equal(new[] { "home", "1 wrong", "學校 yellow 大家 red", "學校 yellow 大家 yellow" }, seen);
			Assert.Empty(RibbonSpeak.matchGameWrongCharDic);
			Assert.Equal(new[] { Chinese + "0: 蘋果", Chinese + "0: 學校", Chinese + "0: 學校", Chinese + "0: 大家", Chinese + "0: 大家" }, s.Spoken());
		}

		[Fact]
		public void MatchGame_IsRefusedInReadingModeOrWithoutSelection_AndEndsWithoutYellow()
		{
			Session s = new Session();
			List<string> seen = new List<string>();
			// checkBox1 is reading mode; while it is on, the game is refused.
			s.Ribbon.checkBox1.PerformClick();
			s.Select(0, 13);
			Session.WithDialogs(() => s.Ribbon.button7.PerformClick(), (Session.IsMessageBox, f => { seen.Add("refused"); Session.Press(f, "OK"); }));
			s.Ribbon.checkBox1.PerformClick();
			// A click leaves a collapsed selection, which is refused as well.
			s.Click(3);
			Session.WithDialogs(() => s.Ribbon.button7.PerformClick(), (Session.IsMessageBox, f => { seen.Add("refused"); Session.Press(f, "OK"); }));
			// The English line holds no yellow text, so the game ends with a message instead of a
			// form.
			s.Select(26, 67);
			Session.WithDialogs(() => s.Ribbon.button7.PerformClick(),
				(Session.IsMessageBox, f => Session.Press(f, "Yes")),
				(Session.IsMessageBox, f => { seen.Add("no yellow"); Session.Press(f, "OK"); }));
			Assert.Equal(new[] { "refused", "refused", "no yellow" }, seen);
			Assert.DoesNotContain(System.Windows.Forms.Application.OpenForms.Cast<Form>(), f => f is FormMatch && f.Visible);
		}
	}
}

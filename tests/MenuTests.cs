/*
 * Checks the add-in's items on Word's Text context menu. A selection shows six items, and each one
 * tries to open a web address. Clearing checkBox9 empties the menu, saves false in boolRightClick
 * and keeps the menu empty.
 */
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Core;
using Xunit;

namespace WordSpeakAddIn.Tests
{
	public class MenuTests
	{
		private static void ClickMenu(Session s, string caption)
		{
			s.Word.CommandBars["Text"].Controls.OfType<CommandBarButton>().Single(c => c.Caption == caption).Execute();
		}

		[Fact]
		public void RightClickItems_OpenTheSelection_UntilCheckBox9IsCleared()
		{
			Session s = new Session();
			s.Select(54, 59);
			Assert.Equal(6, s.TextMenu.Count);
			foreach (string caption in s.TextMenu.ToList())
			{
				// Mono can't hand a web address on to the browser: the item gets as far as Process.Start.
				Assert.Throws<Win32Exception>(() => ClickMenu(s, caption));
			}
			s.Click(54);
			// This call is not inside Assert.Throws, so with nothing selected the item must return
			// without an exception.
			ClickMenu(s, "搜尋影片");
			s.Ribbon.checkBox9.PerformClick();
			Assert.Empty(s.TextMenu);
			Assert.False(WordSpeakAddIn.Properties.Settings.Default.boolRightClick);
			s.Select(54, 59);
			Assert.Empty(s.TextMenu);
		}
	}
}

// The example host: what Word and the VSTO runtime do around the add-in, and a user's actions.
// Usage: WordSpeakHost FILE.docx [ACTION...]
//   NAME           press the ribbon control of that Name
//   NAME=TEXT      type into an edit box, or pick a drop-down item by its label
//   @S or @S-E     click or select in the main text
//   @box:N:S[-E]   click or select in text box N
//   @frame:N       select text box N itself
//   @menu:CAPTION  click that item of the right-click Text menu
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using WordSpeakAddIn;

static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: WordSpeakHost FILE.docx [ACTION...]");
			return 2;
		}
		Console.OutputEncoding = new UTF8Encoding(false);
		Application word = new Application();
		Document doc = word.Documents.Open(System.IO.Path.GetFullPath(args[0]));
		ThisAddIn addIn = new ThisAddIn(word);
		RibbonBase ribbon = addIn.CreateRibbonObjects()[0];
		addIn.ThisAddIn_Startup(addIn, EventArgs.Empty);
		ribbon.PerformLoad();
		List<RibbonControl> controls = ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).ToList();
		foreach (string action in args.Skip(1))
		{
			try { Act(word, doc, controls, action); }
			catch (Exception ex) { Console.WriteLine(action + ": " + ex.GetType().Name + ": " + ex.Message); }
		}
		ribbon.PerformClose();
		Print(doc.Content);
		foreach (Shape box in doc.Shapes) { Print(box.TextFrame.TextRange); }
		Console.WriteLine("protection: " + doc.ProtectionType);
		while (addIn.CustomTaskPanes.Any(p => p.Visible))
		{
			System.Windows.Forms.Application.DoEvents();
			Thread.Sleep(50);
		}
		return 0;
	}

	static void Act(Application word, Document doc, List<RibbonControl> controls, string action)
	{
		if (action.StartsWith("@menu:"))
		{
			word.CommandBars["Text"].Controls.OfType<CommandBarButton>().First(c => c.Caption == action.Substring(6)).Execute();
		}
		else if (action.StartsWith("@frame:"))
		{
			doc.Shapes[int.Parse(action.Substring(7))].Select();
		}
		else if (action.StartsWith("@box:"))
		{
			string[] parts = action.Split(':');
			Select(doc.Shapes[int.Parse(parts[1])].TextFrame.TextRange, parts[2]);
		}
		else if (action.StartsWith("@"))
		{
			Select(doc.Content, action.Substring(1));
		}
		else
		{
			string[] parts = action.Split(new[] { '=' }, 2);
			RibbonControl control = controls.First(c => c.Name == parts[0]);
			if (control is RibbonButton) { ((RibbonButton)control).PerformClick(); }
			else if (control is RibbonCheckBox) { ((RibbonCheckBox)control).PerformClick(); }
			else if (control is RibbonEditBox) { ((RibbonEditBox)control).PerformTextChange(parts[1]); }
			else if (control is RibbonDropDown) { ((RibbonDropDown)control).PerformSelect(parts[1]); }
		}
	}

	/// <summary>Clicks (S) or selects (S-E) in the story of the range.</summary>
	static void Select(Range story, string span)
	{
		string[] bounds = span.Split('-');
		int start = int.Parse(bounds[0]);
		story.SetRange(start, bounds.Length > 1 ? int.Parse(bounds[1]) : start);
		story.Select();
	}

	/// <summary>Prints a story: hidden characters as _, yellow ones between « and », pictures as ▣ or □ when hidden.</summary>
	static void Print(Range story)
	{
		StringBuilder text = new StringBuilder();
		bool yellow = false;
		int length = story.End;
		for (int i = 0; i < length; i++)
		{
			story.SetRange(i, i + 1);
			bool isYellow = story.HighlightColorIndex == WdColorIndex.wdYellow;
			if (isYellow != yellow) { text.Append(isYellow ? "«" : "»"); yellow = isYellow; }
			if (story.InlineShapes.Count > 0) { text.Append(story.InlineShapes[1].PictureFormat.Brightness == 0.5f ? "▣" : "□"); }
			else if (story.Text == "\r") { text.Append('\n'); }
			else { text.Append(story.Font.Fill.Transparency == 0f ? story.Text : "_"); }
		}
		Console.Write(text.ToString());
		Console.WriteLine("----");
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using WordSpeakAddIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordSpeakAddIn.Tests
{
	/// <summary>Word with one document open and the add-in started, as the example host does it.</summary>
	internal class Session
	{
		public const string Chinese = "Chinese_(Mandarin,_latin_as_English)";
		public const string English = "English_(America)";
		public readonly Microsoft.Office.Interop.Word.Application Word = new Microsoft.Office.Interop.Word.Application();
		public readonly Document Doc;
		public readonly ThisAddIn AddIn;
		public readonly RibbonSpeak Ribbon;
		private readonly StringWriter output = new StringWriter();

		public Session(string file = "lesson.docx", bool freshSettings = true)
		{
			if (freshSettings)
			{
				// Mono resets only what it has read: a read first makes Reset go back to the defaults.
				WordSpeakAddIn.Properties.Settings.Default.boolRightClick.ToString();
				WordSpeakAddIn.Properties.Settings.Default.Reset();
			}
			Console.SetOut(output);
			Doc = Word.Documents.Open(Path.GetFullPath(file));
			AddIn = new ThisAddIn(Word);
			Ribbon = (RibbonSpeak)AddIn.CreateRibbonObjects()[0];
			AddIn.ThisAddIn_Startup(AddIn, EventArgs.Empty);
			Ribbon.PerformLoad();
			RibbonSpeak.lookupDic.Clear();
			RibbonSpeak.tmpFilePath = Path.GetFullPath("lookupDic.txt");
			File.Delete(RibbonSpeak.tmpFilePath);
			if (freshSettings)
			{
				Ribbon.dropDown1.PerformSelect(Chinese);
				Ribbon.dropDown3.PerformSelect(English);
			}
			output.GetStringBuilder().Clear();
		}

		/// <summary>What was spoken since the last call, one "speak VOICE RATE: TEXT" a line.</summary>
		public string[] Spoken()
		{
			string spoken = output.ToString();
			output.GetStringBuilder().Clear();
			return spoken.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		public void Click(int position) { Select(position, position); }
		public void Select(int start, int end) { Doc.Range(start, end).Select(); }

		public void ClickInBox(int box, int position)
		{
			Range r = Doc.Shapes[box].TextFrame.TextRange;
			r.SetRange(position, position);
			r.Select();
		}

		/// <summary>The story's text with hidden characters as _, pictures as ▣ or □ when hidden.</summary>
		public static string Shown(Range story)
		{
			StringBuilder text = new StringBuilder();
			int length = story.End;
			for (int i = 0; i < length; i++)
			{
				story.SetRange(i, i + 1);
				if (story.InlineShapes.Count > 0) { text.Append(story.InlineShapes[1].PictureFormat.Brightness == 0.5f ? "▣" : "□"); }
				else { text.Append(story.Font.Fill.Transparency == 0f ? story.Text : "_"); }
			}
			return text.ToString();
		}

		public string Main { get { return Shown(Doc.Content); } }
		public string Box { get { return Shown(Doc.Shapes[1].TextFrame.TextRange); } }

		public List<string> TextMenu
		{
			get { return Word.CommandBars["Text"].Controls.Select(c => c.Caption).ToList(); }
		}

		/// <summary>
		/// Runs the action while answering the dialogs that it opens, as a user would: each answer
		/// waits for the first visible form that it fits and that no answer has taken yet.
		/// </summary>
		public static void WithDialogs(System.Action action, params (Func<Form, bool> fits, Action<Form> answer)[] answers)
		{
			HashSet<Form> answered = new HashSet<Form>();
			List<Timer> timers = new List<Timer>();
			foreach (var a in answers)
			{
				Timer timer = new Timer { Interval = 100 };
				timer.Tick += (sender, e) =>
				{
					Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.Visible && !answered.Contains(f) && a.fits(f));
					if (form == null || timers.Any(t => t.Enabled && timers.IndexOf(t) < timers.IndexOf(timer))) { return; }
					timer.Stop();
					answered.Add(form);
					a.answer(form);
				};
				timers.Add(timer);
				timer.Start();
			}
			try { action(); }
			finally { timers.ForEach(t => t.Stop()); }
		}

		public static bool IsMessageBox(Form f) { return f.GetType().Name == "MessageBoxForm"; }

		public static void Press(Form form, string buttonText)
		{
			form.Controls.OfType<Button>().First(b => b.Text == buttonText).PerformClick();
		}

		/// <summary>Raises a mouse event (Down, Move, Up) or a click on a control, as the user's mouse does.</summary>
		public static void Mouse(Control control, string what, int x = 2, int y = 2)
		{
			MethodInfo raise = typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance);
			raise.Invoke(control, new object[] { what == "Click" ? EventArgs.Empty : new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}
	}
}

// Stand-in for Microsoft.Office.Interop.Word (Word itself, the host): a plain in-memory Word
// with only the members that the add-in and the example host call. A document has a main story
// and one story per text box; positions count characters from 0 in each story. Documents.Open
// reads a .docx. Selection changes raise WindowSelectionChange synchronously, but not again
// while a handler of it is still running.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
	public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyReading = 3 }
	public enum WdInformation { wdActiveEndAdjustedPageNumber = 1 }
	public enum WdGoToItem { wdGoToPage = 1 }
	public enum WdSelectionType { wdSelectionIP = 1, wdSelectionNormal = 2, wdSelectionInlineShape = 7, wdSelectionShape = 8 }
	public enum WdUnits { wdCharacter = 1 }
	public enum WdColorIndex { wdNoHighlight = 0, wdYellow = 7 }

	public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

	/// <summary>One position of a story: a character, or an inline picture.</summary>
	internal class Character
	{
		public string Text;
		public string FontName;
		public float FontSize;
		public float Transparency;
		public WdColorIndex Highlight;
		public InlineShape Picture;
	}

	/// <summary>The main text, or the text of one text box (Shape).</summary>
	internal class Story : List<Character>
	{
		public Document Document;
		public Shape Shape;
	}

	/// <summary>A read-only list that counts from 1, as Word's collections do.</summary>
	public class WordCollection<T> : IEnumerable<T>
	{
		internal readonly List<T> Items;
		internal WordCollection(IEnumerable<T> items) { Items = items.ToList(); }
		public int Count { get { return Items.Count; } }
		public T this[int Index]
		{
			get
			{
				if (Index < 1 || Index > Items.Count) { throw new COMException("The requested member of the collection does not exist."); }
				return Items[Index - 1];
			}
		}
		public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class Application
	{
		private bool raisingSelectionChange;

		public Application()
		{
			Documents = new Documents(this);
			Selection = new Selection(this);
			// Word's own text menus are there from the start.
			CommandBars = new Microsoft.Office.Core.CommandBars("Text", "Table Text", "Hyperlink Context Menu", "Lists", "Grammar (2)");
		}

		public Documents Documents { get; private set; }
		public Document ActiveDocument { get; internal set; }
		public Selection Selection { get; private set; }
		public Microsoft.Office.Core.CommandBars CommandBars { get; private set; }
		public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

		internal void RaiseWindowSelectionChange()
		{
			if (raisingSelectionChange || WindowSelectionChange == null) { return; }
			raisingSelectionChange = true;
			try { WindowSelectionChange(Selection); }
			finally { raisingSelectionChange = false; }
		}
	}

	public class Documents : IEnumerable<Document>
	{
		private readonly Application application;
		private readonly List<Document> documents = new List<Document>();
		internal Documents(Application application) { this.application = application; }

		public IEnumerator<Document> GetEnumerator() { return documents.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return documents.GetEnumerator(); }

		/// <summary>Reads a .docx: paragraphs, runs, highlights, fonts, inline pictures and text boxes.</summary>
		public Document Open(string FileName)
		{
			Document doc = new Document(application);
			using (ZipArchive zip = ZipFile.OpenRead(FileName))
			{
				XElement body = XDocument.Load(zip.GetEntry("word/document.xml").Open()).Root.Element(Docx.W + "body");
				ZipArchiveEntry relsEntry = zip.GetEntry("word/_rels/document.xml.rels");
				Dictionary<string, string> rels = relsEntry == null ? new Dictionary<string, string>()
					: XDocument.Load(relsEntry.Open()).Root.Elements().ToDictionary(r => (string)r.Attribute("Id"), r => (string)r.Attribute("Target"));
				Docx reader = new Docx(zip, rels);
				// Only paragraphs placed directly in the body become the main story, so the text
				// of a table is left out, which Word would show.
				foreach (XElement p in body.Elements(Docx.W + "p")) { reader.ReadParagraph(p, doc.Main); }
				foreach (XElement box in body.Descendants(Docx.W + "txbxContent").Where(x => !x.Ancestors(Docx.MC + "Fallback").Any()))
				{
					Story story = new Story { Document = doc };
					story.Shape = new Shape(story);
					foreach (XElement p in box.Elements(Docx.W + "p")) { reader.ReadParagraph(p, story); }
					doc.ShapeList.Add(story.Shape);
				}
			}
			documents.Add(doc);
			application.ActiveDocument = doc;
			application.Selection.Set(doc.Main, 0, 0, null);
			return doc;
		}
	}

	internal class Docx
	{
		public static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		public static readonly XNamespace WP = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
		public static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
		public static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		public static readonly XNamespace MC = "http://schemas.openxmlformats.org/markup-compatibility/2006";
		private readonly ZipArchive zip;
		private readonly Dictionary<string, string> rels;

		public Docx(ZipArchive zip, Dictionary<string, string> rels) { this.zip = zip; this.rels = rels; }

		/// <summary>Adds the paragraph's runs to the story, then its paragraph mark.</summary>
		public void ReadParagraph(XElement p, Story story)
		{
			foreach (XElement run in p.Descendants(W + "r").Where(r => r.Ancestors(W + "p").First() == p && !r.Ancestors(MC + "Fallback").Any()))
			{
				XElement rPr = run.Element(W + "rPr");
				XElement fonts = rPr == null ? null : rPr.Element(W + "rFonts");
				XElement size = rPr == null ? null : rPr.Element(W + "sz");
				XElement highlight = rPr == null ? null : rPr.Element(W + "highlight");
				// Fonts and sizes here come only from the run's own properties, and fall back to
				// Times New Roman at 12 points; Word would also apply the paragraph and character
				// styles and the document defaults, which this stub never reads.
				Character format = new Character
				{
					FontName = (fonts == null ? null : (string)fonts.Attribute(W + "ascii")) ?? "Times New Roman",
					FontSize = size == null ? 12f : (float)size.Attribute(W + "val") / 2f,
					Highlight = highlight != null && (string)highlight.Attribute(W + "val") == "yellow" ? WdColorIndex.wdYellow : WdColorIndex.wdNoHighlight
				};
				string eastAsiaFont = (fonts == null ? null : (string)fonts.Attribute(W + "eastAsia")) ?? format.FontName;
				foreach (XElement e in run.Elements())
				{
					if (e.Name == W + "t")
					{
						foreach (char c in e.Value) { story.Add(Copy(format, c.ToString(), c >= 0x2E80 ? eastAsiaFont : format.FontName)); }
					}
					else if (e.Name == W + "tab") { story.Add(Copy(format, "\t", format.FontName)); }
					else if (e.Name == W + "drawing" && e.Element(WP + "inline") != null)
					{
						XElement inline = e.Element(WP + "inline");
						XElement extent = inline.Element(WP + "extent");
						XElement blip = inline.Descendants(A + "blip").FirstOrDefault();
						string target = blip == null ? null : rels[(string)blip.Attribute(R + "embed")];
						Character picture = Copy(format, "/", format.FontName);
						picture.Picture = new InlineShape
						{
							Title = (string)inline.Element(WP + "docPr").Attribute("title") ?? "",
							Width = (long)extent.Attribute("cx") / 12700f,
							Height = (long)extent.Attribute("cy") / 12700f,
							Image = target == null ? null : ReadAll(zip.GetEntry("word/" + target))
						};
						story.Add(picture);
					}
				}
			}
			// Every paragraph mark gets a fixed Times New Roman at 12 points with no highlight in
			// this stub, whereas Word formats the mark from the paragraph's own properties.
			story.Add(new Character { Text = "\r", FontName = "Times New Roman", FontSize = 12f });
		}

		private static Character Copy(Character format, string text, string fontName)
		{
			return new Character { Text = text, FontName = fontName, FontSize = format.FontSize, Highlight = format.Highlight };
		}

		private static byte[] ReadAll(ZipArchiveEntry entry)
		{
			using (MemoryStream m = new MemoryStream())
			{
				entry.Open().CopyTo(m);
				return m.ToArray();
			}
		}
	}

	public class Document
	{
		internal readonly Application Application;
		internal readonly Story Main;
		internal readonly List<Shape> ShapeList = new List<Shape>();

		internal Document(Application application)
		{
			Application = application;
			Main = new Story { Document = this };
		}

		public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;
		public void Protect(WdProtectionType Type) { ProtectionType = Type; }
		public void Unprotect() { ProtectionType = WdProtectionType.wdNoProtection; }
		public Range Content { get { return new Range(Main, 0, Main.Count); } }
		public Range Range(int Start, int End) { return new Range(Main, Start, End); }
		/// <summary>The pictures of the main text.</summary>
		public WordCollection<InlineShape> InlineShapes { get { return Content.InlineShapes; } }
		public WordCollection<Shape> Shapes { get { return new WordCollection<Shape>(ShapeList); } }
	}

	public class Range
	{
		internal readonly Story Story;
		private int start;
		private int end;

		internal Range(Story story, int start, int end)
		{
			Story = story;
			SetRange(start, end);
		}

		public int Start { get { return start; } set { SetRange(value, Math.Max(value, end)); } }
		public int End { get { return end; } set { SetRange(Math.Min(start, value), value); } }

		public void SetRange(int Start, int End)
		{
			start = Math.Max(0, Math.Min(Start, Story.Count));
			end = Math.Max(start, Math.Min(End, Story.Count));
		}

		internal IEnumerable<Character> Characters { get { return Story.Skip(start).Take(end - start); } }
		/// <summary>The character whose format the range reads: its first one.</summary>
		internal Character First { get { return start < Story.Count ? Story[start] : Story.LastOrDefault(); } }

		public string Text { get { return string.Concat(Characters.Select(c => c.Text)); } }
		public Font Font { get { return new Font(this); } }
		public WordCollection<InlineShape> InlineShapes { get { return new WordCollection<InlineShape>(Characters.Where(c => c.Picture != null).Select(c => c.Picture)); } }
		/// <summary>The stand-in has no tables.</summary>
		public WordCollection<Table> Tables { get { return new WordCollection<Table>(new Table[0]); } }

		public WdColorIndex HighlightColorIndex
		{
			get { return First == null ? WdColorIndex.wdNoHighlight : First.Highlight; }
			set { foreach (Character c in Characters) { c.Highlight = value; } }
		}

		public void Select() { Story.Document.Application.Selection.Set(Story, start, end, null); }
	}

	public class Table
	{
		public Range Range { get; private set; }
	}

	public class Font
	{
		private readonly Range range;
		internal Font(Range range) { this.range = range; }
		public string Name { get { return range.First == null ? "" : range.First.FontName; } }
		public float Size { get { return range.First == null ? 12f : range.First.FontSize; } }
		public FillFormat Fill { get { return new FillFormat(range); } }
	}

	public class FillFormat
	{
		private readonly Range range;
		internal FillFormat(Range range) { this.range = range; }

		/// <summary>0 shows the characters, 1 hides them.</summary>
		public float Transparency
		{
			get { return range.First == null ? 0f : range.First.Transparency; }
			set { foreach (Character c in range.Characters) { c.Transparency = value; } }
		}
	}

	public class InlineShape
	{
		internal byte[] Image;
		public string Title { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public PictureFormat PictureFormat { get; } = new PictureFormat();
		public LineFormat Line { get; } = new LineFormat();
	}

	public class PictureFormat
	{
		public float Brightness { get; private set; } = 0.5f;
		public void IncrementBrightness(float Increment) { Brightness = Math.Max(0f, Math.Min(1f, Brightness + Increment)); }
	}

	public class LineFormat
	{
		public ColorFormat ForeColor { get; } = new ColorFormat();
		public float Weight { get; set; }
		public Microsoft.Office.Core.MsoLineDashStyle DashStyle { get; set; }
	}

	public class ColorFormat
	{
		public int RGB { get; set; }
	}

	/// <summary>A text box, with a story of its own.</summary>
	public class Shape
	{
		private readonly Story story;
		internal Shape(Story story) { this.story = story; }
		public TextFrame TextFrame { get { return new TextFrame(story); } }
		/// <summary>Selects the text box itself, as a click on its frame does.</summary>
		public void Select() { story.Document.Application.Selection.Set(story.Document.Main, 0, 0, this); }
	}

	public class TextFrame
	{
		private readonly Story story;
		internal TextFrame(Story story) { this.story = story; }
		public Range TextRange { get { return new Range(story, 0, story.Count); } }
	}

	public class Paragraph
	{
		public Range Range { get; internal set; }
	}

	public class Selection
	{
		private readonly Application application;
		private Story story = new Story();
		private int start;
		private int end;
		private Shape shape;

		internal Selection(Application application)
		{
			this.application = application;
			Find = new Find(this);
		}

		/// <summary>Moves the selection and raises WindowSelectionChange when anything changed.</summary>
		internal void Set(Story newStory, int newStart, int newEnd, Shape newShape)
		{
			Range r = new Range(newStory, newStart, newEnd);
			if (newStory == story && r.Start == start && r.End == end && newShape == shape) { return; }
			story = newStory;
			start = r.Start;
			end = r.End;
			shape = newShape;
			application.RaiseWindowSelectionChange();
		}

		public int Start { get { return start; } set { Set(story, value, Math.Max(value, end), null); } }
		public int End { get { return end; } set { Set(story, Math.Min(start, value), value, null); } }
		public void SetRange(int Start, int End) { Set(story, Start, End, null); }
		public Range Range { get { return new Range(story, start, end); } }
		public Range FormattedText { get { return Range; } }
		public string Text { get { return Range.Text; } }
		public Font Font { get { return Range.Font; } }
		public WordCollection<InlineShape> InlineShapes { get { return Range.InlineShapes; } }
		public Find Find { get; private set; }
		internal Story Story { get { return story; } }

		public WdSelectionType Type
		{
			get
			{
				if (shape != null) { return WdSelectionType.wdSelectionShape; }
				if (start == end) { return WdSelectionType.wdSelectionIP; }
				if (end - start == 1 && story[start].Picture != null) { return WdSelectionType.wdSelectionInlineShape; }
				return WdSelectionType.wdSelectionNormal;
			}
		}

		/// <summary>The text box whose text holds the selection.</summary>
		public Shape ChildShapeRange
		{
			get
			{
				if (story.Shape == null) { throw new COMException("This member can only be accessed for a group."); }
				return story.Shape;
			}
		}

		/// <summary>The text box selected as a whole.</summary>
		public Shape ShapeRange
		{
			get
			{
				if (shape == null) { throw new COMException("The specified value is out of range."); }
				return shape;
			}
		}

		/// <summary>The paragraphs that the selection touches.</summary>
		public WordCollection<Paragraph> Paragraphs
		{
			get
			{
				List<Paragraph> paragraphs = new List<Paragraph>();
				int paragraphStart = 0;
				for (int i = 0; i < story.Count; i++)
				{
					if (story[i].Text != "\r") { continue; }
					if (i >= start && (paragraphStart < end || paragraphStart == start)) { paragraphs.Add(new Paragraph { Range = new Range(story, paragraphStart, i + 1) }); }
					paragraphStart = i + 1;
				}
				return new WordCollection<Paragraph>(paragraphs);
			}
		}

		/// <summary>A selection that spans characters collapses to its start; an insertion point moves.</summary>
		public int MoveLeft(WdUnits Unit, int Count)
		{
			if (start != end) { Set(story, start, start, null); return 1; }
			int moved = Math.Min(Count, start);
			Set(story, start - moved, start - moved, null);
			return moved;
		}

		public int MoveRight(WdUnits Unit, int Count)
		{
			if (start != end) { Set(story, end, end, null); return 1; }
			int moved = Math.Min(Count, story.Count - end);
			Set(story, end + moved, end + moved, null);
			return moved;
		}

		/// <summary>The stand-in has no pages: every position is on page 1.</summary>
		public object get_Information(WdInformation Type) { return 1; }

		/// <summary>Goes to the start of the story, the stand-in's only page.</summary>
		public Range GoTo(object What, object Which, object Count, object Name)
		{
			Set(story, 0, 0, null);
			return Range;
		}

		/// <summary>Puts the selection's first picture on the clipboard.</summary>
		public void CopyAsPicture()
		{
			InlineShape picture = InlineShapes.FirstOrDefault();
			// A selection without a picture, or whose first picture has no image data, leaves the
			// clipboard untouched here, whereas Word copies whatever the selection holds as a
			// picture.
			if (picture != null && picture.Image != null) { System.Windows.Forms.Clipboard.SetImage(Image.FromStream(new MemoryStream(picture.Image))); }
		}
	}

	public class Replacement
	{
		public string Text { get; set; }
		public int Highlight { get; set; }
		/// <summary>
		/// Does nothing, and the Replacement's Text and Highlight are never used, because Execute
		/// in this stub takes no replace argument and replaces nothing.
		/// </summary>
		public void ClearFormatting() { }
	}

	public class Find
	{
		private readonly Selection selection;
		internal Find(Selection selection) { this.selection = selection; }

		public string Text { get; set; }
		public bool MatchWildcards { get; set; }
		public bool Forward { get; set; } = true;
		public bool Found { get; private set; }
		public Replacement Replacement { get; } = new Replacement();
		public void ClearFormatting() { }

		/// <summary>
		/// Searches forward in the selection's story: from the selection's start when it is collapsed
		/// or the whole story, else from its end. A match becomes the selection.
		/// </summary>
		public bool Execute()
		{
			Story story = selection.Story;
			bool whole = selection.Start == 0 && selection.End == story.Count;
			int from = selection.Start == selection.End || whole ? selection.Start : selection.End;
			string text = new Range(story, 0, story.Count).Text;
			// The search always runs forward here, even when Forward is false, where Word would
			// search backward; the match is made over the story's whole text, starting at the
			// index from.
			Match m = new Regex(MatchWildcards ? Wildcards(Text) : Regex.Escape(Text)).Match(text, from);
			Found = m.Success && m.Length > 0;
			if (Found) { selection.Set(story, m.Index, m.Index + m.Length, null); }
			return Found;
		}

		/// <summary>Word's wildcards: ? one character, * the shortest run, \ takes the next one as it is.</summary>
		private static string Wildcards(string pattern)
		{
			StringBuilder regex = new StringBuilder();
			for (int i = 0; i < pattern.Length; i++)
			{
				// Any other wildcard sign of Word, such as brackets, braces, @, < or >, is matched
				// literally in this stub, where Word gives it a meaning.
				if (pattern[i] == '\\' && i + 1 < pattern.Length) { regex.Append(Regex.Escape(pattern[++i].ToString())); }
				else if (pattern[i] == '?') { regex.Append('.'); }
				else if (pattern[i] == '*') { regex.Append(".*?"); }
				else { regex.Append(Regex.Escape(pattern[i].ToString())); }
			}
			return regex.ToString();
		}
	}
}

using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;

namespace WordSpeakAddIn
{
	public partial class ThisAddIn
	{
		public Microsoft.Office.Interop.Word.Application Application;

		public CustomTaskPaneCollection CustomTaskPanes = new CustomTaskPaneCollection();

		/// <summary>The dictionary pane of the active document.</summary>
		public CustomTaskPane dictionaryTaskPane;

		public Dictionary<Document, CustomTaskPane> dic_Doc_DicPane = new Dictionary<Document, CustomTaskPane>();

		/// <summary>Word hands its Application to the add-in that it loads.</summary>
		public ThisAddIn(Microsoft.Office.Interop.Word.Application application)
		{
			Application = application;
			Globals.ThisAddIn = this;
		}

		/// <summary>Gives each open document its reading-assist pane and its dictionary pane.</summary>
		public void ThisAddIn_Startup(object sender, EventArgs e)
		{
			foreach (Document doc in Application.Documents)
			{
				CustomTaskPanes.Add(new MyTaskPane(), "語音念讀輔助面板");
				dic_Doc_DicPane[doc] = CustomTaskPanes.Add(new DictionaryTaskPane(), "英文字典面板");
			}
			dictionaryTaskPane = dic_Doc_DicPane[Application.ActiveDocument];
		}

		/// <summary>The ribbons that Word draws for this add-in.</summary>
		public RibbonBase[] CreateRibbonObjects()
		{
			return new RibbonBase[] { Globals.Ribbons.RibbonSpeak = new RibbonSpeak() };
		}
	}

	public sealed partial class Globals
	{
		public static ThisAddIn ThisAddIn;

		public static Microsoft.Office.Tools.Word.ApplicationFactory Factory = new Microsoft.Office.Tools.Word.ApplicationFactory();

		public static ThisRibbonCollection Ribbons = new ThisRibbonCollection();
	}

	public sealed class ThisRibbonCollection
	{
		public RibbonSpeak RibbonSpeak;
	}
}

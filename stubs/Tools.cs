// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Ribbon and .Word, part of the host):
// the ribbon's base class, its factory and controls, and custom task panes, each shown in a
// window of its own while Visible. Setting Checked, Text or SelectedItem raises nothing, as in
// VSTO; the Perform... members are the host's part: a user's click, choice or typing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
	public class CustomTaskPane
	{
		private Form window;

		internal CustomTaskPane(UserControl control, string title)
		{
			Control = control;
			Title = title;
		}

		public UserControl Control { get; private set; }
		public string Title { get; private set; }

		public int Width
		{
			get { return Control.Width; }
			set
			{
				if (window == null) { Control.Width = value; }
				else { window.ClientSize = new Size(value, window.ClientSize.Height); }
			}
		}

		public bool Visible
		{
			get { return window != null && window.Visible; }
			set
			{
				if (value && window == null)
				{
					window = new Form { Text = Title, ClientSize = Control.Size };
					Control.Dock = DockStyle.Fill;
					window.Controls.Add(Control);
					// Closing the window hides the pane, as the pane's close button does in Word.
					window.FormClosing += (sender, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; window.Hide(); } };
				}
				if (window != null) { window.Visible = value; }
			}
		}
	}

	public class CustomTaskPaneCollection : List<CustomTaskPane>
	{
		public CustomTaskPane Add(UserControl control, string title)
		{
			CustomTaskPane pane = new CustomTaskPane(control, title);
			Add(pane);
			return pane;
		}
	}
}

namespace Microsoft.Office.Tools.Word
{
	public class ApplicationFactory
	{
		public RibbonFactory GetRibbonFactory() { return new RibbonFactory(); }
	}
}

namespace Microsoft.Office.Tools.Ribbon
{
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
	public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

	public class RibbonControlEventArgs : EventArgs { }
	public class RibbonUIEventArgs : EventArgs { }

	public class RibbonFactory
	{
		public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
		public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
		public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
		public RibbonCheckBox CreateRibbonCheckBox() { return new RibbonCheckBox(); }
		public RibbonDropDown CreateRibbonDropDown() { return new RibbonDropDown(); }
		public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
		public RibbonEditBox CreateRibbonEditBox() { return new RibbonEditBox(); }
	}

	public class RibbonComponent
	{
		public string Name { get; set; }
		public string Label { get; set; }
		public void SuspendLayout() { }
		public void ResumeLayout(bool performLayout) { }
		public void PerformLayout() { }
	}

	public class RibbonControl : RibbonComponent
	{
		public bool Enabled { get; set; } = true;
	}

	public class RibbonTab : RibbonComponent
	{
		public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
	}

	public class RibbonGroup : RibbonComponent
	{
		public List<RibbonControl> Items { get; } = new List<RibbonControl>();
	}

	public class RibbonDropDownItem : RibbonComponent { }

	public class RibbonButton : RibbonControl
	{
		public Image Image { get; set; }
		public bool ShowImage { get; set; }
		public event RibbonControlEventHandler Click;
		public void PerformClick() { if (Click != null) { Click(this, new RibbonControlEventArgs()); } }
	}

	public class RibbonCheckBox : RibbonControl
	{
		public bool Checked { get; set; }
		public event RibbonControlEventHandler Click;

		/// <summary>The user's click: the box toggles, then Click is raised.</summary>
		public void PerformClick()
		{
			Checked = !Checked;
			if (Click != null) { Click(this, new RibbonControlEventArgs()); }
		}
	}

	public class RibbonDropDown : RibbonControl
	{
		private RibbonDropDownItem selectedItem;
		public List<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();
		public event RibbonControlEventHandler SelectionChanged;

		public RibbonDropDownItem SelectedItem
		{
			get { return selectedItem ?? Items.FirstOrDefault(); }
			set { selectedItem = value; }
		}

		public int SelectedItemIndex
		{
			get { return Items.IndexOf(SelectedItem); }
			set { SelectedItem = Items[value]; }
		}

		/// <summary>The user picks the item with that label.</summary>
		public void PerformSelect(string label)
		{
			SelectedItem = Items.First(i => i.Label == label);
			if (SelectionChanged != null) { SelectionChanged(this, new RibbonControlEventArgs()); }
		}
	}

	public class RibbonEditBox : RibbonControl
	{
		public string Text { get; set; }
		public event RibbonControlEventHandler TextChanged;

		/// <summary>The user types the text and leaves the box.</summary>
		public void PerformTextChange(string text)
		{
			Text = text;
			if (TextChanged != null) { TextChanged(this, new RibbonControlEventArgs()); }
		}
	}

	public class RibbonBase : Component
	{
		public RibbonBase(RibbonFactory factory) { Factory = factory; }

		public RibbonFactory Factory { get; private set; }
		public string Name { get; set; }
		public string RibbonType { get; set; }
		public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
		public event RibbonUIEventHandler Load;
		public event EventHandler Close;

		/// <summary>The host has drawn the ribbon.</summary>
		public void PerformLoad() { if (Load != null) { Load(this, new RibbonUIEventArgs()); } }

		/// <summary>The host closes the ribbon as Word shuts down.</summary>
		public void PerformClose() { if (Close != null) { Close(this, EventArgs.Empty); } }
	}
}

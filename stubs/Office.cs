// Stand-in for Microsoft.Office.Core (Office's command bars, part of the host): the right-click
// menus by name, a bar made on first use, with the controls that an add-in puts on them.
// Execute() is the host's click on a control.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
	public enum MsoLineDashStyle { msoLineSolid = 1, msoLineDash = 4 }
	public enum MsoControlType { msoControlButton = 1 }

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBars : IEnumerable<CommandBar>
	{
		private readonly List<CommandBar> bars = new List<CommandBar>();

		public CommandBars(params string[] names)
		{
			foreach (string name in names) { bars.Add(new CommandBar(name)); }
		}

		public CommandBar this[object Index]
		{
			get
			{
				CommandBar bar = bars.FirstOrDefault(b => b.Name == (string)Index);
				if (bar == null) { bars.Add(bar = new CommandBar((string)Index)); }
				return bar;
			}
		}

		public IEnumerator<CommandBar> GetEnumerator() { return bars.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return bars.GetEnumerator(); }
	}

	public class CommandBar
	{
		internal CommandBar(string name)
		{
			Name = name;
			Controls = new CommandBarControls();
		}

		public string Name { get; private set; }
		public CommandBarControls Controls { get; private set; }
		/// <summary>Gives the menu back its own items: the added ones go.</summary>
		public void Reset() { Controls.Clear(); }
	}

	public class CommandBarControls : List<CommandBarControl>
	{
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			CommandBarControl control = new CommandBarButton(this);
			Add(control);
			return control;
		}
	}

	public class CommandBarControl
	{
		private readonly CommandBarControls parent;
		internal CommandBarControl(CommandBarControls parent) { this.parent = parent; }
		public string Caption { get; set; }
		public string Tag { get; set; }
		public void Delete() { parent.Remove(this); }
	}

	public class CommandBarButton : CommandBarControl
	{
		internal CommandBarButton(CommandBarControls parent) : base(parent) { }
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		/// <summary>The host's click on the menu item.</summary>
		public void Execute()
		{
			bool cancelDefault = false;
			if (Click != null) { Click(this, ref cancelDefault); }
		}
	}
}

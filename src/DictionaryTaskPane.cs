using System.Drawing;
using System.Windows.Forms;

namespace WordSpeakAddIn
{
	/// <summary>The English dictionary pane; reading mode points webBrowser1 at what it reads.</summary>
	public partial class DictionaryTaskPane : UserControl
	{
		internal WebBrowser webBrowser1;

		public DictionaryTaskPane()
		{
			this.webBrowser1 = new WebBrowser();
			this.webBrowser1.Dock = DockStyle.Fill;
			this.webBrowser1.Name = "webBrowser1";
			this.Controls.Add(this.webBrowser1);
			this.Name = "DictionaryTaskPane";
			this.Size = new Size(600, 500);
		}
	}
}

// Stand-in for Internet Explorer's ActiveX browser control, which cannot run here: it loads
// no page, it keeps the URL that it is sent to and shows it as its text.
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Label
	{
		private string URL;

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			this.URL = URL;
			Text = URL;
		}

		public string LocationURL
		{
			get
			{
				return URL;
			}
		}
	}
}

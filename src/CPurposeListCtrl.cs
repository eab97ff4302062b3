/*
 * A user control, 30 pixels high, filled by one LinkLabel whose text is PurposeLabel; clicking the
 * link navigates the WebBrows browser to WebURL, so both need to be set before the first click.
 */
using System.Windows.Forms;

using ShareDataType.Interface;

namespace Maps
{
	/// <summary>
	/// One web link on the plug-in's panel: shows PurposeLabel as a link, and a click opens
	/// WebURL in WebBrows.
	/// </summary>
	public class CPurposeListCtrl : UserControl
	{
		private LinkLabel LnkPurpose;
		private string URL;
		private IServiceClient Client;
		private AxSHDocVw.AxWebBrowser WebBrowser;
		public CPurposeListCtrl()
		{
			LnkPurpose = new LinkLabel();
			LnkPurpose.Dock = DockStyle.Fill;
			// The handler reads URL and WebBrowser only when clicked, so the properties may be set
			// after construction.
			LnkPurpose.LinkClicked += new LinkLabelLinkClickedEventHandler(LnkPurpose_LinkClicked);
			Controls.Add(LnkPurpose);
			Height = 30;
		}
		private void LnkPurpose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Navigate takes its four optional arguments by ref, so one null local is passed for
			// all of them.
			object Empty = null;
			WebBrowser.Navigate(URL, ref Empty, ref Empty, ref Empty, ref Empty);
		}

		#region 定义属性
		public string PurposeLabel
		{
			get
			{
				return LnkPurpose.Text;
			}
			set
			{
				LnkPurpose.Text = value;
			}
		}

		public string WebURL
		{
			get
			{
				return URL;
			}
			set
			{
				URL = value;
			}
		}

		public IServiceClient DBClient
		{
			get
			{
				return Client;
			}
			set
			{
				Client = value;
			}
		}

		public AxSHDocVw.AxWebBrowser WebBrows
		{
			get
			{
				return WebBrowser;
			}
			set
			{
				WebBrowser = value;
			}
		}
		#endregion
	}
}

using System.Windows.Forms;

using ShareDataType.Interface;

namespace Maps
{
	/// <summary>
	/// One web link on the plug-in's panel: shows PurposeLabel as a link, and a click opens
	/// PaperIDStr, the link's URL, in WebBrows.
	/// </summary>
	public class CPurposeListCtrl : UserControl
	{
		private LinkLabel LnkPurpose;
		private string PaperID;
		private IServiceClient Client;
		private AxSHDocVw.AxWebBrowser WebBrowser;
		public CPurposeListCtrl()
		{
			LnkPurpose = new LinkLabel();
			LnkPurpose.Dock = DockStyle.Fill;
			LnkPurpose.LinkClicked += new LinkLabelLinkClickedEventHandler(LnkPurpose_LinkClicked);
			Controls.Add(LnkPurpose);
			Height = 30;
		}
		private void LnkPurpose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			object Empty = null;
			WebBrowser.Navigate(PaperID, ref Empty, ref Empty, ref Empty, ref Empty);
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

		public string PaperIDStr
		{
			get
			{
				return PaperID;
			}
			set
			{
				PaperID = value;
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

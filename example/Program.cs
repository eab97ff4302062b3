// Example host: does the desktop host's part for Maps, on the stand-ins in stubs/.
// Usage: Example.exe <agent id> <SQLite database file>
using System;
using System.Windows.Forms;

using Core.Service.Plugin;
using Maps;
using Stubs;

namespace Example
{
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			PlugInService.GetService().CommonData["AgentID"] = args[0];
			Form MainForm = new Form();
			MainForm.Text = "Maps";
			Panel WebPanel = new Panel();
			WebPanel.Dock = DockStyle.Left;
			AxSHDocVw.AxWebBrowser WebBrows = new AxSHDocVw.AxWebBrowser();
			WebBrows.Dock = DockStyle.Fill;
			MainForm.Controls.Add(WebBrows);
			MainForm.Controls.Add(WebPanel);

			CWebPluginList WebList = new CWebPluginList();
			WebList.WebPanel = WebPanel;
			WebList.DBClient = new SqliteServiceClient(args[1]);
			WebList.WebBrows = WebBrows;
			WebList.CreatePurpose();
			Application.Run(MainForm);
		}
	}
}

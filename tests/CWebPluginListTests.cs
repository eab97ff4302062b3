/*
 * Builds a fresh SQLite file from schema.sql and fixed rows for each test, then checks which links
 * CreatePurpose lays out for an agent, the location lookup, the logging of a failed query and
 * where a click navigates.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Core.Service.Plugin;
using Maps;
using Mono.Data.Sqlite;
using Stubs;
using Xunit;

public class CWebPluginListTests
{
	// Agent 1001 has two enabled links and one disabled; agent 1002's area has no location.
	const string Rows = @"
insert into TBL_AGENTSKILLINFO values ('1001', 'G1'), ('1002', 'G2');
insert into TBL_AreaGroupSkill values ('G1', '0755'), ('G2', '0999');
insert into v_export_domain values ('0755', '4401001');
insert into ccoms_webplugin values ('4401', 'Street map', 'http://localhost/map', '1'),
  ('4401', 'Old map', 'http://localhost/old', '0'), ('4401', 'Bus lines', 'http://localhost/bus', '1');";

	Panel Panel = new Panel();
	AxSHDocVw.AxWebBrowser Browser = new AxSHDocVw.AxWebBrowser();

	CWebPluginList ListFor(string agentId)
	{
		string file = Path.GetTempFileName();
		using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
		{
			conn.Open();
			// The rows chain agent, group, area and location; links are stored under '4401', which
			// the tests expect for location '4401001'.
			new SqliteCommand(File.ReadAllText("schema.sql") + Rows, conn).ExecuteNonQuery();
		}
		// CommonData is one process-wide table, so each call overwrites the agent id left by an
		// earlier test.
		PlugInService.GetService().CommonData["AgentID"] = agentId;
		CWebPluginList list = new CWebPluginList();
		list.WebPanel = Panel;
		list.DBClient = new SqliteServiceClient(file);
		list.WebBrows = Browser;
		return list;
	}

	static string Label(Control ctrl)
	{
		return ((CPurposeListCtrl)ctrl).PurposeLabel;
	}

	[Fact]
	public void LaysOneLinkPerEnabledWebLinkOfTheAgentsLocation()
	{
		CWebPluginList list = ListFor("1001");
		list.CreatePurpose();
		// A second call must leave the same two links, not four, so repeating CreatePurpose
		// replaces earlier links.
		list.CreatePurpose();
		Assert.Equal(2, Panel.Controls.Count);
		Assert.Equal("Street map", Label(Panel.Controls[0]));
		Assert.Equal("Bus lines", Label(Panel.Controls[1]));
		Assert.Equal(0, Panel.Controls[0].Top);
		Assert.Equal(Panel.Controls[0].Height, Panel.Controls[1].Top);
	}

	[Fact]
	public void AgentWithoutLocationGetsNoLinks()
	{
		CWebPluginList list = ListFor("9999");
		// 9999 has no agent row and 1002's area '0999' has no location row; both give an empty
		// string.
		Assert.Equal("", list.GetLocationID("9999"));
		Assert.Equal("", list.GetLocationID("1002"));
		Assert.Equal("4401001", list.GetLocationID("1001"));
		list.CreatePurpose();
		Assert.Empty(Panel.Controls);
	}

	[Fact]
	public void FailedQueryIsLoggedAndGivesNoLinks()
	{
		string logFile = new CWriteLog("Maps").LogFileName;
		File.Delete(logFile);
		CWebPluginList list = ListFor("1001");
		// An empty new file has no tables, so the first query, on TBL_AGENTSKILLINFO, fails.
		list.DBClient = new SqliteServiceClient(Path.GetTempFileName());
		list.CreatePurpose();
		Assert.Empty(Panel.Controls);
		string log = File.ReadAllText(logFile);
		Assert.Contains("FunctionName->OpenSQL; ErrCode->; Message->SQLite error", log);
		Assert.Contains("no such table: TBL_AGENTSKILLINFO", log);
	}

	[Fact]
	public void ClickOpensTheLinkInTheBrowser()
	{
		ListFor("1001").CreatePurpose();
		LinkLabel link = (LinkLabel)Panel.Controls[1].Controls[0];
		// OnLinkClicked is protected, so reflection raises LinkClicked as a real click on the
		// second link would.
		typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		Assert.Equal("http://localhost/bus", Browser.LocationURL);
	}
}

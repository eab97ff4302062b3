using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Core.Service.Plugin;
using ShareDataType.Interface;

namespace Maps
{
	/// <summary>
	/// Loads the agent's web links from the database and lays one CPurposeListCtrl per link on the
	/// panel; WebPanel, DBClient and WebBrows must be set before CreatePurpose.
	/// </summary>
	public class CWebPluginList
	{
		private ArrayList PurposeLst;
		private Panel PnlPurpose;
		private ShareDataType.Interface.IServiceClient Client;
		private AxSHDocVw.AxWebBrowser WebBrowser;
		public CWebPluginList()
		{			
			PurposeLst = new ArrayList();			
		}
		#region 执行sql语句
		private DataSet OpenSQL(string SQLStr)
		{
            string strError = "";
            DataSet myTempDataSet = Client.DataBaseOpa.ExecuteDataSet(SQLStr, ref strError);
			// A failed query gives no data set; its error text goes to the plug-in's log.
			if(myTempDataSet==null) new CWriteLog("Maps").WriteLog("OpenSQL", "", strError);
            return myTempDataSet;
		}
		#endregion
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null.
		/// </summary>
		private static string QuoteSql(string Value)
		{
			if(Value==null) return null;
			return Value.Replace("'", "''");
		}
		/// <summary>
		/// Agent to area code to location id; only the first row of each query is used, and an
		/// empty string means no match, or a failed query, at either step.
		/// </summary>
		public string GetLocationID(string AgentID)
		{
			DataSet Ds;
			string SqlStr = " select a.AgentID,b.areacode from TBL_AGENTSKILLINFO a, TBL_AreaGroupSkill b where a.skillid=b.groupid and a.agentid='"+QuoteSql(AgentID)+"'";
			
			Ds = OpenSQL(SqlStr);
			if(Ds==null || Ds.Tables[0].Rows.Count<=0) return string.Empty;
			string areacode = Ds.Tables[0].Rows[0]["areacode"].ToString();
			SqlStr = "select location_oid from v_export_domain where area_code = '"+QuoteSql(areacode)+"'";
			Ds = OpenSQL(SqlStr);
			if(Ds==null || Ds.Tables[0].Rows.Count<=0) return string.Empty;
			return Ds.Tables[0].Rows[0]["location_oid"].ToString();
		}
		private ArrayList GetWebList()
		{
			string SqlStr;
			ArrayList LstData = new ArrayList();
			string AgentID = (string)PlugInService.GetService().CommonData["AgentID"];
			string locationid = GetLocationID(AgentID);
		
			if(locationid=="") return LstData;
			// Only the first four characters of the location id are matched, so a location id
			// shorter than four characters throws here.
			SqlStr = "select * from ccoms_webplugin where flag='1' and locationid='"+QuoteSql(locationid.Substring(0,4))+"'";
			DataSet Ds = OpenSQL(SqlStr);
			if( Ds!=null)
			{
				if (Ds.Tables[0].Rows.Count <=0 ) return LstData;
				// Each entry is "WEBDESC;URL"; CreatePurpose splits at the last ';', so a
				// description may contain ';'.
				foreach(DataRow row in Ds.Tables[0].Rows)
					LstData.Add(row["WEBDESC"].ToString()+";"+row["URL"].ToString());
			}
         
			return LstData;
		}
		public void CreatePurpose()
		{
			PurposeLst = GetWebList();
			// Old link controls are disposed and removed first so repeated calls neither leak
			// their handles nor pile up duplicates.
			for(int j=PnlPurpose.Controls.Count-1;j>=0;j--)
				PnlPurpose.Controls[j].Dispose();
			PnlPurpose.Controls.Clear();
			Point Pt = new Point(0, 0);
			CPurposeListCtrl PurposeCtrl=null;
			int i = 0;
			foreach(string strLink in PurposeLst)
			{
				PurposeCtrl = new CPurposeListCtrl();
				PurposeCtrl.WebBrows = WebBrowser;
				PurposeCtrl.DBClient = Client;
				int Sep = strLink.LastIndexOf(';');
				PurposeCtrl.PurposeLabel = strLink.Substring(0, Sep);
				PurposeCtrl.WebURL=strLink.Substring(Sep + 1);
				// Controls are stacked top to bottom, each one control height below the last; with
				// a height of 30 the third sits at Y = 60.
				Pt.Y = i * PurposeCtrl.Height;
				PurposeCtrl.Location = Pt;
				PnlPurpose.Controls.Add(PurposeCtrl);
				++i;
			}
		}

		public Panel WebPanel
		{
			get
			{ 
				return PnlPurpose; 
			}
			set
			{ 
				PnlPurpose = value;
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
	}
}

// Stand-in for the desktop host's database client: runs each query for real on a SQLite
// database through Mono.Data.Sqlite.
using System;
using System.Data;
using Mono.Data.Sqlite;

using ShareDataType.Interface;

namespace Stubs
{
	public class SqliteServiceClient : IServiceClient, IDataBaseOpa
	{
		private string ConnectionString;

		/// <summary>
		/// Database is a SQLite file, or a whole connection string when it holds '='.
		/// </summary>
		public SqliteServiceClient(string Database)
		{
			ConnectionString = Database.IndexOf('=') >= 0 ? Database : "Data Source=" + Database;
		}

		public IDataBaseOpa DataBaseOpa
		{
			get
			{
				return this;
			}
		}

		public DataSet ExecuteDataSet(string SQLStr, ref string Error)
		{
			try
			{
				using (SqliteConnection Conn = new SqliteConnection(ConnectionString))
				{
					DataSet Ds = new DataSet();
					new SqliteDataAdapter(SQLStr, Conn).Fill(Ds);
					return Ds;
				}
			}
			catch (Exception err)
			{
				Error = err.Message;
				return null;
			}
		}
	}
}

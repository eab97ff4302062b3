// Stand-in for the desktop host's database client interfaces, which are not part of Maps;
// SqliteServiceClient implements them on a SQLite database.
using System.Data;

namespace ShareDataType.Interface
{
	public interface IServiceClient
	{
		IDataBaseOpa DataBaseOpa { get; }
	}

	public interface IDataBaseOpa
	{
		/// <summary>
		/// Runs the query; on an error returns null with the message in Error.
		/// </summary>
		DataSet ExecuteDataSet(string SQLStr, ref string Error);
	}
}

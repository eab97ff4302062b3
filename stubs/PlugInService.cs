// Stand-in for the desktop host's plug-in service, which is not part of Maps: one shared
// service whose CommonData table the host fills (the logged-in agent's id under "AgentID").
using System.Collections;

namespace Core.Service.Plugin
{
	public class PlugInService
	{
		private static PlugInService Service = new PlugInService();
		private Hashtable Data = new Hashtable();

		public static PlugInService GetService()
		{
			return Service;
		}

		public Hashtable CommonData
		{
			get
			{
				return Data;
			}
		}
	}
}

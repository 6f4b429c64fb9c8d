/*
 * Static entry points that forward engine calls to Net.myClient and OpenDataSet to
 * wellavio.db.db.OpenDataSet.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace wellavio
{
	/// <summary>
	/// 服务类
	/// </summary>
	public class Service
	{
		public static string Server;
		public static string ZalbetoDescr="";
		public static string ZalbetoHome;
		public static string ZalbetoUrl;
		public static int Port;

		[DllImport("DEBUGCLIENT.dll",EntryPoint="send_msg")]
		public static extern int send_msg (string msg);

		private static void Debug(string debugString)
		{	
			send_msg("wellavio   :  "+debugString);
		}

		/// <summary>
		/// Sets myClient's static Server and Port first, because its constructor reads them to pick
		/// the mode and the target.
		/// </summary>
		public static string run(string EngName,string Param)
		{
            Net.myClient.Server=Server;
            Net.myClient.Port=Port;
            Net.myClient _client=new Net.myClient();
            return _client.RunEngine(EngName, Param);
		}
        public static string run(string EngName, string Param,string server,string port)
        {
            // port must parse as an integer; server and port choose the mode and the target.
            Net.myClient _client = new Net.myClient(server,port);
            return _client.RunEngine(EngName, Param);
        }

        /// <summary>
        /// Passes both arguments to wellavio.db.db.OpenDataSet unchanged and returns its result.
        /// </summary>
        public static System.Data.DataSet OpenDataSet(string sql, string DBConnectionName)
        {
            return wellavio.db.db.OpenDataSet(sql, DBConnectionName);
        }
	}
}

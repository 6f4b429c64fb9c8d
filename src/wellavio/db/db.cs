/*
 * Runs one SQL text against a connection string named in the application's configuration file,
 * using the provider factory that entry names, and returns the rows filled into a new DataSet.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace wellavio.db
{
	/// <summary>
	/// 数据库访问类
	/// </summary>
	public class db
	{
		/// <summary>
		/// 按配置文件中名为DBConnectionName的连接串及其数据提供者，执行sql并返回数据集
		/// </summary>
		public static DataSet OpenDataSet(string sql, string DBConnectionName)
		{
			// The name must match a connectionStrings entry whose providerName is registered with
			// DbProviderFactories.
			ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[DBConnectionName];
			DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
			using (DbConnection conn = factory.CreateConnection())
			{
				conn.ConnectionString = setting.ConnectionString;
				DbCommand cmd = conn.CreateCommand();
				cmd.CommandText = sql;
				DbDataAdapter adapter = factory.CreateDataAdapter();
				adapter.SelectCommand = cmd;
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				return ds;
			}
		}
	}
}

/*
 * Connection settings: one SqlConItem with server, user id and password, all null until set, as
 * Global.SqlInfo does from the system settings.
 */
namespace EVRATRA.Data.DBCommon
{
    /// <summary>
    /// 数据库连接信息
    /// </summary>
    public class SqlConInfo
    {
        public SqlConItem ConItem = new SqlConItem();
    }

    /// <summary>
    /// 数据库连接项：服务器、用户名、密码
    /// </summary>
    public class SqlConItem
    {
        public string DBServer = null;
        public string UserID = null;
        public string PassWord = null;
    }
}

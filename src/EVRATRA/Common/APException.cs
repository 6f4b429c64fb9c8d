/*
 * Application error that carries a message and the exception that caused it, which may be null.
 */
using System;

namespace EVRATRA.Common
{
    /// <summary>
    /// 应用程序异常，携带出错信息
    /// </summary>
    public class APException : Exception
    {
        public APException(Exception innerException, string message)
            : base(message, innerException)
        {
        }
    }
}

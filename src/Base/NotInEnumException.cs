/*
 * Defines the exception for an argument outside an allowed set of values. The parameterless and
 * inner-only constructors supply a fixed default message, and the others take the caller's.
 */
using System;

namespace Base
{
    /// <summary>
    /// 无效的枚举参数异常
    /// </summary>
    public class NotInEnumException : ApplicationException
    {
        public NotInEnumException()
            : base("参数不在指定的范围内")
        {
        }

        public NotInEnumException(Exception inner)
            : base("参数不在指定的范围内", inner)
        {
        }

        public NotInEnumException(string message)
            : base(message)
        {
        }
        public NotInEnumException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}

/*
 * Serves as an abstract disposable base with a two-stage cleanup and static helpers that turn
 * bools, dates and times into fixed-format strings and back. Dispose() calls Dispose(true), which
 * runs ClearInnerObjects and then ClearNotDotNetObjects. Derived classes override these hooks,
 * which do nothing here.
 */
using System;

namespace Base
{
	/// <summary>
	/// 所有的业务层类的基类，其主要功能：
	/// 主要功能：
	/// 1.GC.SuppressFinalize
	/// 2.链式的Dispose调用
	/// 3.提供通用的字符串转换方法
	/// </summary>
	public abstract class CommonBase : IDisposable
	{
		public CommonBase()
		{}

		#region 用于派生类扩展的方法

        /// <summary>
        /// 清除所有指向链接对象的链接，并调用所有的链接对象的Dispose方法
        /// </summary>
        protected virtual void ClearInnerObjects()
        {}

		/// <summary>
		/// 清楚所有非.Net支持的资源，并将此对象指向的链接全部清空
		/// </summary>
		protected virtual void ClearNotDotNetObjects()
		{}

		#endregion

		#region 链式的销毁方式

		/// <summary>
		/// 此对象的真正释放方法
		/// </summary>
		/// <param name="disposing">当此参数为true时,此方法是由使用者调用的；
		///							如果此参数为false,此方法是由.Net Framework调用的。
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// Linked objects are released only when disposing is true, while ClearNotDotNetObjects
			// runs in either case.
			if(disposing)
			{
                ClearInnerObjects();
			}

			ClearNotDotNetObjects();
		}

		/// <summary>
		/// 此方法是提供使用者调用的一部分。它将调用Dispose（bool）
		/// </summary>
		public void Dispose()
		{
			// Suppressing finalization matters only for derived classes that declare a finalizer,
			// since this class has none.
			Dispose(true);
			//通知GC不再调用析构函数
			GC.SuppressFinalize(this);
		}
		#endregion

		#region 字符串转换

		public static string BoolToStr(bool value)
		{
			if(value == false)
				return "F";

			return "T";
		}

		public static bool StrToBool(string value)
		{
			// Only the exact string "T" yields true; "t", "F", null and anything else all give
			// false.
			if(value == "T")
				return true;

			return false;
		}

		public static string DateToStr(DateTime value)
		{
			return value.ToString("yyyyMMdd");
		}

		public static DateTime StrToDate(string value)
		{
			// ParseExact with a null provider uses the current culture and throws FormatException
			// unless the text is exactly eight digits in year, month, day order.
			return DateTime.ParseExact(value, "yyyyMMdd", null);
		}

		public static string TimeToStr(DateTime value)
		{
			return value.ToString("HHmmss");
		}

		public static DateTime StrToTime(string value)
		{
			return DateTime.ParseExact(value, "HHmmss", null);
		}

		public static string DTToStr(DateTime value)
		{
			// Date and time are joined by a single space, the exact layout StrToDT requires.
			return value.ToString("yyyyMMdd HHmmss");
		}

		public static DateTime StrToDT(string value)
		{
			return DateTime.ParseExact(value, "yyyyMMdd HHmmss", null);
		}

		#endregion

        /// <summary>
        /// 取一个新的对象GUID
        /// </summary>
        public static string NewID
        {
            // Each read returns a new GUID in its default 36-character hyphenated form.
            get{return Guid.NewGuid().ToString();}
        }
	}
}

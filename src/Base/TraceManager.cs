/*
 * Holds a static TraceSwitch under the same name as TraceBase's switch, so a single configuration
 * entry sets both. The private constructor prevents creating instances.
 */
using System.Diagnostics;

namespace Base
{
	/// <summary>
	/// 跟踪管理类，其中包含了一个静态的TraceSwitch对象，用来管理整个应用程序的跟踪输出等级。
	/// 该类无法创建实例。
	/// </summary>
	public class TraceManager
	{
		/// <summary>
		/// 跟踪开关，这个开关控制整个引用程序的的跟踪输出等级
		/// </summary>
		public readonly static TraceSwitch m_ts = new TraceSwitch("Base.TraceBase", "CommonBase Derived Objects");

		public string m_TraceId;

		private TraceManager()
		{}
	}
}

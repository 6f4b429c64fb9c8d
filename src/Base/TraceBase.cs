/*
 * Buffers trace lines for one unit of work and writes them to Trace's listeners together at
 * disposal, bracketed by BEGIN and END lines that carry a fresh GUID id. WriteTrace filters
 * messages by the shared static switch and starts the buffer when it accepts its first message.
 * Dispose emits, flushes and resets the buffer, and the finalizer calls Dispose if the caller
 * never does.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;

namespace Base
{
	/// <summary>
	/// 应用程序跟踪支持类。负责输出跟踪信息，并规范化跟踪信息的格式
	/// </summary>
	public class TraceBase : IDisposable
	{
		#region Field
		/// <summary>
		/// 跟踪开关，这个开关控制整个引用程序的的跟踪输出等级
		/// </summary>
		public readonly static TraceSwitch m_ts = new TraceSwitch("Base.TraceBase", "CommonBase Derived Objects");

		public string m_TraceId;

		private StringCollection m_TraceMsg;
		#endregion

		public TraceBase()
		{}

        #region 跟踪信息

        /// <summary>
        /// 向跟踪输出高速TraceListener写入指定的信息，其中TraceListener通过Trace.Listeners加入
        /// </summary>
        public bool WriteTrace(string ClassName, string FuncName, string Message, TraceLevel tl)
        {
            //如果跟踪级别大于用户设置的跟踪开关
            if (m_ts.Level < tl)
            {
                // Higher TraceLevel values are more verbose, so a message passes only when its
                // level is at most the switch level; with the switch at Warning, Info is dropped
                // and Error kept.
                return false;
            }

            if (m_TraceMsg == null)
            {
                this.m_TraceMsg = new StringCollection();
                // The id is assigned with the first accepted message, so every line of one batch
                // shares it.
                this.m_TraceId = Base.CommonBase.NewID;

                this.m_TraceMsg.Add("BEGIN " + this.m_TraceId + " " + DateTime.Now.ToString());
            }

            //这段代码主要是使最后输出的跟踪内容规范化，便于阅读
            this.m_TraceMsg.Add(tl.ToString() + ":" + this.m_TraceId + " " + ClassName + "." + FuncName + ":" + Message);

            return true;
        }
        #endregion

        #region Implement IDisposable

        /// <summary>
        /// 实现此接口，以输出合并信息
        /// </summary>
        public void Dispose()
        {
            if (this.m_TraceMsg == null)
                return;

            this.m_TraceMsg.Add("END " + this.m_TraceId + " " + DateTime.Now.ToString());
            //将所有集合到的信息一次性输出
            foreach (string l in this.m_TraceMsg)
            {
                Trace.WriteLine(l );
            }

            Trace.Flush();

            this.m_TraceMsg.Clear();
            // With the buffer nulled, a second Dispose returns early, and a later WriteTrace
            // starts a new batch with a new id.
            this.m_TraceMsg = null;

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~TraceBase()
        {
            Dispose();
        }
        #endregion
    }
}

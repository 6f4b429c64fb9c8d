using System;
using System.Diagnostics;
using System.Net.Sockets;

namespace Base
{
    /// <summary>
    /// 一个仅仅用于跟踪输出的 UDP Trace 监听器（TraceListener）
    /// </summary>
    public class UDPTraceListener : TraceListener
    {
        #region Field

        /// <summary>
        /// 远程主机地址
        /// </summary>
        protected string m_RemoteAddress;
        /// <summary>
        /// 远程主机端口
        /// </summary>
        protected int m_RemotePort;
        /// <summary>
        /// Udp客户端
        /// </summary>
        protected UdpClient udpClient;

        #endregion

        #region Constructor

        /// <summary>
        /// 默认的构造函数
        /// </summary>
        public UDPTraceListener()
        {
        }

        /// <summary>
        /// 指定一个远程的地址与端口号以构造一个新的UDPTraceListener
        /// </summary>
        /// <param name="RemoteEnd">远程主机地址，应包含一个冒号，如"192.168.1.1:1234"</param>
        public UDPTraceListener(string RemoteEnd)
        {
            // The last colon splits host from port, so the host part may itself contain colons.
            int n = RemoteEnd.LastIndexOf(":");
            // Rejects text with no colon and text that starts with the colon, such as ":1234",
            // which has no host.
            if (n <= 0)
            {
                //异常 无效的远程主机
                throw new ArgumentNullException("无效的远程主机地址，UDPTraceListener将无法发送跟踪信息。");
            }

            m_RemoteAddress = RemoteEnd.Substring(0, n);
            // A port that is empty or not a number throws FormatException.
            m_RemotePort = Convert.ToInt32(RemoteEnd.Substring(n + 1));

            this.udpClient = new UdpClient();
            // Connect fixes the destination once, so Send needs no endpoint on each call.
            this.udpClient.Connect(m_RemoteAddress, m_RemotePort);
        }

        #endregion

        #region Implement TraceListener

        /// <summary>
        /// 将指定信息写入监听器，不自动添加行结束标记
        /// </summary>
        /// <param name="message">准备写入的信息</param>
        public override void Write(string message)
        {
            // UTF-16 little-endian, two bytes per character, one datagram per call. Only the
            // address constructor creates the client this uses; without it nothing is sent.
            if (this.udpClient == null)
                return;
            try
            {
                //使用Unicode将字符串转换为字节数组
                byte[] msg = System.Text.Encoding.Unicode.GetBytes(message);
                //发送字节数组
                this.udpClient.Send(msg, msg.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 将指定信息写入监听器，并在结尾自动添加行结束标记
        /// </summary>
        /// <param name="message">准备写入的信息</param>
        public override void WriteLine(string message)
        {
            //添加行结束符
            message += "\n";
            // Appends "\n" rather than Environment.NewLine, so the line text and its ending go out
            // in one datagram.
            this.Write(message);
        }

        /// <summary>
        /// 关闭底层的UDP对象
        /// </summary>
        public override void Close()
        {
            // Releases the socket, if there is one, before the base listener closes.
            if (this.udpClient != null)
                this.udpClient.Close();
            base.Close();
        }

        #endregion
    }
}

/*
 * Pairs a value with its display text, and ToString returns that text, so controls that show items
 * through ToString display the name.
 */
namespace Base
{
	/// <summary>
	/// 枚举值-值对
	/// </summary>
	public class EnumValueItem
	{
		private object m_Value;
		private string m_Display;
		
		public EnumValueItem(object Value, string Display)
		{
			m_Value = Value;
			m_Display = Display;
		}

		public string Display
		{
			get
			{
				return m_Display;
			}
		}

		public object Value
		{
			get
			{
				return m_Value;
			}
		}

        /// <summary>
        /// 返回当前内容的字符串表示
        /// </summary>
        public override string ToString()
        {
            return m_Display;
        }
    }
}

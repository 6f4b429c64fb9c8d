/*
 * Holds an enum value and its display name, set once in the constructor and exposed through
 * read-only properties for binding.
 */
namespace Base
{
	/// <summary>
	/// 枚举值-名称对
	/// </summary>
	public class EnumItem
	{
		private object m_Value;
		private string m_Display;

		public EnumItem(object Value, string Display)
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
	}
}

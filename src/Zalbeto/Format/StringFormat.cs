/*
 * Turns raw strings and dates into display text by named format codes, and gives the alignment and
 * column width each code implies. Format, Align and Width each build their own table from code to
 * index on every call and switch on that index, so a new code must be added to each table that
 * should know it, under that table's own numbering. Format falls back to custom codes starting
 * with "*" or "%", and returns the input unchanged when parsing fails. The other helpers split
 * text on a key, count Sunday-based weeks and turn dates into yyyyMMdd integers, with DateToNDate
 * moving the day boundary to 07:30.
 */
using System;
using System.Collections;

namespace Zalbeto.Format
{
	/// <summary>
	/// 数据格式化
	/// </summary>
	public abstract class StringFormat
	{
		///<summary>
		///从目标字符串中，切割出关键词以外的部分的字符串,并放到ArrayList里
		///<para>vText,目标串</para>
		///<para>vKey,关键词</para>
		///</summary>
		public static ArrayList KillString(string vText,string vKey)
		{
			// The text before each key is added inside the loop and the tail after the last key is
			// added after it, so n keys give n+1 entries. For example "a::b::" with "::" gives
			// "a", "b", "". Adjacent keys give empty entries, and text without the key comes back
			// as a one-entry list.
			ArrayList v=new ArrayList();
			int vBeginPos=0;
			while(vText.IndexOf(vKey,vBeginPos)>=0)
			{
				int vPos=vText.IndexOf(vKey,vBeginPos);
				string vSubText=vText.Substring(vBeginPos,vPos - vBeginPos);
				v.Add(vSubText);
				// Advances past the whole key, so with "a::b" and key "::" the result is "a", "b".
				// An empty key still moves on by one character, so it ends in an exception, not a
				// loop that never ends.
				vBeginPos=vPos + Math.Max(vKey.Length, 1);
			}

			string vEndText=vText.Substring(vBeginPos);
			v.Add(vEndText);

			return v;
		}

		///<summary>
		///返回格式字符串对应的文字对齐符串，缺省，返回左侧对齐
		///<para>vFormat,数据格式串</para>
		///</summary>
		public static string Align(string vFormat)
		{
			// Codes match case-sensitively as Hashtable keys, and a code missing here, such as
			// WeekNumber, aligns left. Dates, times and weeks align left, Bool centers and every
			// numeric code aligns right.
			Hashtable hFormat=new Hashtable(34,0.5f);
			hFormat.Add("Date",0);			
			hFormat.Add("Week",1);
			hFormat.Add("Time",2);
			hFormat.Add("DateTime",3);
			hFormat.Add("NDate",4);
			hFormat.Add("Bool",5);			
			hFormat.Add("Int",6);
			hFormat.Add("Int#",7);
			hFormat.Add("Amount0",8);
			hFormat.Add("Amount",9);
			hFormat.Add("Amount4",10);
			hFormat.Add("Currency",11);
			hFormat.Add("Currency4",12);
			hFormat.Add("%",13);
			hFormat.Add("double",14);
			hFormat.Add("double0",15);

			// Null or unknown formats fall through to "Left", as the summary says.
			object vIndex=vFormat==null ? null : hFormat[vFormat];
			if (vIndex!=null)
			switch((int)vIndex)
			{
				case 0:
					return "Left";
				case 1:
					return "Left";
				case 2:
					return "Left";
				case 3:
					return "Left";
				case 4:
					return "Left";
				case 5:
					return "Center";
				case 6:
					return "Right";
				case 7:
					return "Right";
				case 8:
					return "Right";
				case 9:
					return "Right";
				case 10:
					return "Right";
				case 11:
					return "Right";
				case 12:
					return "Right";
				case 13:
					return "Right";
				case 14:
					return "Right";
				case 15:
					return "Right";
			}
	
			return "Left";
		}

		///<summary>
		///返回格式字符串对应的文字长度,缺省，返回为零
		///<para>vFormat,数据格式串</para>
		///</summary>
		public static int Width(string vFormat)
		{
			// The table holds only exact codes with fixed widths; custom "*" and "%n" codes are
			// sized after the switch.
			Hashtable hFormat=new Hashtable(36,0.5f);
			hFormat.Add("double",0);
			hFormat.Add("double0",1);
			hFormat.Add("Week",2);
			hFormat.Add("WeekNumber",3);
			hFormat.Add("Date",4);			
			hFormat.Add("NDate",5);
			hFormat.Add("Time",6);
			hFormat.Add("DateTime",7);
			hFormat.Add("Bool",8);			
			hFormat.Add("Int",9);
			hFormat.Add("Int#",10);
			hFormat.Add("Amount0",11);
			hFormat.Add("Amount",12);
			hFormat.Add("Amount4",13);
			hFormat.Add("Currency",14);
			hFormat.Add("Currency4",15);
			hFormat.Add("%",16);

			object vIndex=vFormat==null ? null : hFormat[vFormat];
			if (vIndex!=null)
			switch((int)vIndex)
			{
				case 0:
					return 7;
				case 1:
					return 7;
				case 2:
					return 6;
				case 3:
					return 2;
				case 4:
					return 10;
				case 5:
					return 10;
				case 6:
					return 8;
				case 7:
					return 16;
				case 8:
					return 4;
				case 9:
					return 6;
				case 10:
					return 6;
				case 11:
					return 12;
				case 12:
					return 15;
				case 13:
					return 17;
				case 14:
					return 15;
				case 15:
					return 17;
				case 16:
					return 3;
			}
   
			// Reached for unknown formats. A null or empty vFormat has no first character and
			// gets the default.
			if (String.IsNullOrEmpty(vFormat))
				return 0;
			// Custom codes get a flat width by prefix: "*0.00" gives 10 and "%2" gives 6, while
			// the bare "%" already matched the table and gets 3.
			if (vFormat.Substring(0,1).Equals("*"))
				return 10;
			else if(vFormat.Substring(0,1).Equals("%"))
				return 6;
			else 
				return 0;
		}

		///<summary>
		///进行数据格式化,返回字符串
		///<para>vData,原始数据</para>
		///<para>vFormat,数据格式</para>
		///</summary>		
		public static string Format(string vData,string vFormat)
		{
			Hashtable hFormat=new Hashtable(52,0.5f);
			hFormat.Add("double0",0);
			hFormat.Add("double",1);
			hFormat.Add("Date",2);
			hFormat.Add("NDate",3);
			hFormat.Add("Time",4);
			hFormat.Add("HHMM",5);
			hFormat.Add("DateTime",6);
			hFormat.Add("Year",7);
			hFormat.Add("Month",8);
			hFormat.Add("Term",9);			
			hFormat.Add("WeekInYear",10);
			hFormat.Add("Week",11);
			hFormat.Add("WeekNumber",12);
			hFormat.Add("Bool",13);			
			hFormat.Add("Int",14);
			hFormat.Add("Int#",15);
			hFormat.Add("Number2",16);
			hFormat.Add("Number4",17);
			hFormat.Add("zxh",18);
			hFormat.Add("Amount0",19);
			hFormat.Add("Amount",20);
			hFormat.Add("Amount4",21);
			hFormat.Add("Currency",22);
			hFormat.Add("Currency4",23);
			hFormat.Add("%",24);
			// vResult keeps the raw input. It is returned when no branch applies or when any parse
			// throws, so "abc" with "Amount" comes back as "abc".
			string vResult=vData;
			try
			{
				// A null or empty vFormat skips the switch and then fails on Substring in the
				// fallback below, which the catch turns into the raw input.
				object vIndex=vFormat==null ? null : hFormat[vFormat];
				if (vIndex!=null)
				switch((int)vIndex)   
				{
					case 0:		//double0
						double d0=double.Parse(vData);
						double d1=d0*10000;
						// Fractional check. d1.ToString() must read as a whole long, so a value
						// with more than four decimals or too large to print whole throws and the
						// raw input is returned. For 1.5, d1 is 15000, giving i0 5000 and output
						// "1.5000".
						long i0=long.Parse(d1.ToString())%10000;
						// This compares the raw text, so only the exact input "0" becomes a blank,
						// while "0.0" prints as "0".
						if (vResult.Equals("0")) return " ";
						if (i0==0)
							return d0.ToString("0");
						else
							return d0.ToString("0.0000");
					// This uses the same whole-number test as double0 but gives no blank for zero:
					// "0" gives "0" and "2.25" gives 22500 % 10000 = 2500, so "2.2500".
					case 1:		//double
						double d10=double.Parse(vData);
						double d11=d10*10000;
						long i10=long.Parse(d11.ToString())%10000;
						if (i10==0)
							return d10.ToString("0");
						else
							return d10.ToString("0.0000");
					case 2:		//Date
						DateTime dt=DateTime.Parse(vData);
						//原先时间控件默认时间set成0001-01后get出来的验证不通过
						if (vResult.Equals("0001-01-01")) return " ";
						return dt.ToString("yyyy-MM-dd");
					case 3:		//NDate  //转数字
						DateTime dtd=DateTime.Parse(vData);
						vResult=dtd.ToString("yyyy")+dtd.ToString("MM")+dtd.ToString("dd");
						// Unlike Date, this checks the formatted result, so any input that parses
						// to the first day of year 1, time included, is blanked.
						if (vResult.Equals("00010101")) return " ";
						return vResult;
					case 4:		//Time
						DateTime dt1=DateTime.Parse(vData);
						// This compares against the raw text, so only the exact input "00:00" is
						// blanked, while "0:00" prints as "00:00".
						if (vResult.Equals("00:00")) return " ";
						return dt1.ToString("HH:mm");
					case 5:		//HHMM
						DateTime dt2=DateTime.Parse(vData);
						return dt2.ToString("HH:mm");
					case 6:		//DateTime
						DateTime dt3=DateTime.Parse(vData);
						return dt3.ToString("yyyy-MM-dd HH:mm:ss");
					case 7:		//Year
						DateTime dt4=DateTime.Parse(vData);
						return dt4.ToString("yyyy");
					case 8:		//Month
						DateTime dt5=DateTime.Parse(vData);
						return dt5.ToString("MM"); //取出来只有一位，换成MM形式。
					case 9:		//Term
						DateTime dt6=DateTime.Parse(vData);
						return dt6.ToString("yyyyMM");
					case 10:		//WeekInYear
						DateTime dt7=DateTime.Parse(vData);						
						return getWeekInYear(dt7).ToString();
					case 11:		//Week
						DateTime dt8=DateTime.Parse(vData);						
						if (dt8.DayOfWeek.Equals(DayOfWeek.Monday)) return "星期一";
						if (dt8.DayOfWeek.Equals(DayOfWeek.Tuesday)) return "星期二";
						if (dt8.DayOfWeek.Equals(DayOfWeek.Wednesday)) return "星期三";
						if (dt8.DayOfWeek.Equals(DayOfWeek.Thursday)) return "星期四";
						if (dt8.DayOfWeek.Equals(DayOfWeek.Friday)) return "星期五";
						if (dt8.DayOfWeek.Equals(DayOfWeek.Saturday)) return "星期六";
						if (dt8.DayOfWeek.Equals(DayOfWeek.Sunday)) return "星期日";
						return "";
					case 12:		//WeekNumber
						DateTime dt9=DateTime.Parse(vData);						
						if (dt9.DayOfWeek.Equals(DayOfWeek.Monday)) return "1";
						if (dt9.DayOfWeek.Equals(DayOfWeek.Tuesday)) return "2";
						if (dt9.DayOfWeek.Equals(DayOfWeek.Wednesday)) return "3";
						if (dt9.DayOfWeek.Equals(DayOfWeek.Thursday)) return "4";
						if (dt9.DayOfWeek.Equals(DayOfWeek.Friday)) return "5";
						if (dt9.DayOfWeek.Equals(DayOfWeek.Saturday)) return "6";
						if (dt9.DayOfWeek.Equals(DayOfWeek.Sunday)) return "7";
						return "";
					// The text true or false, in any letter case, maps to the check or cross mark.
					// Anything else must parse as an integer, with 0 giving the cross and any
					// other value the check. Input such as "1.0" throws and comes back unchanged.
					case 13:		//Bool
						if (vData.ToUpper().Equals("TRUE")) return "√";
						if (vData.ToUpper().Equals("FALSE")) return "×";
						int i13=int.Parse(vData);
						if (i13==0) return "×";
						return "√";
					// The cast truncates toward zero: "3.7" gives "3" and "-3.7" gives "-3".
					case 14:		//Int
						int i2=(int)double.Parse(vData);
						return i2.ToString();
					case 15:		//Int#
						int i3=(int)double.Parse(vData);	
						// Zero shows as one full-width blank, and so does "0.4", because it
						// truncates to 0.
						if(i3 == 0)
							return "　";
						else
							return i3.ToString();
					case 16:		//Number2
						double d2=double.Parse(vData);
						return d2.ToString("0.00");						
					case 17:		//Number4
						double d3=double.Parse(vData);						
						return d3.ToString("0.0000");
					case 18:		//zxh
						double dzxh=double.Parse(vData);						
						// With only "#" before the point, values below 1 lose the leading zero:
						// 0.5 gives ".5000".
						return dzxh.ToString("##,##.0000");
					case 19:		//Amount0
						double d4=double.Parse(vData);
						return d4.ToString("##,##0");
					case 20:		//Amount
						double d5=double.Parse(vData);
						return d5.ToString("##,##0.00");
					case 21:		//Amount4
						double d6=double.Parse(vData);						
						return d6.ToString("##,##0.0000");
					case 22:		//Currency
						double d7=double.Parse(vData);
						return "￥" + d7.ToString("##,##0.00");
					case 23:		//Currency4
						double d8=double.Parse(vData);						
						// Here the currency sign is a literal inside the format, so for -12.5 the
						// minus comes first, "-￥12.5000", while Currency gives "￥-12.50".
						return d8.ToString("￥##,##0.0000");
					case 24:		//%
						double d9=double.Parse(vData);												
						return d9.ToString("##0%");
				}
				// Every case returns, so this is reached only for codes missing from the table. A
				// "*" code passes the rest as a numeric format: "*0.0" with "3.14159" gives "3.1".
				// Codes with any other prefix return the raw input.
				if (vFormat.Substring(0,1).Equals("*")) 
				{
					double d=double.Parse(vData);
					return d.ToString(vFormat.Substring(1,vFormat.Length-1));
				}
				else if (vFormat.Length >= 2 && vFormat.StartsWith("%"))
				{
					// "%2" builds "##0.00%", so 0.12345 gives "12.35%". If the count does not
					// parse, getBitNum returns null and ToString uses the general format.
					double d10=double.Parse(vData);
					string v1=getBitNum(vFormat);
					return d10.ToString(v1);
				}
				else 
					return vResult;

			}
			catch
			{
				return vResult;
			}
		}

		///<summary>
		///进行数据格式化,返回字符串
		///<para>date,原始数据</para>
		///<para>vFormat,数据格式</para>
		///</summary>		
		public static string Format(DateTime date, string vFormat)
		{
			string v = "";
			// Codes match case-sensitively, and a null or unknown code returns the empty string,
			// not the input. Time includes seconds here, unlike the string overload's HH:mm.
			switch (vFormat)  
			{
				case "Date":
					return date.ToString("yyyy-MM-dd");

				case "Time":
					return date.ToString("HH:mm:ss");

				case "DateTime":
					return date.ToString("yyyy-MM-dd HH:mm:ss");

				case "Term":
					return date.ToString("yyyyMM");

				case "NDate":
					return date.ToString("yyyyMMdd");

				case "Year":
					return date.ToString("yyyy");

				case "Month":
					return date.ToString("MM");

				case "WW" :
					return getWeekInYear(date).ToString();

			}

			return v;
		}

		/// <summary>
		/// 数字串规格化。
		/// </summary>
		/// <param name="vNum">数字格式</param>
		/// <returns>数字串列</returns>
		private static string getBitNum(string vNum)
		{
			try
			{
				// This appends one zero per counted digit and a closing "%": "%3" gives
				// "##0.000%".
				string s="##0.";
				int i=vNum.Length;
				int ii=int.Parse(vNum.Substring(1,i-1));
				if (vNum.StartsWith("%"))
				{
					for(int j=0;j<ii;j++)
						s=s+"0";
					s=s+"%";
				}
				return s;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// 得到日期是一年中的第几周。[注意，这个算法必须这样写，不能修改，否则会造成总部第1周错误问题。]
		/// </summary>
		/// <param name="date">DateTime</param>
		/// <returns>int</returns>
		public static int getWeekInYear(DateTime date)
		{
			try
			{
			    //计算出天数
				int days=date.DayOfYear; //这一年的某一天
				// days becomes one more than the day-of-year of the Sunday that opens the date's
				// week, and is zero or negative if that Sunday lies in the previous year. Division
				// truncates toward zero, so values from -4 to 6 give week 1. With January 1 a
				// Wednesday, January 5 (Sunday) gives 6 and week 1, and January 12 gives 13 and
				// week 2. If the first Sunday is January 6 or 7, it gives 7 or 8 and starts week
				// 2.
				days=days-(int)date.DayOfWeek+1; //明天-周0【每周，周0是周日】=周几，如果是周日，+1;考虑到总部的一年第一周指一年中的第一周开始“周日”，因此，如果算上周日（周日是0）的话，用该算法。如果周日算7时，就用周日-dayofyear就OK
				//得出周数
				days=days/7+1;
				return days;
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// 将日期型转换成数字型。
		/// </summary>
		/// <param name="date">日期型数据</param>
		/// <returns>数字型</returns>
		public static Int32 DateToNumber(DateTime date)
		{
			try
			{
				// For year 2024, month 3, day 5 this gives "2024"+"03"+"05", so 20240305.
				string strYear=date.Year.ToString();
				string strMonth=date.Month.ToString();
				if(strMonth.Length==1)
					strMonth="0"+strMonth;
				string strDay=date.Date.ToString("dd");
				if(strDay.Length==1)
					strDay="0"+strDay;
				return Int32.Parse(strYear+strMonth+strDay);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// 将日期型转换成数字型(基准：07:30)。
		/// </summary>
		/// <param name="date">日期型数据</param>
		/// <returns>数字型</returns>
		public static Int32 DateToNDate(DateTime date)
		{
			try
			{
				// Shifting back 7.5 hours moves the day change to 07:30: 06:00 on the 5th becomes
				// 22:30 on the 4th and gives ...04, while 08:00 gives ...05. A value within 7.5
				// hours of DateTime.MinValue cannot be shifted and returns 0.
				double hours=7.5;
                double days=hours/24;
				DateTime mydate=date.Subtract(TimeSpan.FromDays(days));
				string strYear=mydate.Year.ToString();
				string strMonth=mydate.Month.ToString();
				if(strMonth.Length==1)
					strMonth="0"+strMonth;
				string strDay=mydate.Date.ToString("dd");
				if(strDay.Length==1)
					strDay="0"+strDay;
				return Int32.Parse(strYear+strMonth+strDay);
			}
			catch
			{
				return 0;
			}
		}
	}
}

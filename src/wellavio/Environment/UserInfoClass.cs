/*
 * Holds the signed-in user's identity, rights, department and the system and query periods in
 * static fields shared by the whole process. setUserInfoClass fills the user fields, setSysTerm
 * and setQueryTerm set the periods, and read-only properties expose them. SystemConst looks these
 * values up by name and adds current-date values formatted through StringFormat.Format. String
 * values read before their setter runs are null, and the constants cut from the periods then
 * throw.
 */
using System;

namespace wellavio.Environment
{
	/// <summary>
	/// 支持ZPClient,ImportClient,UploadClient,DowmloadClient用户信息类
	/// </summary>
	public abstract class UserInfoClass
	{
		//私有变量
		private static string pUserID;			//用户标识（员工表中FID）
		private static string pUserNO;			//用户ID（用户表中FID）
		private static string pUserPWD;			//用户密码
		private static string pUserRule;		//用户权限,30个标志码
		private static string pUserShortRule;	//用户权限,9个标志码
		private static string pUserDescr;		//用户标识（员工表中FID）所对应的员工姓名
		private static string pSysTerm;			//系统期间
		private static string pQueryTerm;		//查询期间
		private static string pUserDEPT;		//用户标识（员工表中FID）所对应的部门名称
		private static string pUserType;		//用户标识（员工表中FID）所对应的用户类型
		private static string pOrgID;			//用户标识（员工表中FID）所对应的做区域ID
		private static string pPassID;			//用户标识（员工表中FID）所对应的做进入方式。
		private static int    pUserDEPTID;		//用户标识（员工表中FID）所对应的部门ID

		/// <summary>
		/// 返回各类不同常量()
		/// </summary>
		/// <param name="Type">参数类型</param>
		/// <returns>日期</returns>
		public static string SystemConst(string Type)
		{
			// Names match in any letter case, and a null Type throws here. The tests have no else,
			// but the names differ, so at most one sets n; an unknown name returns null.
			string c=Type.ToUpper();
			string n=null;
			
			if (c.Equals("TERM"))
				n=SysTerm;
			// YEAR and MONTH, and their QUERY forms, slice a yyyyMM period: "202403" gives "2024"
			// and "03". A period shorter than six characters makes the MONTH forms throw.
			if (c.Equals("YEAR"))
				n=SysTerm.Substring(0,4);
			if (c.Equals("MONTH"))
				n=SysTerm.Substring(4,2);
			if (c.Equals("QUERYTERM"))
				n=QueryTerm;
			if (c.Equals("QUERYYEAR"))
				n=QueryTerm.Substring(0,4);
			if (c.Equals("QUERYMONTH"))
				n=QueryTerm.Substring(4,2);
			if (c.Equals("USERID"))
				n=UserID;
			if (c.Equals("USERNO"))
				n=UserNO;
			if (c.Equals("USERTYPE"))
				n=UserType;
			if (c.Equals("USERDESCR"))
				n=UserDescr;
			if (c.Equals("PASSID"))
				n=PassID;
			if (c.Equals("RULE"))
				n=UserRule;
			if (c.Equals("SHORTRULE"))
				n=UserShortRule;
			// Now is turned to text and parsed back by Format, which gives yyyy-MM-dd.
			if (c.Equals("SYSDATE"))
				n=Zalbeto.Format.StringFormat.Format(DateTime.Now.ToString(),"Date");
			// The month is not padded, so March gives "2024-3-01", unlike the yyyy-MM-dd values
			// around it.
			if (c.Equals("MINDATE"))
				n=DateTime.Now.Year.ToString()+"-"+DateTime.Now.Month.ToString()+"-01";
			if (c.Equals("MAXDATE"))
				n=Zalbeto.Format.StringFormat.Format(DateTime.Now.AddDays(1).ToString(),"Date");
			if (c.Equals("SYSDATETIME"))
				n=Zalbeto.Format.StringFormat.Format(DateTime.Now.ToString(),"DateTime");
			if (c.Equals("SYSDATETIME8"))					//凌晨8点前，该字段等于上一天，用作crystal库存查询的最大时间参数!!
				n=Zalbeto.Format.StringFormat.Format(DateTime.Now.ToString(),"Date")+" 08:00";
			if (c.Equals("DEPARTMENT"))
				n=DEPARTMENT;
			// This is 0 before setUserInfoClass runs, or when its source is not a whole number.
			if (c.Equals("DEPARTMENTID"))
				n=DEPARTMENTID.ToString();

			return n;			
		}

		///<summary>
		///设置userInfo表中用户相关信息
		///<para>vUserID,用户标识</para>
		///<para>vUserNO,用户ID</para>
		///<para>vUserPWD,用户密码</para>
		///<para>vUserRule,用户权限</para>
		///<para>vUserShortRule,用户权限</para>
		///<para>vUserDescr,用户姓名</para>		
		///</summary>
		public static void setUserInfoClass(
			string vUserID, 
			string vUserNO, 
			string vUserPWD, 
			string vUserRule, 
			string vUserShortRule, 
			string vUserDescr,
			string userDEPT,
			string userType,
			string vOrgID,
			string vPassID)
		{
			// Each call overwrites every user field for the whole process, since all of them are
			// static.
			pUserID=vUserID;
			pUserNO=vUserNO;
			pUserPWD=vUserPWD;
			pUserRule=vUserRule;
			pUserDescr=vUserDescr;
			pUserDEPT=userDEPT;
			pUserShortRule=vUserShortRule;
			pUserType=userType;
			pOrgID=vOrgID;
			pPassID=vPassID;
			// The department ID is parsed from vPassID, not from a separate argument; a
			// non-numeric pass ID leaves it 0.
			int.TryParse(pPassID, out pUserDEPTID);
		}

		public static string OrgID
		{
			get
			{
				return pOrgID;
			}
		}

		public static string PassID
		{
			get
			{
				return pPassID;
			}
		}

		/// <summary>
		/// 设置系统时间，应用程序启动时调用
		/// </summary>
		public static void setSysTerm(string vSysTerm)
		{
			// This changes what the YEAR and MONTH lookups in SystemConst return afterwards;
			// QueryTerm is stored apart and stays as it was.
			pSysTerm=vSysTerm;
		}

		/// <summary>
		/// 设置查询时间，期间切换时调用
		/// </summary>
		public static void setQueryTerm(string vQueryTerm)
		{
			pQueryTerm=vQueryTerm;
		}

		public static string SysTerm
		{
			get
			{
				return pSysTerm;
			}
		}

		public static string QueryTerm
		{
			get
			{
				return pQueryTerm;
			}
		}

		public static string UserNO
		{
			get
			{
				return pUserNO;
			}
		}

		public static string UserPWD
		{
			get
			{
				return pUserPWD;
			}
		}

		public static string UserRule
		{
			get
			{
				return pUserRule;
			}
		}

		public static string UserRule2
		{
			get
			{
				// This returns the rule text before the first "&lt;/". If the marker is absent,
				// IndexOf gives -1 and Substring throws.
				return pUserRule.Substring(0,pUserRule.IndexOf("&lt;/"));
			}
		}

		public static string UserShortRule
		{
			get
			{
				return pUserShortRule;
			}
		}

		public static string UserID
		{
			get
			{
				return pUserID;
			}
		}

		public static string UserDescr
		{
			get
			{
				return pUserDescr;
			}
		}

		//用户所在的部门名称
		public static string DEPARTMENT
		{
			get
			{
				return pUserDEPT;
			}
		}

		//用户所在的部门ID
		public static int DEPARTMENTID
		{
			get
			{
				return pUserDEPTID;
			}
		}

		// 用户的类型。
		public static string UserType
		{
			get
			{
				return pUserType;
			}
		}
	}
}

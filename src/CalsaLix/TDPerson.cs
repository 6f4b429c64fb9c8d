/*
 * Keeps a person's name and age as properties, five integer slots reachable by index, and a
 * HomeKey event whose handlers are held in a private delegate field.
 */
using System;
namespace CalsaLix
{
	public class TDPerson
	{
		protected string   m_strName;
		private   int      m_nAge;

		public delegate void HomeKeyHandler(object sender, EventArgs e);
		private HomeKeyHandler m_homeKeyHandler;
		//addon Add
		public bool Add(int nPara1)
		{
			return true;
		}
		//------property
		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}
		public int Age
		{
			get { return m_nAge; }
			set { m_nAge = value; }
		}
		//------indexer
		private int[]  m_HomeMember = new int[5];
		public int this[int index]
		{
			get 
			{
				// Indices outside 0 to 4 read as 0 instead of throwing, so this[7] returns 0.
				if(index<0 || index >= 5)
					return 0;
				return m_HomeMember[index];
			}
			set 
			{
				// Out-of-range writes are dropped, so setting this[5] changes nothing.
				if(index>=0 && index<5)
					m_HomeMember[index]=value;
			}
		}
		//-------event
		public event HomeKeyHandler HomeKey
		{
			// Handlers are combined into the private multicast delegate.
			add{m_homeKeyHandler += value;}
			remove{m_homeKeyHandler -= value;}
		}
		//--------------
		public double   m_Height;
		protected bool  m_blnFat;
		private bool    m_blnYoung;
		//method
		public bool Run(int nLong)
		{
			return true;
		}
		public bool Sleep(int nHour)
		{
			return true;
		}
	}//TDPerson
}

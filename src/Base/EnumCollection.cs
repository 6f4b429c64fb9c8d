/*
 * Wraps every named member of an enum Type as EnumItem value-name pairs in a read-only list that
 * can serve as a binding source. ITypedList reports EnumItem's properties, so binders see Value
 * and Display columns. IList is implemented as a fixed, read-only list whose mutators do nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Base
{
    /// <summary>
    /// An instance of this can be used as a binding data source.
    /// </summary>
    public class EnumCollection : ReadOnlyCollectionBase, ITypedList, IList
    {
        private Type m_t;
        private PropertyDescriptorCollection m_pdc;
        
        /// <summary>
        /// 使用一个枚举类型的Type来创建枚举集合项
        /// </summary>
        public EnumCollection(Type t)
        {
            m_t = t;

            EnumItem ei;
            //赋名称与值
            foreach(string name in Enum.GetNames(t))
            {
                // One item per name, in the order GetNames returns; Enum.Parse yields the boxed
                // enum value, not its integer.
                ei = new EnumItem(Enum.Parse(t, name), name);
                InnerList.Add( ei );
            }
        }


        #region ITypedList Members

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // The descriptors are fetched once and cached, and listAccessors is ignored.
            if (m_pdc == null)
            { 
                m_pdc = TypeDescriptor.GetProperties(typeof(EnumItem)); 
            }
            return m_pdc; 

        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            // The list name is the enum type's full name.
            return m_t.ToString();
        }

        #endregion

        #region IList Members

        bool System.Collections.IList.IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public object this[int index]
        {
            get{ return InnerList[index]; }
            // Assignments through the indexer are accepted and discarded.
            set{}
        }

        void System.Collections.IList.RemoveAt(int index)
        {}

        void System.Collections.IList.Insert(int index, object value)
        {}

        void System.Collections.IList.Remove(object value)
        {}

        bool System.Collections.IList.Contains(object value)
        {
            // Always false, even for an item that is in the list.
            return false;
        }

        void System.Collections.IList.Clear()
        {}

        int System.Collections.IList.IndexOf(object value)
        {
            // Always -1, so lookups by value never find an item here.
            return -1;
        }

        int System.Collections.IList.Add(object value)
        {
            return -1;
        }

        public bool IsFixedSize
        {
            get { return true; }
        }

        #endregion

    }
}

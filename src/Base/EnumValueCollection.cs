/*
 * Builds a read-only binding list of EnumValueItem pairs from an enum type, storing each value as
 * a plain int rather than as the enum. ITypedList exposes EnumValueItem's properties for binders.
 * Unlike EnumCollection, IndexOf searches by value, so a binder can locate an item from an int.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Base
{
    /// <summary>
    /// An instance of this can be used as a binding data source.
    /// </summary>
    public class EnumValueCollection : ReadOnlyCollectionBase, ITypedList, IList
    {
        private Type m_t;
        private PropertyDescriptorCollection m_pdc;

        /// <summary>
        /// 使用一个枚举类型的Type来创建枚举集合项
        /// </summary>
        public EnumValueCollection(Type t)
        {
            m_t = t;

            Array arr = Enum.GetValues(t);
            EnumValueItem ei;
            //赋值与名称
            foreach (int v in arr)
            {
                // The foreach unboxes each value to int, which throws InvalidCastException for an
                // enum whose underlying type is not int.
                ei = new EnumValueItem(v, Enum.GetName(t, v));
                InnerList.Add(ei);
            }
        }


        #region ITypedList Members

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (m_pdc == null)
            {
                m_pdc = TypeDescriptor.GetProperties(typeof(EnumValueItem));
            }
            return m_pdc;

        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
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
            get { return InnerList[index]; }
            // Assignments through the indexer are accepted and discarded.
            set { }
        }

        void System.Collections.IList.RemoveAt(int index)
        { }

        void System.Collections.IList.Insert(int index, object value)
        { }

        void System.Collections.IList.Remove(object value)
        { }

        bool System.Collections.IList.Contains(object value)
        {
            // Always false, even for a value that IndexOf would find.
            return false;
        }

        void System.Collections.IList.Clear()
        { }

        int System.Collections.IList.IndexOf(object value)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                EnumValueItem ei = (EnumValueItem)InnerList[i];
                // Equals on the boxed int matches only another boxed int of equal value; for items
                // with values 0, 1 and 2, IndexOf(2) returns 2, but a boxed enum or long with the
                // same number returns -1.
                if (ei.Value.Equals(value))
                {
                    return i;
                }
            }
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

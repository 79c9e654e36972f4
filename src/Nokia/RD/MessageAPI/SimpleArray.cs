/*
 * Abstract named list of fields sharing one value type, forwarding every IList member to a private
 * List<FIELD>. Subclasses supply the Name and an internal ToXml that writes the items.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    [Serializable]
    public abstract class SimpleArray<FIELD, TYPE> : ISimpleArray<FIELD,TYPE>, IList<FIELD>, ICollection<FIELD>, IEnumerable<FIELD>, IEnumerable, INamedElement
        where FIELD : IField<TYPE>, new()
    {
        /// <summary>
        /// Created empty in the constructor and never replaced; it is the only storage.
        /// </summary>
        readonly List<FIELD> array;

        public abstract string Name
        {
            get;
        }

        internal abstract void ToXml(XmlNode node);

        protected SimpleArray()
            : base()
        {
            array = new List<FIELD>();
        }

        #region IList<T> Members

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int Count
        {
            get
            {
                return array.Count;
            }
        }

        /// <summary>
        /// Out-of-range indexes throw ArgumentOutOfRangeException from List&lt;T&gt;.
        /// </summary>
        public FIELD this[int index]
        {
            get
            {
                return array[index];                
            }

            set
            {
                array[index] = value;
            }
        }

        public void Add(FIELD item)
        {
            array.Add(item);
        }

        public void Clear()
        {
            array.Clear();
        }

        /// <summary>
        /// Contains, IndexOf and Remove use the FIELD type's default equality, and Remove drops
        /// only the first match.
        /// </summary>
        public bool Contains(FIELD item)
        {
            return array.Contains( item );
        }

        /// <summary>
        /// An extra overload beyond ICollection&lt;T&gt;; the target array must have room for Count
        /// items starting at index 0.
        /// </summary>
        public void CopyTo(FIELD[] array)
        {
            this.array.CopyTo(array);
        }

        public void CopyTo(FIELD[] array, int arrayIndex)
        {
            this.array.CopyTo(array, arrayIndex);
        }

        public int IndexOf(FIELD item)
        {
            return array.IndexOf(item);
        }

        public void Insert(int index, FIELD item)
        {
            array.Insert(index, item);
        }

        public bool Remove(FIELD item)
        {
            return array.Remove(item);
        }

        public void RemoveAt(int index)
        {
            array.RemoveAt(index);
        }

        /// <summary>
        /// If Add, Insert or Remove changes the list during enumeration, List&lt;T&gt;'s enumerator
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerator<FIELD> GetEnumerator()
        {
            return array.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

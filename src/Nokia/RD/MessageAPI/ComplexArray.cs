using System;
using System.Collections.Generic;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Complex variable length array
    /// </summary>
    [Serializable]
    public abstract class ComplexArray<ITEM> : IComplexArray<ITEM>
        where ITEM : IArrayItem, new()
    {
        /// <summary>
        /// This needs to be overriden with a name for this array
        /// </summary>
        public abstract string Name { get; }

        /// <summary/>
        internal abstract void ToXml(XmlNode node);


        #region IList<ITEM> Members

        /// <summary>
        /// Ienumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator<ITEM> GetEnumerator()
        {
            // List<ITEM>.Enumerator is a struct that implements IEnumerator<ITEM>, so this cast
            // boxes it and always succeeds. Changing the list while enumerating throws
            // InvalidOperationException.
            return (IEnumerator<ITEM>)array.GetEnumerator();
        }

        /// <summary>
        /// Enumerator
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Readonly status
        /// </summary>
        public bool IsReadOnly
        {
            // The array is always mutable. Add, Insert and Remove all go straight to the backing
            // list.
            get { return false; }
        }

        /// <summary>
        /// Number of items in the array
        /// </summary>
        public int Count
        {
            get { return array.Count; }
        }

        /// <summary>
        /// index indexer
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ITEM this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
                return this.array[index];
            }
            set
            {
                this.array[index] = value;
            }
        }
        /// <summary/>
        public int IndexOf(ITEM item)
        {
            // Matches with ITEM's Equals, so reference equality applies unless ITEM overrides
            // Equals. Returns -1 when the item is absent.
            return this.array.IndexOf(item);
        }
        /// <summary/>
        public bool Contains(ITEM item)
        {
            return this.array.Contains(item);
        }

        /// <summary/>
        public void Add(ITEM item)
        {
            // Null and duplicate items are accepted without any check.
            this.array.Add(item);
        }

        /// <summary/>
        public void Insert(int index, ITEM item)
        {
            // An index of Count appends. Any index greater than Count throws.
            this.array.Insert(index, item);
        }

        /// <summary/>
        public void CopyTo(ITEM[] array)
        {
            this.array.CopyTo(array);
        }

        /// <summary/>
        public void CopyTo(ITEM[] array, int arrayIndex)
        {
            this.array.CopyTo(array, arrayIndex);
        }

        /// <summary/>
        public bool Remove(ITEM item)
        {
            // Removes only the first match and returns false when nothing matched.
            return this.array.Remove(item);
        }

        /// <summary/>
        public void RemoveAt(int index)
        {
            this.array.RemoveAt(index);
        }

        /// <summary/>
        public void Clear()
        {
            this.array.Clear();
        }
        #endregion

        /// <summary>
        /// The backing store keeps items in insertion order. This order is the order the array
        /// exposes.
        /// </summary>
        private List<ITEM> array = new List<ITEM>();

        /// <summary/>
        protected ComplexArray()
        {
        }
    }
}

using System;
using System.Collections.Generic;

namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Phonet reference table.
    /// </summary>
    public class ReferenceTable
    {
        /// <summary>
        /// Get parent table.
        /// </summary>
        public ReferenceTable Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// List of reference fields
        /// </summary>
        private SortedList<string, ReferenceField> references = null;

        /// <summary>
        /// Reference table constructor.
        /// </summary>
        /// <param name="Parent">Parent table, may be null if none</param>
        public ReferenceTable(ReferenceTable Parent)
        {
            parent = Parent;
            references = new SortedList<string, ReferenceField>();
        }

        /// <summary>
        /// Parent table, may be null if none
        /// </summary>
        private ReferenceTable parent = null;

        /// <summary>
        /// Get reference value by tag.
        /// </summary>
        /// <param name="Tag">Tag name</param>
        /// <returns>Tag value</returns>
        public long GetReference(string Tag)
        {
            // Tags are lower-cased on every call, so lookups ignore case.
            Tag = Tag.ToLower();
            if (references.ContainsKey(Tag))
            {
                return references[Tag].Value;
            }
            else if (parent != null)
            {
                // Unknown tags are searched for up the parent chain; only the root throws.
                return parent.GetReference(Tag);
            }
            else
            {
                throw new Exception("Reference " + Tag + " not found.");
            }
        }

        /// <summary>
        /// Sets reference value.
        /// </summary>
        /// <param name="Tag">Tag name</param>
        /// <param name="Value">Value for tag</param>
        public void SetReference(string Tag, long Value)
        {
            Tag = Tag.ToLower();
            if (references.ContainsKey(Tag))
            {
                references[Tag].Value = Value;
            }
            else if (parent != null)
            {
                // Updates the nearest table that holds the tag, which may be an outer block's.
                parent.SetReference(Tag, Value);
            }
            else
            {
                throw new Exception("Reference " + Tag + " not found.");
            }
        }

        /// <summary>
        /// Sets reference value.
        /// </summary>
        /// <param name="Tag">Tag name</param>
        /// <param name="Value">Value for tag</param>
        public void SetReferenceTo(string Tag, long Value, ByteArray Target)
        {
            Tag = Tag.ToLower();
            if (references.ContainsKey(Tag))
            {
                ReferenceField refField = references[Tag];
                refField.Value = Value;
                // Both keeps the value for later reads and writes it into the buffer at the
                // field's saved offset.
                refField.SetValueTo(Value, Target);
            }
            else if (parent != null)
            {
                parent.SetReferenceTo(Tag, Value, Target);
            }
            else
            {
                throw new Exception("Reference " + Tag + " not found.");
            }
        }

        /// <summary>
        /// Adds new reference.
        /// </summary>
        /// <param name="Tag">Name of the field</param>
        public void AddReference(string Tag)
        {
            Tag = Tag.ToLower();
            // SortedList.Add throws on a duplicate tag within the same table; the same tag in a
            // parent table is shadowed.
            references.Add(Tag, new ReferenceField(Tag));
        }

        /// <summary>
        /// Add new reference field for custom offset.
        /// </summary>
        /// <param name="Tag">Name of the field</param>
        /// <param name="Offset">Offset for the field</param>
        /// <param name="NumberOfBits">Size of field in bits</param>
        /// <param name="BigEndian">Field is written in big endian if set to true</param>
        public void AddReference(string Tag, long Offset, long NumberOfBits, bool BigEndian)
        {
            Tag = Tag.ToLower();
            references.Add(Tag, new ReferenceField(Tag, Offset, NumberOfBits, BigEndian));
        }
    }
}

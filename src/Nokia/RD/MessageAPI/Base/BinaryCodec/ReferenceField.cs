using System;

namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Phonet binary encoder reference field.
    /// </summary>
    public class ReferenceField
    {
        /// <summary>
        /// Name of reference field
        /// </summary>
        public string Tag
        {
            get { return tag; }
        }

        /// <summary>
        /// Value for reference field
        /// </summary>
        public long Value
        {
            get { return value; }

            set { this.value = value; }
        }

        /// <summary>
        /// Reference field constructor.
        /// </summary>
        /// <param name="Tag">Name of the field</param>
        public ReferenceField(string Tag)
        {
            tag = Tag;
            // Minus one marks a value-only field with no place in the buffer, so SetValueTo
            // refuses it.
            numberOfBits = -1;
        }

        /// <summary>
        /// Reference field constructor.
        /// </summary>
        /// <param name="Tag">Name of the field</param>
        /// <param name="Offset">Offset for the field</param>
        /// <param name="NumberOfBits">Size of field in bits</param>
        /// <param name="BigEndian">Field is written in big endian if set to true</param>
        public ReferenceField(string Tag, long Offset, long NumberOfBits, bool BigEndian)
        {
            tag = Tag;
            offset = Offset;
            numberOfBits = NumberOfBits;
            bigEndian = BigEndian;
        }

        /// <summary>
        /// Set reference value
        /// </summary>
        /// <param name="Value">Value for tag</param>
        public void SetValueTo(long Value, ByteArray Target)
        {
            if (numberOfBits == -1)
            {
                throw new Exception("Invalid tag information for setting value.");
            }

            // Overwrites bits in data already written; the offset must lie inside the buffer.
            Target.SetBits(offset, Value, numberOfBits, bigEndian);
        }

        /// <summary>
        /// Name of the reference tag
        /// </summary>
        private string tag;

        /// <summary>
        /// Value for reference field
        /// </summary>
        private long value;

        /// <summary>
        /// Store value for field to be written later.
        /// </summary>
        private long offset;

        /// <summary>
        /// Store value for field to be written later.
        /// </summary>
        private bool bigEndian;

        /// <summary>
        /// Store value for field to be written later.
        /// </summary>
        private long numberOfBits;
    }
}

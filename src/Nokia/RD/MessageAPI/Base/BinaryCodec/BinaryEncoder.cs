using System;
using System.Collections.Generic;
using System.Text;

namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Phonet Binary Encoder Class
    /// </summary>
    public class BinaryEncoder
    {
        /// <summary>
        /// Grows as fields are appended; its bit Length is the write position, so there is no
        /// separate cursor.
        /// </summary>
        private ByteArray binaryData;
        private long binaryDataOffset;
        private Stack<long> blockStarts;

        public byte[] BinaryData
        {
            get { return binaryData.Bytes; }
        }

        /// <summary>
        /// Phonet Binary Encoder Constructor
        /// </summary>
        public BinaryEncoder()
        {
            binaryData = new ByteArray();
            binaryDataOffset = 0;
            blockStarts = new Stack<long>();

            currentTable = new ReferenceTable(null);
        }

        /// <summary>
        /// Adds new reference field with offset to current point.
        /// </summary>
        /// <param name="Tag">Name of the reference</param>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="BigEndian">True if big endian, false if little endian</param>
        public void AddReference(string Tag, long NumberOfBits, bool BigEndian)
        {
            // Records the current bit position so the field can be written later, then writes
            // zeros as a placeholder of the same width.
            currentTable.AddReference(Tag, binaryData.Length, NumberOfBits, BigEndian);

            // Allocate room from reference
            binaryData.AddBits(0, NumberOfBits, BigEndian);
        }

        /// <summary>
        /// Sets reference value.
        /// </summary>
        /// <param name="Tag">Name of the reference</param>
        /// <param name="Value">Value for tag</param>
        public void SetReference(string Tag, long Value)
        {
            currentTable.SetReferenceTo(Tag, Value, binaryData);
        }

        /// <summary>
        /// Sets reference value applying defined operator.
        /// </summary>
        /// <param name="Tag">Name of the reference</param>
        /// <param name="Value">Value for tag</param>
        /// <param name="Operator">Operator to perform</param>
        /// <param name="OpParameter">Parameter for the operator</param>
        public void SetReference(string Tag, long Value, TagOperator Operator, long OpParameter)
        {
            // Applies the inverse of the decoder's operator before writing, so the decoder reading
            // the field gets back Value; Multiplication by 4 stores 12 as 3.
            switch (Operator)
            {
                case TagOperator.Division:
                    Value *= OpParameter;
                    break;
                case TagOperator.DivisionRoundUp:
                    // Multiplying back cannot recover the rounding, so a value that is not a
                    // multiple of OpParameter decodes as its ceiling.
                    Value *= OpParameter;
                    break;
                case TagOperator.Multiplication:
                    Value /= OpParameter;
                    break;
                case TagOperator.Addition:
                    Value -= OpParameter;
                    break;
                case TagOperator.SubtractTag:
                    Value = OpParameter - Value;
                    break;
                default:
                    throw new BinaryCodecNotSupported("TagOperator." + Operator.ToString());
            }

            currentTable.SetReferenceTo(Tag, Value, binaryData);
        }

        /// <summary>
        /// Adds extra zero bits to match the boundary.
        /// </summary>
        /// <param name="boundaryModulo">Boundary value to wait ahead of</param>
        public void AddBitsToBoundary(long boundaryModulo)
        {
            // Same padding rule as the decoder: measured from the innermost block start, so at
            // least one block must be open.
            AddFiller((boundaryModulo - (binaryData.Length - blockStarts.Peek()) % boundaryModulo) % boundaryModulo);
        }

        /// <summary>
        /// Adds filler field.
        /// </summary>
        /// <param name="NumberOfBits">Size of filler</param>
        public void AddFiller(long NumberOfBits)
        {
            // Zero or negative counts add nothing.
            if (NumberOfBits > 0)
                binaryData.AddBits(0, NumberOfBits, true);
        }

        /// <summary>
        /// Adds constant field.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="Value">Value to add</param>
        /// <param name="BigEndian">True if big endian, false if little endian</param>
        public void AddConstant(long NumberOfBits, long Value, bool BigEndian)
        {
            binaryData.AddBits(Value, NumberOfBits, BigEndian);
        }

        /// <summary>
        /// Add number value.
        /// </summary>
        /// <param name="Value">Value to add</param>
        public void EncodeNumber(long Value, long NumberOfBits, bool BigEndian)
        {
            binaryData.AddBits(Value, NumberOfBits, BigEndian);
        }


        /// <summary>
        /// Adds string
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="StringType">Type of string</param>
        /// <param name="BigEndian">Big endian if true, otherwise Little Endian</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        public void EncodeString(string Value, BinaryStringType StringType, bool BigEndian, bool ZeroTerminated)
        {
            binaryData.AddString(Value, BigEndian, StringType, ZeroTerminated);
        }

        /// <summary>
        /// Adds string
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="StringType">Type of string</param>
        /// <param name="BigEndian">Big endian if true, otherwise Little Endian</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        /// <param name="Length">Byte length of the field</param>
        public void EncodeString(string Value, BinaryStringType StringType, bool BigEndian, bool ZeroTerminated, long Length)
        {
            // Pads with NUL characters up to Length characters; a longer string is written whole,
            // not cut.
            while (Value.Length < Length)
            {
                Value += "\0";
            }
            binaryData.AddString(Value, BigEndian, StringType, ZeroTerminated);
        }

        /// <summary>
        /// Adds string
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="StringType">Type of string</param>
        /// <param name="BigEndian">Big endian if true, otherwise Little Endian</param>
        /// <param name="Length">Byte length of the field</param>
        public void EncodeString(string Value, BinaryStringType StringType, bool BigEndian, long Length)
        {
            while (Value.Length < Length)
            {
                Value += "\0";
            }

            binaryData.AddString(Value, BigEndian, StringType, false);
        }

        /// <summary>
        /// Adds Ascii string
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        public void EncodeAsciiString(string Value, bool ZeroTerminated)
        {
            EncodeString(Value, BinaryStringType.Ascii, true, ZeroTerminated);
        }

        /// <summary>
        /// Adds string
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        /// <param name="Length">Byte length of the field</param>
        public void EncodeAsciiString(string Value, bool ZeroTerminated, long Length)
        {
            // ZeroTerminated is not passed on; this overload calls the version that never writes a
            // terminator.
            EncodeString(Value, BinaryStringType.Ascii, true, Length);
        }


        /// <summary>
        /// Creates new reference table, making it the current table.
        /// </summary>
        public void CreateReferenceTable()
        {
            ReferenceTable NewTable = new ReferenceTable(currentTable);
            currentTable = NewTable;
        }

        /// <summary>
        /// Pops the reference table stack.
        /// </summary>
        public void RemoveReferenceTable()
        {
            currentTable = currentTable.Parent;
        }

        /// <summary>
        /// Gets number of bits that the string will take.
        /// </summary>
        /// <param name="Str">String to count</param>
        /// <param name="Type">Type of string</param>
        /// <param name="ZeroTerminated">True if zero terminated string</param>
        /// <returns>Number of bits used by the string</returns>
        public long GetStringSize(string Str, BinaryStringType Type, bool ZeroTerminated)
        {
            return binaryData.GetStringSize(Str, Type, ZeroTerminated);
        }

        /// <summary>
        /// Adds ISI header for binary stream.
        /// </summary>
        /// <param name="ResourceId">Resource ID</param>
        /// <param name="MessageIdSize">Size of message ID</param>
        /// <param name="MessageId">Message ID</param>
        public void EncodeIsiHeader(long ResourceId, long MessageIdSize, long MessageId)
        {
            // Opens a table so PHONET_MESSAGE_LENGTH is local to this message; EndBlock must later
            // pop it.
            CreateReferenceTable();

            AddFiller(24);
            EncodeNumber(ResourceId, 8, true);
            // 16-bit placeholder for the length, filled in by EndBlock("PHONET_MESSAGE_LENGTH")
            // once the body is written.
            AddReference("PHONET_MESSAGE_LENGTH", 16, true);

            // Pushed after the length field, so the stored length counts bytes from the second
            // filler onward, matching the decoder.
            blockStarts.Push(binaryData.Length);
            AddFiller(24);
            EncodeNumber(MessageId, MessageIdSize, true);
        }

        /// <summary>
        /// Adds ISI submessage header for binary stream.
        /// </summary>
        /// <param name="ResourceId">Resource ID</param>
        /// <param name="MessageIdSize">Size of message ID</param>
        /// <param name="MessageId">Message ID of the main message</param>
        /// <param name="SubmessageIdSize">Size of message ID</param>
        /// <param name="SubmessageId">ID of the submessage to be used</param>
        public void EncodeIsiHeader(long ResourceId, long MessageIdSize, long MessageId,
            long SubmessageIdSize, long SubmessageId)
        {
            EncodeIsiHeader(ResourceId, MessageIdSize, MessageId);
            EncodeNumber(SubmessageId, SubmessageIdSize, true);
        }

        /// <summary>
        /// Adds subblock header for binary stream.
        /// </summary>
        /// <param name="SubblockIdSize">Size of subblock ID</param>
        /// <param name="SubblockId">Subblock ID</param>
        public void EncodeSubblockHeader(long SubblockIdSize, long SubblockId)
        {
            CreateReferenceTable();

            // Pushed before the ID so the subblock's stored length includes its own ID field.
            blockStarts.Push(binaryData.Length);
            EncodeNumber(SubblockId, SubblockIdSize, true);
        }


        /// <summary>
        /// End encoding of a block
        /// </summary>
        public void EndBlock()
        {
            blockStarts.Pop();
            RemoveReferenceTable();
        }


        /// <summary>
        /// End encoding of a block, and store block length to given tag
        /// </summary>
        public void EndBlock(string Tag)
        {
            // Bits written since the block start divided by 8; the tag may live in this block's
            // table or a parent, and is set before the table is removed.
            SetReference(Tag, (binaryData.Length - blockStarts.Pop()) / 8);
            RemoveReferenceTable();
        }

        /// <summary>
        /// Current reference table
        /// </summary>
        private ReferenceTable currentTable = null;
    }
}

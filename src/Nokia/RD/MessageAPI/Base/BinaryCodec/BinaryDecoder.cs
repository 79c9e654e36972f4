using System;
using System.Collections.Generic;
using System.Text;

namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Phonet Binary Decoder code
    /// </summary>
    public class BinaryDecoder
    {
        /// <summary>
        /// Number of bytes before the 16-bit length field ends: 24 filler bits, 8 resource bits and
        /// 16 length bits make 48 bits, so the stored length counts every byte after it.
        /// </summary>
        private const long PHONET_HEADER_SIZE = 6;

        private ByteArray binaryData;
        private long binaryDataOffset;
        /// <summary>
        /// Bit offsets where each open ISI message or subblock began; lengths and boundary padding
        /// are measured from the top entry.
        /// </summary>
        private Stack<long> blockStarts;
        
        /// <summary>
        /// Phonet Binary Decoder constructor
        /// </summary>
        /// <param name="BinaryData">Binary data to decode</param>
        public BinaryDecoder(byte[] BinaryData)
        {
            binaryData = new ByteArray(BinaryData);
            binaryDataOffset = 0;
            blockStarts = new Stack<long>();
            
            // Root table with no parent; every header or subblock pushes a child and EndBlock pops
            // it, so the two must stay paired.
            currentTable = new ReferenceTable(null);
        }
        
        /// <summary>
        /// Get tag value.
        /// </summary>
        /// <param name="Tag">Name of the tag value to read</param>
        /// <returns>Tag value</returns>
        public long GetReference(string Tag)
        {
            return currentTable.GetReference(Tag);
        }
        
        /// <summary>
        /// Get tag value for performing a tag operator.
        /// </summary>
        /// <param name="Tag">Name of the tag value to read</param>
        /// <param name="Operator">Operator to perform</param>
        /// <param name="OpParameter">Parameter for the operator</param>
        /// <returns>Tag value at the time when operator is performed</returns>
        public long GetReference(string Tag, TagOperator Operator, long OpParameter)
        {
            // Undoes nothing: the stored tag is read and the operator is applied forward, the
            // inverse of what BinaryEncoder.SetReference does before writing.
            long Value = GetReference(Tag);

            switch (Operator)
            {
                case TagOperator.Division:
                    // Integer division truncates, so 7 / 2 gives 3; use DivisionRoundUp for a
                    // ceiling.
                    Value /= OpParameter;
                    break;
                case TagOperator.DivisionRoundUp:
                    // Goes through float, so 7 / 2 gives 4; float holds only 24 bits of mantissa,
                    // and values above about 16 million may round before the ceiling.
                    Value = (long)Math.Ceiling((float)Value / (float)OpParameter);
                    break;
                case TagOperator.Multiplication:
                    Value *= OpParameter;
                    break;
                case TagOperator.Addition:
                    Value += OpParameter;
                    break;
                case TagOperator.SubtractTag:
                    // The tag value is subtracted from the parameter, not the other way round: tag
                    // 3 with parameter 10 gives 7.
                    Value = OpParameter - Value;
                    break;
                default:
                    throw new BinaryCodecNotSupported("TagOperator." + Operator.ToString());
            }

            return Value;
        }

        /// <summary>
        /// Add new tag value.
        /// </summary>
        /// <param name="Tag">Name of the tag value to add</param>
        /// <param name="value">Tag value to add</param>
        public void AddReference(string Tag, long value)
        {
            // Adding a tag that already exists in the current table throws, because the table is a
            // SortedList keyed by lower-cased name.
            currentTable.AddReference(Tag);
            currentTable.SetReference(Tag, value);
        }

        /// <summary>
        /// Insert new reference table
        /// </summary>
        public void CreateReferenceTable()
        {
            ReferenceTable newTable = new ReferenceTable(currentTable);
            currentTable = newTable;
        }

        /// <summary>
        /// Get number value.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="BigEndian">True if big endian, false if little endian</param>
        /// <param name="Signed">True if signed value, false if unsigned</param>
        /// <returns>Decoded value</returns>
        public long DecodeNumber(long NumberOfBits, bool BigEndian, bool Signed)
        {
            // Throws BinaryCodecOutOfData before the offset moves when fewer than NumberOfBits
            // bits remain.
            long Number = binaryData.GetBits(binaryDataOffset, NumberOfBits, BigEndian, Signed);

            binaryDataOffset += NumberOfBits;

            return Number;
        }

        /// <summary>
        /// Get number value as big endian.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="Signed">True if signed value, false if unsigned</param>
        /// <returns>Decoded value</returns>
        public long DecodeNumber(long NumberOfBits, bool Signed)
        {
            return DecodeNumber(NumberOfBits, true, Signed);
        }

        /// <summary>
        /// Check number value.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="BigEndian">True if big endian, false if little endian</param>
        /// <param name="Signed">True if signed value, false if unsigned</param>
        /// <returns>Found NumberOfBits bits starting from offset</returns>
        public long PeekBits(long NumberOfBits, bool BigEndian, bool Signed)
        {
            // Reads like DecodeNumber but leaves the offset unchanged, so the same bits can be
            // decoded afterwards.
            long Number = binaryData.GetBits(binaryDataOffset, NumberOfBits, BigEndian, Signed);
            return Number;
        }

        /// <summary>
        /// Get var number.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="BigEndian">True if big endian, false if little endian</param>
        /// <param name="Signed">True if signed value, false if unsigned</param>
        /// <param name="MinValue">Minimum acceptable value</param>
        /// <param name="MaxValue">Maximum acceptable value</param>
        /// <param name="ExceptionalValues">Array of acceptable values outside min and = max</param>
        /// <returns>NumberOfBits bits starting from offset</returns>
        public long DecodeNumber(long NumberOfBits, bool BigEndian, bool Signed, long MinValue, long MaxValue, long[] ExceptionalValues)
        {
            long Number = binaryData.GetBits(binaryDataOffset, NumberOfBits, BigEndian, Signed);

            // A value inside [MinValue, MaxValue] is accepted without consulting
            // ExceptionalValues; the list only rescues values outside the range.
            if (Number < MinValue || Number > MaxValue)
            {
                if (ExceptionalValues != null)
                {
                    bool Found = false;

                    for (int i = 0; i < ExceptionalValues.Length && Found == false; i++)
                    {
                        if (ExceptionalValues[i] == Number)
                        {
                            Found = true;
                        }
                    }

                    if (Found == false)
                    {
                        throw new BinaryCodecOutOfRange(Number, MinValue, MaxValue, ExceptionalValues);
                    }
                }
                else
                {
                    throw new BinaryCodecOutOfRange(Number, MinValue, MaxValue, ExceptionalValues);
                }
            }

            // The offset advances only after the range check passes, so a thrown value leaves the
            // decoder at the start of the field.
            binaryDataOffset += NumberOfBits;

            return Number;
        }

        /// <summary>
        /// Get var number as big endian.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="Signed">True if signed value, false if unsigned</param>
        /// <param name="MinValue">Minimum acceptable value</param>
        /// <param name="MaxValue">Maximum acceptable value</param>
        /// <param name="ExceptionalValues">Array of acceptable values outside min and = max</param>
        /// <returns>NumberOfBits bits starting from offset</returns>
        public long DecodeNumber(long NumberOfBits, bool Signed, long MinValue, long MaxValue, long[] ExceptionalValues)
        {
            return DecodeNumber(NumberOfBits, true, Signed, MinValue, MaxValue, ExceptionalValues);
        }


        /// <summary>
        /// Get byte value.
        /// </summary>
        /// <param name="Signed">True if signed value</param>
        /// <returns>8 bits starting from offset</returns>
        public long DecodeByte(bool Signed)
        {
            // Full long range and no exceptional values, so this check never fails.
            return DecodeNumber(8, true, Signed, long.MinValue, long.MaxValue, null);
        }

        /// <summary>
        /// Get ISI header for binary stream.
        /// </summary>
        /// <param name="ResourceId">Resource ID</param>
        /// <param name="MessageIdSize">Size of message ID</param>
        /// <param name="MessageId">Message ID</param>
        public void DecodeIsiHeader(long ResourceId, long MessageIdSize, long MessageId)
        {
            // Layout read here: 24 filler bits, 8-bit resource ID, 16-bit length, then 24 filler
            // bits and the message ID. The message gets its own table, popped by EndBlock.
            CreateReferenceTable();

            SkipBits(24); //Filler

            long Number = DecodeNumber(8, true, false);
            if (Number != ResourceId)
            {
                throw new BinaryCodecWrongValue("Resource ID", Number, ResourceId);
            }

            Number = DecodeNumber(16, true, false);
            // Stored in the current table as the byte count after the header, e.g. a 10-byte
            // buffer gives 10 - 6 = 4.
            AddReference("PHONET_MESSAGE_LENGTH", (binaryData.Length / 8 - PHONET_HEADER_SIZE));

            // The block starts right after the length field, so EndBlock("PHONET_MESSAGE_LENGTH")
            // compares against bytes read from here on.
            blockStarts.Push(binaryDataOffset);
            // binaryData.Length is in bits, so dividing by 8 before subtracting the 6 header bytes
            // gives the byte count the field must hold.
            if (Number != binaryData.Length / 8 - PHONET_HEADER_SIZE)
            {
                throw new BinaryCodecInvalidLength("ISI message", Number, (binaryData.Length - PHONET_HEADER_SIZE) / 8);
            }

            SkipBits(24); //Filler

            Number = DecodeNumber(MessageIdSize, true, false);
            if (Number != MessageId)
            {
                throw new BinaryCodecWrongValue("ISI message ID", Number, MessageId);
            }
        }

        /// <summary>
        /// Get ISI submessage header for binary stream.
        /// </summary>
        /// <param name="ResourceId">Resource ID</param>
        /// <param name="MessageIdSize">Size of message ID</param>
        /// <param name="MessageId">Message ID of the main message</param>
        /// <param name="SubmessageIdSize">Size of message ID</param>
        /// <param name="SubmessageId">ID of the submessage to be used</param>
        public void DecodeIsiHeader(long ResourceId, long MessageIdSize, long MessageId,
            long SubmessageIdSize, long SubmessageId)
        {
            // Like the plain header overload this one opens a child table before reading and
            // registers the PHONET_MESSAGE_LENGTH tag.
            CreateReferenceTable();

            SkipBits(24); //Filler

            long Number = DecodeNumber(8, true, false);
            if (Number != ResourceId)
            {
                throw new BinaryCodecOutOfRange(Number, ResourceId, ResourceId, null);
            }

            Number = DecodeNumber(16, true, false);
            AddReference("PHONET_MESSAGE_LENGTH", (binaryData.Length / 8 - PHONET_HEADER_SIZE));
            blockStarts.Push(binaryDataOffset);
            if (Number != binaryData.Length / 8 - PHONET_HEADER_SIZE)
            {
                throw new BinaryCodecInvalidLength("ISI message", Number, binaryData.Length / 8);
            }

            SkipBits(24); //Filler

            Number = DecodeNumber(MessageIdSize, true, false);
            if (Number != MessageId)
            {
                throw new BinaryCodecWrongValue("ISI message ID", Number, MessageId);
            }

            Number = DecodeNumber(SubmessageIdSize, true, false);
            if (Number != SubmessageId)
            {
                throw new BinaryCodecWrongValue("ISI submessage ID", Number, SubmessageId);
            }
        }

        /// <summary>
        /// Get subblock header for binary stream.
        /// </summary>
        /// <param name="SubblockIdSize">Size of subblock ID</param>
        /// <param name="SubblockId">Subblock ID</param>
        public void DecodeSubblockHeader(long SubblockIdSize, long SubblockId)
        {
            // Each subblock gets its own table and block start; the start is pushed before the ID
            // so the ID counts in the block length.
            CreateReferenceTable();

            blockStarts.Push(binaryDataOffset);
            long Number;
            Number = DecodeNumber(SubblockIdSize, true, false);
            if (Number != SubblockId)
            {
                throw new BinaryCodecWrongValue("subblock ID", Number, SubblockId);
            }
        }

        /// <summary>
        /// Skip bits in the binary stream.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        public void SkipBits(long NumberOfBits)
        {
            binaryDataOffset += NumberOfBits;
        }

        /// <summary>
        /// End decoding block
        /// </summary>
        public void EndBlock()
        {
            // Pops without any length check; use EndBlock(Tag) when the block's length was stored
            // in a tag.
            blockStarts.Pop();
            RemoveReferenceTable();
        }


        /// <summary>
        /// End decoding of a block, toghetter with checking the given length matches the actual length of the block.
        /// </summary>
        /// <param name="Tag">Tag name in which the length is stored</param>
        public void EndBlock(string Tag)
        {
            // Bits read since the block start, shifted right by 3 to get whole bytes; trailing
            // bits under a byte are dropped.
            long length = (binaryDataOffset - blockStarts.Peek()) >> 3;

            // The tag is looked up before the table is removed, so it may live in this block's
            // table or any parent.
            if (length != GetReference(Tag))
            {
                throw new BinaryCodecInvalidLength(Tag, length, GetReference(Tag));
            }
                
            blockStarts.Pop();
            RemoveReferenceTable();
        }

        /// <summary>
        /// Remove bits from binary stream to sync it to next boundary.
        /// </summary>
        /// <param name="boundaryModulo">Boundary value to wait ahead of</param>
        public void SkipBitsToBoundary(long boundaryModulo)
        {
            // Pads relative to the block start, not the buffer start: 13 bits into a block with
            // modulo 8 skips 3; the outer modulo makes an aligned position skip 0.
            binaryDataOffset += (boundaryModulo - (binaryDataOffset - blockStarts.Peek()) % boundaryModulo) % boundaryModulo;
        }

        /// <summary>
        /// Decodes the given amount of bits as a string
        /// </summary>
        /// <param name="StringType">Type of string</param>
        /// <param name="BigEndian">Big endian if true, otherwise Little Endian</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        /// <param name="Length">Length of string in characters</param>
        /// <returns>Encoded string value</returns>
        public string DecodeString(BinaryStringType StringType, bool BigEndian, bool ZeroTerminated, long Length)
        {
            string Result = binaryData.GetString(binaryDataOffset, Length, BigEndian, StringType, ZeroTerminated);
            // Advances by the bit size of the decoded string, which for Ascii and Unicode is its
            // character count times 8 or 16, plus the terminator when ZeroTerminated is true.
            binaryDataOffset += binaryData.GetStringSize(Result, StringType, ZeroTerminated);

            return Result;
        }

        /// <summary>
        /// Decodes the given amount of bits as an Ascii string
        /// </summary>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        /// <param name="Length">Length of string in characters</param>
        /// <returns>Encoded string value</returns>
        public string DecodeAsciiString(bool ZeroTerminated, long Length)
        {
            return DecodeString(BinaryStringType.Ascii, true, ZeroTerminated, Length);
        }

        /// <summary>
        /// Pops the reference table stack.
        /// </summary>
        public void RemoveReferenceTable()
        {
            // Popping the root table leaves currentTable null, and any later tag call then fails.
            currentTable = currentTable.Parent;
        }

        /// <summary>
        /// Check value is correct.
        /// </summary>
        /// <param name="NumberOfBits">Size of value in bits</param>
        /// <param name="Value">Value in binary stream</param>
        /// <param name="BigEndian">True if big endian, false if little endian</param>
        public void ReadConstantValue(long NumberOfBits, long Value, bool BigEndian)
        {
            long binaryValue = DecodeNumber(NumberOfBits, BigEndian, false);
            if (binaryValue != Value)
            {
                throw new BinaryCodecWrongValue("Constant", binaryValue, Value);
            }
        }

        /// <summary>
        /// Check that all data has been read from binary stream.
        /// </summary>
        public bool IsExhausted()
        {
            // True also when skips moved the offset past the end of the data.
            return (binaryDataOffset >= binaryData.Length);
        }
        
        private ReferenceTable currentTable = null;
    }
}

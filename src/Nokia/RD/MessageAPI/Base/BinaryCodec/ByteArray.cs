using System;
using System.Collections.Generic;
using System.Text;

namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Byte grouped array, order of storing is low order bits first.
    /// </summary>
    public class ByteArray
    {
        /// <summary>
        /// Data array
        /// </summary>
        private List<byte> data;

        /// <summary>
        /// Size of array in bits.
        /// </summary>
        private long currentSize;

        /// <summary>
        /// Byte array constructor
        /// </summary>
        public ByteArray()
        {
            data = new List<byte>();
        }

        /// <summary>
        /// Get length of array in bits.
        /// </summary>
        public long Length
        {
            get { return currentSize; }
        }

        /// <summary>
        /// Get array of bytes stored.
        /// </summary>
        public byte[] Bytes
        {
            get { return data.ToArray(); }
        }

        /// <summary>
        /// Creates and initializes new byte array.
        /// </summary>
        /// <param name="Data">Data to be put in the byte-array</param>
        public ByteArray(byte[] Data)
        {
            data = new List<byte>();
            for (int Index = 0; Index < Data.Length; Index++)
                data.Add(Data[Index]);
            // Length is in bits: a 6-byte input gives 48.
            currentSize = Data.Length * 8;
        }

        /// <summary>
        /// Adds value to array.
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="NumberOfBits">Number of bits</param>
        /// <param name="BigEndian">Bytes stored with low byte first if true</param>
        public void AddBits(long Value, long NumberOfBits, bool BigEndian)
        {
            // Bits are stored least significant first; big endian is made by swapping bytes first,
            // and only 16, 24 and 32 bit widths are swapped.
            if (BigEndian)
                Value = SwapBytes(Value, NumberOfBits);

            long bitValue = 1;
            while (NumberOfBits > 0)
            {
                // Starts a new zero byte whenever the bit position reaches a byte boundary.
                if ((currentSize % 8) == 0)
                    data.Add(0);
                // Bit n of a byte holds stream position 8k + n, so position 10 is bit 2 of byte 1.
                byte bitPoint = (byte)(1 << (int)(currentSize % 8));
                if ((Value & bitValue) != 0)
                    data[(int)(currentSize >> 3)] |= bitPoint;
                bitValue <<= 1;
                currentSize++;
                NumberOfBits--;
            }
        }

        /// <summary>
        /// Writes value from next bit position onwards.
        /// </summary>
        /// <param name="Offset">Offset for the value to be written</param>
        /// <param name="Value">Value to add</param>
        /// <param name="NumberOfBits">Number of bits</param>
        /// <param name="BigEndian">Bytes stored with low byte first if true</param>
        public void SetBits(long Offset, long Value, long NumberOfBits, bool BigEndian)
        {
            // Only rewrites existing bits and never grows the array.
            if ((Offset + NumberOfBits) > Length)
            {
                throw new BinaryCodecOutOfData();
            }

            if (BigEndian)
                Value = SwapBytes(Value, NumberOfBits);

            long bitValue = 1;
            while (NumberOfBits > 0)
            {
                byte bitPoint = (byte)(1 << (int)(Offset % 8));
                if ((Value & bitValue) != 0)
                {
                    data[(int)(Offset >> 3)] |= bitPoint;
                }
                else
                {
                    // Clears the bit explicitly, since the target may already hold ones.
                    data[(int)(Offset >> 3)] &= (byte)(0xff - bitPoint);
                }

                bitValue <<= 1;
                NumberOfBits--;
                Offset++;
            }
        }
        /// <summary>
        /// Adds string
        /// </summary>
        /// <param name="Value">Value to add</param>
        /// <param name="Type">Type of string</param>
        /// <param name="BigEndian">Big endian if true, otherwise Little Endian</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        public void AddString(string Value, bool BigEndian, BinaryStringType Type, bool ZeroTerminated)
        {
            byte[] Bytes;
            long ZeroBitLength = 0;
            switch (Type)
            {
                case BinaryStringType.Ascii:
                    {
                        if (ZeroTerminated)
                            ZeroBitLength = 8;
                        Bytes = ASCIIEncoding.ASCII.GetBytes(Value);
                    }
                    break;
                case BinaryStringType.Unicode:
                    {
                        if (ZeroTerminated)
                            ZeroBitLength = 16;
                        if (BigEndian)
                            Bytes = Encoding.BigEndianUnicode.GetBytes(Value);
                        else
                            Bytes = Encoding.Unicode.GetBytes(Value);
                    }
                    break;
                case BinaryStringType.Utf8:
                    {
                        if (ZeroTerminated)
                            ZeroBitLength = 8;
                        Bytes = UTF8Encoding.UTF8.GetBytes(Value);
                    }
                    break;
                default:
                    throw new Exception("String type " + Type.ToString() + " has not been implemented.");
            }

            for (long Pos = 0; Pos < Bytes.Length; Pos++)
            {
                // Every byte goes through AddBits with 8 bits, where the swap does nothing, so
                // BigEndian here only selects the Unicode byte order.
                AddBits(Bytes[Pos], 8, BigEndian);
            }

            if (ZeroBitLength > 0)
            {
                AddBits(0, ZeroBitLength, BigEndian);
            }
        }

        /// <summary>
        /// Gets a number of bits.
        /// </summary>
        /// <param name="Offset">Offset in stream</param>
        /// <param name="NumberOfBits">Number of bits to take</param>
        /// <param name="BigEndian">True if big endian bytes read</param>
        /// <param name="Signed">True if signed value returned</param>
        /// <returns>Found NumberOfBits bits starting from offset</returns>
        public long GetBits(long Offset, long NumberOfBits, bool BigEndian, bool Signed)
        {
            // Fails before reading anything when the field runs past the end.
            if ((Offset + NumberOfBits) > Length)
            {
                throw new BinaryCodecOutOfData();
            }

            long bitValue = 1;
            long Result = 0;
            for (long workBits = NumberOfBits; workBits > 0; workBits--)
            {
                byte bitPoint = (byte)(1 << (int)(Offset % 8));
                if ((data[(int)(Offset >> 3)] & bitPoint) != 0)
                    Result |= bitValue;
                bitValue <<= 1;
                Offset++;
            }

            if (BigEndian)
                Result = SwapBytes(Result, NumberOfBits);
            // A signed read always throws, after the value has been read.
            if (Signed)
                throw new Exception("Signed numbers not supported yet.");

            return Result;
        }

        /// <summary>
        /// Gets a number of bits.
        /// </summary>
        /// <param name="Offset">Offset in stream</param>
        /// <param name="NumberOfBits">Number of bits to take</param>
        /// <returns>Found NumberOfBits bits starting from offset</returns>
        public byte[] GetBits(long Offset, long NumberOfBits)
        {
            // A trailing part of a byte is ignored: 12 bits return one byte.
            byte[] Result = new byte[NumberOfBits / 8];
            for (int workBytes = 0; workBytes < NumberOfBits / 8; workBytes++)
            {
                Result[workBytes] = (byte)GetBits(Offset + workBytes * 8, 8, false, false);
            }

            return Result;
        }

        /// <summary>
        /// Gets string
        /// </summary>
        /// <param name="Offset">Offset of string in bits</param>
        /// <param name="Length">Length of string</param>
        /// <param name="BigEndian">Big endian if true, otherwise Little Endian</param>
        /// <param name="Type">Type of string</param>
        /// <param name="ZeroTerminated">String is terminated using a zero if true</param>
        /// <returns>String of given type at given offset</returns>
        public string GetString(long Offset, long Length, bool BigEndian, BinaryStringType Type, bool ZeroTerminated)
        {
            string Result;
            byte[] Bytes;
            switch (Type)
            {
                case BinaryStringType.Ascii:
                    // Length is in characters; Ascii and Utf8 read one byte each, so multi-byte
                    // Utf8 text needs Length in bytes.
                    if ((Offset + Length * 8) > this.Length)
                        throw new BinaryCodecOutOfData();
                    Bytes = GetBits(Offset, Length * 8);
                    Result = ASCIIEncoding.ASCII.GetString(Bytes, 0, Bytes.Length);
                    break;
                case BinaryStringType.Utf8:
                    if ((Offset + Length * 8) > this.Length)
                        throw new BinaryCodecOutOfData();
                    Bytes = GetBits(Offset, Length * 8);
                    Result = UTF8Encoding.UTF8.GetString(Bytes, 0, Bytes.Length);
                    break;
                case BinaryStringType.Unicode:
                    if ((Offset + Length * 16) > this.Length)
                        throw new BinaryCodecOutOfData();
                    Bytes = GetBits(Offset, Length * 16);
                    if (BigEndian)
                        Result = Encoding.BigEndianUnicode.GetString(Bytes, 0, Bytes.Length);
                    else
                        Result = Encoding.Unicode.GetString(Bytes, 0, Bytes.Length);
                    break;
                default:
                    throw new Exception("String type " + Type.ToString() + " has not been implemented.");
            }
            return Result;
        }

        /// <summary>
        /// Gets number of bits that the string will take.
        /// </summary>
        /// <param name="Value">String value to count</param>
        /// <param name="Type">Type of string</param>
        /// <param name="ZeroTerminated">True if zero terminated string</param>
        /// <returns>Number of bits used by the string</returns>
        public long GetStringSize(string Value, BinaryStringType Type, bool ZeroTerminated)
        {
            switch (Type)
            {
                case BinaryStringType.Ascii:
                    // Counts the terminator when ZeroTerminated is true.
                    return (Value.Length * 8) + (ZeroTerminated ? 8 : 0);
                case BinaryStringType.Unicode:
                    return (Value.Length * 16) + (ZeroTerminated ? 16 : 0);
                case BinaryStringType.Utf8:
                    // Counts encoded bytes, so non-ASCII characters take more than 8 bits.
                    return (UTF8Encoding.UTF8.GetBytes(Value).Length * 8) + (ZeroTerminated ? 8 : 0);
                default:
                    throw new Exception("String type " + Type.ToString() + " has not been implemented.");
            }
        }

        /// <summary>
        /// Changes order of low and high order bytes
        /// </summary>
        /// <param name="Value">Value to change order for</param>
        /// <param name="NumberOfBits">Number of bits from value</param>
        /// <returns>Value with changed order</returns>
        public static long SwapBytes(long Value, long NumberOfBits)
        {
            // Widths other than 16, 24 and 32 are returned unchanged.
            if (NumberOfBits == 8)
                return (Value);
            else if (NumberOfBits == 16)
                return ((Value >> 8) | ((Value & 0x00FF) << 8));
            else if (NumberOfBits == 24)
                return ((Value >> 16) | (Value & 0x00FF00) | ((Value & 0x0000FF) << 16));
            else if (NumberOfBits == 32)
                return ((Value >> 24) + ((Value >> 8) & 0x00FF00) | ((Value << 8) & 0xFF0000) + ((Value << 24) & 0xFF000000));
            else
                return (Value);
        }
    }
}

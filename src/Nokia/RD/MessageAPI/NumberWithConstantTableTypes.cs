using System;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// UInt32 number, capable of formatting constant names.
    /// </summary>
    /// <typeparam name="CONSTANT">Constant value table name</typeparam>
    [Serializable]
    public abstract class NumberWithConstantTableUInt32<NUMBER, CONSTANT> : NumberWithConstantTable<NUMBER, UInt32, CONSTANT>
        where NUMBER : NumberWithConstantTable<NUMBER, UInt32, CONSTANT>, new()
        where CONSTANT : struct
    {
        /// <summary/>
        protected NumberWithConstantTableUInt32()
        { }

        /// <summary/>
        protected NumberWithConstantTableUInt32(UInt32 value)
            : base(value)
        { }

        /// <summary/>
        protected NumberWithConstantTableUInt32(CONSTANT value)
            : base(value)
        { }


        /// <summary/>
        protected NumberWithConstantTableUInt32(MessageXmlContainer xml)
        {
            // Reads the value stored under this item's Name. Name is an abstract member that the
            // subclass supplies, and it is called here while the base is still being built, so its
            // getter must not depend on subclass fields.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to uint32
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override UInt32 StringFormat2Value(string valueString, int fromBase)
        {
            // Convert.ToUInt32 accepts only bases 2, 8, 10 and 16. It throws OverflowException
            // when the text exceeds UInt32, for example "100000000" in base 16.
            UInt32 value = Convert.ToUInt32(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Widens to double for callers that work on a common numeric type. Every UInt32 fits
        /// exactly.
        /// </summary>
        protected override double GetDoubleValue(uint value)
        {
            return value;
        }

    }

    /// <summary>
    /// UInt16 number, capable of formatting constant names.
    /// </summary>
    /// <typeparam name="CONSTANT">Constant value table name</typeparam>
    [Serializable]
    public abstract class NumberWithConstantTableUInt16<NUMBER, CONSTANT> : NumberWithConstantTable<NUMBER, UInt16, CONSTANT>
        where NUMBER : NumberWithConstantTable<NUMBER, UInt16, CONSTANT>, new()
        where CONSTANT : struct
    {
        /// <summary/>
        protected NumberWithConstantTableUInt16()
        { }

        /// <summary/>
        protected NumberWithConstantTableUInt16(UInt16 value)
            : base(value)
        { }

        /// <summary/>
        protected NumberWithConstantTableUInt16(CONSTANT value)
            : base(value)
        { }


        /// <summary/>
        protected NumberWithConstantTableUInt16(MessageXmlContainer xml)
        {
            // Looks up the XML value by Name, which is overridden in the subclass and called
            // during base construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to UInt16
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override UInt16 StringFormat2Value(string valueString, int fromBase)
        {
            // A value above 65535, for example "10000" in base 16, throws OverflowException. Only
            // bases 2, 8, 10 and 16 are accepted.
            UInt16 value = Convert.ToUInt16(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Every UInt16 converts to double without loss.
        /// </summary>
        protected override double GetDoubleValue(ushort value)
        {
            return value;
        }
    }

    /// <summary>
    /// Byte number, capable of formatting constant names.
    /// </summary>
    /// <typeparam name="CONSTANT">Constant value table name</typeparam>
    [Serializable]
    public abstract class NumberWithConstantTableByte<NUMBER, CONSTANT> : NumberWithConstantTable<NUMBER, Byte, CONSTANT>
        where NUMBER : NumberWithConstantTable<NUMBER, Byte, CONSTANT>, new()
        where CONSTANT : struct
    {
        /// <summary/>
        protected NumberWithConstantTableByte()
        { }

        /// <summary/>
        protected NumberWithConstantTableByte(Byte value)
            : base(value)
        { }

        /// <summary/>
        protected NumberWithConstantTableByte(CONSTANT value)
            : base(value)
        { }


        /// <summary/>
        protected NumberWithConstantTableByte(MessageXmlContainer xml)
        {
            // Looks up the XML value by Name, which is overridden in the subclass and called
            // during base construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to Byte
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override Byte StringFormat2Value(string valueString, int fromBase)
        {
            // Text above 255, for example "100" in base 16, throws OverflowException. Only bases
            // 2, 8, 10 and 16 are accepted.
            Byte value = Convert.ToByte(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Every byte converts to double without loss.
        /// </summary>
        protected override double GetDoubleValue(Byte value)
        {
            return value;
        }

    }
}

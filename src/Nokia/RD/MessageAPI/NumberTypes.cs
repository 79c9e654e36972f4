using System;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Long integer
    /// </summary>
    [Serializable]
    public abstract class NumberInt64<NUMBER> : Number<NUMBER, Int64>
        where NUMBER : NumberInt64<NUMBER>, new()
    {
        /// <summary/>
        protected NumberInt64()
        { }

        /// <summary/>
        protected NumberInt64(Int64 value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberInt64(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name. Name is a virtual member called
            // from the base constructor.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override Int64 StringFormat2Value(string valueString, int fromBase)
        {
            // Convert.ToInt64 with base 16 reads the text as two's complement, so
            // "FFFFFFFFFFFFFFFF" gives -1 rather than an overflow. Only bases 2, 8, 10 and 16 are
            // allowed.
            Int64 value = Convert.ToInt64(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(Int64 input)
        {
            // Inclusive bound, so a value equal to Max passes.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(Int64 input)
        {
            // Inclusive bound, so a value equal to Min passes.
            return (input >= Min);
        }

        /// <summary>
        /// Values beyond 2^53 in magnitude lose precision when widened to double. For example,
        /// 9007199254740993 becomes 9007199254740992.
        /// </summary>
        protected override double GetDoubleValue(long value)
        {
            return value;
        }
    }


    /// <summary>
    /// Integer
    /// </summary>
    [Serializable]
    public abstract class NumberInt32<NUMBER> : Number<NUMBER, Int32>
        where NUMBER : NumberInt32<NUMBER>, new()
    {
        /// <summary/>
        protected NumberInt32()
        { }

        /// <summary/>
        protected NumberInt32(Int32 value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberInt32(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override Int32 StringFormat2Value(string valueString, int fromBase)
        {
            // In base 16 the text is two's complement: "FFFFFFFF" gives -1. In base 10, text
            // beyond the Int32 range throws OverflowException.
            Int32 value = Convert.ToInt32(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(Int32 input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(Int32 input)
        {
            // Inclusive lower bound.
            return (input >= Min);
        }

        /// <summary>
        /// Every Int32 converts to double exactly.
        /// </summary>
        protected override double GetDoubleValue(int value)
        {
            return value;
        }

    }

    /// <summary>
    /// Short integer
    /// </summary>
    [Serializable]
    public abstract class NumberInt16<NUMBER> : Number<NUMBER, Int16>
        where NUMBER : NumberInt16<NUMBER>, new()
    {
        /// <summary/>
        protected NumberInt16()
        { }

        /// <summary/>
        protected NumberInt16(Int16 value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberInt16(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override Int16 StringFormat2Value(string valueString, int fromBase)
        {
            // In base 16, "FFFF" gives -1 as two's complement. Decimal text outside -32768..32767
            // throws OverflowException.
            Int16 value = Convert.ToInt16(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(Int16 input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(Int16 input)
        {
            // Inclusive lower bound.
            return (input >= Min);
        }

        /// <summary>
        /// Every Int16 converts to double exactly.
        /// </summary>
        protected override double GetDoubleValue(short value)
        {
            return value;
        }

    }

    /// <summary>
    /// Signed byte
    /// </summary>
    [Serializable]
    public abstract class NumberSByte<NUMBER> : Number<NUMBER, SByte>
        where NUMBER : NumberSByte<NUMBER>, new()
    {
        /// <summary/>
        protected NumberSByte()
        { }

        /// <summary/>
        protected NumberSByte(SByte value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberSByte(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override SByte StringFormat2Value(string valueString, int fromBase)
        {
            // In base 16, "80" gives -128 as two's complement. Decimal text outside -128..127
            // throws OverflowException.
            SByte value = Convert.ToSByte(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(SByte input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(SByte input)
        {
            // Inclusive lower bound.
            return (input >= Min);
        }

        /// <summary>
        /// Every SByte converts to double exactly.
        /// </summary>
        protected override double GetDoubleValue(sbyte value)
        {
            return value;
        }
    }

    /// <summary>
    /// Unsigned long integer
    /// </summary>
    [Serializable]
    public abstract class NumberUInt64<NUMBER> : Number<NUMBER, UInt64>
        where NUMBER : NumberUInt64<NUMBER>, new()
    {
        /// <summary/>
        protected NumberUInt64()
        { }

        /// <summary/>
        protected NumberUInt64(UInt64 value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberUInt64(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override UInt64 StringFormat2Value(string valueString, int fromBase)
        {
            // A leading minus sign or text above UInt64.MaxValue throws. Only bases 2, 8, 10 and
            // 16 are accepted.
            UInt64 value = Convert.ToUInt64(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(UInt64 input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(UInt64 input)
        {
            // Inclusive lower bound. When Min is 0, this is true for every UInt64.
            return (input >= Min);
        }

        /// <summary>
        /// Values above 2^53 are rounded to the nearest double.
        /// </summary>
        protected override double GetDoubleValue(ulong value)
        {
            return value;
        }
    }

    /// <summary>
    /// Unsigned integer
    /// </summary>
    [Serializable]
    public abstract class NumberUInt32<NUMBER> : Number<NUMBER, UInt32>
        where NUMBER : NumberUInt32<NUMBER>, new()
    {
        /// <summary/>
        protected NumberUInt32()
        { }

        /// <summary/>
        protected NumberUInt32(UInt32 value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberUInt32(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override UInt32 StringFormat2Value(string valueString, int fromBase)
        {
            // Text above 4294967295 throws OverflowException.
            UInt32 value = Convert.ToUInt32(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(UInt32 input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(UInt32 input)
        {
            // Inclusive lower bound.
            return (input >= Min);
        }

        /// <summary>
        /// Every UInt32 converts to double exactly.
        /// </summary>
        protected override double GetDoubleValue(uint value)
        {
            return value;
        }

    }

    /// <summary>
    /// Unsigned short integer
    /// </summary>
    [Serializable]
    public abstract class NumberUInt16<NUMBER> : Number<NUMBER, UInt16>
        where NUMBER : NumberUInt16<NUMBER>, new()
    {
        /// <summary/>
        protected NumberUInt16()
        { }

        /// <summary/>
        protected NumberUInt16(UInt16 value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberUInt16(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override UInt16 StringFormat2Value(string valueString, int fromBase)
        {
            // Text above 65535 throws OverflowException.
            UInt16 value = Convert.ToUInt16(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(UInt16 input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(UInt16 input)
        {
            // Inclusive lower bound.
            return (input >= Min);
        }

        /// <summary>
        /// Every UInt16 converts to double exactly.
        /// </summary>
        protected override double GetDoubleValue(ushort value)
        {
            return value;
        }
    }

    /// <summary>
    /// Byte
    /// </summary>
    [Serializable]
    public abstract class NumberByte<NUMBER> : Number<NUMBER, Byte>
        where NUMBER : NumberByte<NUMBER>, new()
    {
        /// <summary/>
        protected NumberByte()
        { }

        /// <summary/>
        protected NumberByte(Byte value)
            : base(value)
        { }

        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberByte(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override Byte StringFormat2Value(string valueString, int fromBase)
        {
            // Text above 255 throws OverflowException.
            Byte value = Convert.ToByte(valueString, fromBase);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(Byte input)
        {
            // Inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(Byte input)
        {
            // Inclusive lower bound.
            return (input >= Min);
        }

        /// <summary>
        /// Every byte converts to double exactly.
        /// </summary>
        protected override double GetDoubleValue(byte value)
        {
            return value;
        }

    }

    /// <summary>
    /// Character
    /// </summary>
    [Serializable]
    public abstract class NumberChar<NUMBER> : Number<NUMBER, Char>
        where NUMBER : NumberChar<NUMBER>, new()
    {
        /// <summary/>
        protected NumberChar()
        { }

        /// <summary/>
        protected NumberChar(Char value)
            : base(value)
        { }


        /// <summary>
        /// Create number using xml container
        /// </summary>
        /// <param name="xml"></param>
        protected NumberChar(MessageXmlContainer xml)
        {
            // Fills the value from the XML entry matching Name during construction.
            SetValue(xml, Name);
        }

        /// <summary>
        /// Convert a specific number format (decimal, hexadecimal, etc...) to its base format
        /// </summary>
        /// <param name="valueString">The string containing the value</param>
        /// <param name="fromBase">Convert from this base (10, 16, etc.)</param>
        /// <returns>The interpreted number</returns>
        protected override Char StringFormat2Value(string valueString, int fromBase)
        {
            // fromBase is ignored here. The string must hold exactly one character, so "A" gives
            // 'A', while "65" or an empty string throws FormatException.
            Char value = Convert.ToChar(valueString);
            return value;
        }

        /// <summary>
        /// Compare this number against its maximum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool LessThanMax(Char input)
        {
            // Compares UTF-16 code units, with an inclusive upper bound.
            return (input <= Max);
        }

        /// <summary>
        /// Compare this number against its minimum
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        override protected bool GreaterThanMin(Char input)
        {
            // Inclusive lower bound on the code unit.
            return (input >= Min);
        }
    }
}

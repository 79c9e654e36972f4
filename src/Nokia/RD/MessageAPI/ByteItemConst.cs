/*
 * Unsigned byte item whose value can also be given as a member of the CONSTANT table. Raw Byte and
 * Int32 values and CONSTANT members each convert implicitly into a new item. Its formatted value
 * is written into an XML node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Unsigned byte item with constants
    /// </summary>
    [Serializable]
    public class ByteItemConst<CONSTANT> : NumberWithConstantTableByte<ByteItemConst<CONSTANT>, CONSTANT>, IToXml
        where CONSTANT : struct
    {
        /// <summary/>
        public ByteItemConst()
        { }

        /// <summary/>
        public ByteItemConst(Byte rawvalue)
            : base(rawvalue)
        { }

        /// <summary/>
        public ByteItemConst(CONSTANT rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            // Same label as the plain ByteItem, so both kinds of item report the same name.
            get { return "Byte Element"; }
        }

        /// <summary/>
        public static implicit operator ByteItemConst<CONSTANT>(Byte value)
        {
            return new ByteItemConst<CONSTANT>(value);
        }

        /// <summary/>
        public static implicit operator ByteItemConst<CONSTANT>(Int32 value)
        {
            // In the default unchecked context this truncates to the low eight bits, so 256
            // becomes 0.
            return new ByteItemConst<CONSTANT>((Byte)value);
        }

        /// <summary/>
        public static implicit operator ByteItemConst<CONSTANT>(CONSTANT value)
        {
            // Lets a CONSTANT be assigned directly wherever this item type is expected.
            return new ByteItemConst<CONSTANT>(value);
        }


        /// <summary>
        /// To xml -method
        /// </summary>
        /// <param name="node"></param>
        public override void ToXml(XmlNode node)
        {
            // Replaces the node's existing children with the parsed formatted value.
            node.InnerXml = FormattedValue;
        }
    }
}

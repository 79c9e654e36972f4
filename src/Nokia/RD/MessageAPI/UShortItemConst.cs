/*
 * Unsigned 16-bit item that takes either a raw number or a member of the CONSTANT table. UInt16,
 * Int32 and CONSTANT values each convert implicitly into a new item. Its formatted value is
 * written into an XML node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Unsigned short item with constants
    /// </summary>
    [Serializable]
    public class UShortItemConst<CONSTANT> : NumberWithConstantTableUInt16<UShortItemConst<CONSTANT>, CONSTANT>, IToXml
        where CONSTANT : struct
    {
        /// <summary/>
        public UShortItemConst()
        { }

        /// <summary/>
        public UShortItemConst(UInt16 rawvalue)
            : base(rawvalue)
        { }

        /// <summary/>
        public UShortItemConst(CONSTANT rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            // Same label as the plain UShortItem, so both kinds of item report the same name.
            get { return "Ushort Element"; }
        }

        /// <summary/>
        public static implicit operator UShortItemConst<CONSTANT>(UInt16 value)
        {
            return new UShortItemConst<CONSTANT>(value);
        }

        /// <summary/>
        public static implicit operator UShortItemConst<CONSTANT>(Int32 value)
        {
            // In the default unchecked context this keeps the low sixteen bits, so 70000 becomes
            // 4464 and -1 becomes 65535.
            return new UShortItemConst<CONSTANT>((UInt16)value);
        }

        /// <summary/>
        public static implicit operator UShortItemConst<CONSTANT>(CONSTANT value)
        {
            return new UShortItemConst<CONSTANT>(value);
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

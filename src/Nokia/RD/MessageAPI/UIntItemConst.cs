/*
 * Unsigned 32-bit item that takes either a raw number or a member of the CONSTANT table. UInt32,
 * Int32 and CONSTANT values each convert implicitly into a new item. Its formatted value is
 * written into an XML node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Unsigned int item
    /// </summary>
    [Serializable]
    public class UIntItemConst<CONSTANT> : NumberWithConstantTableUInt32<UIntItemConst<CONSTANT>, CONSTANT>, IToXml
        where CONSTANT : struct
    {
        /// <summary/>
        public UIntItemConst()
        { }

        /// <summary/>
        public UIntItemConst(UInt32 rawvalue)
            : base(rawvalue)
        { }

        /// <summary/>
        public UIntItemConst(CONSTANT rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            // Same label as the plain UIntItem, so both kinds of item report the same name.
            get { return "UInt Element"; }
        }

        /// <summary/>
        public static implicit operator UIntItemConst<CONSTANT>(UInt32 value)
        {
            return new UIntItemConst<CONSTANT>(value);
        }

        /// <summary/>
        public static implicit operator UIntItemConst<CONSTANT>(Int32 value)
        {
            // In the default unchecked context negative inputs wrap around, so -1 becomes
            // 4294967295.
            return new UIntItemConst<CONSTANT>((UInt32)value);
        }

        /// <summary/>
        public static implicit operator UIntItemConst<CONSTANT>(CONSTANT value)
        {
            return new UIntItemConst<CONSTANT>(value);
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

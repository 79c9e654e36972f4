using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Unsigned short item
    /// </summary>
    [Serializable]
    public class UShortItem : NumberUInt16<UShortItem>, IToXml
    {
        /// <summary/>
        public UShortItem()
        { }

        /// <summary/>
        public UShortItem(UInt16 rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            // Name is also the key used to read this item's value from XML during construction.
            get { return "Ushort Element"; }
        }

        /// <summary/>
        public static implicit operator UShortItem(UInt16 value)
        {
            return new UShortItem(value);
        }

        /// <summary/>
        public static implicit operator UShortItem(Int32 value)
        {
            // The unchecked cast keeps only the low 16 bits, so 65536 becomes 0 and -1 becomes
            // 65535. Lets int literals convert without a compile error.
            return new UShortItem((UInt16)value);
        }

        /// <summary>
        /// To xml -method
        /// </summary>
        /// <param name="node"></param>
        public override void ToXml(XmlNode node)
        {
            // InnerXml parses the formatted text as markup, so any characters that are
            // markup-significant in FormattedValue would be parsed as XML.
            node.InnerXml = FormattedValue;
        }
    }

    /// <summary>
    /// Unsigned int item
    /// </summary>
    [Serializable]
    public class UIntItem : NumberUInt32<UIntItem>, IToXml
    {
        /// <summary/>
        public UIntItem()
        { }

        /// <summary/>
        public UIntItem(UInt32 rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            // Name is also the key used to read this item's value from XML during construction.
            get { return "UInt Element"; }
        }

        /// <summary/>
        public static implicit operator UIntItem(UInt32 value)
        {
            return new UIntItem(value);
        }

        /// <summary>
        /// To xml -method
        /// </summary>
        /// <param name="node"></param>
        public override void ToXml(XmlNode node)
        {
            // Replaces the node's existing children with the formatted value.
            node.InnerXml = FormattedValue;
        }
    }

    /// <summary>
    /// Signed int item
    /// </summary>
    [Serializable]
    public class IntItem : NumberInt32<IntItem>, IToXml
    {
        /// <summary/>
        public IntItem()
        { }

        /// <summary/>
        public IntItem(Int32 rawvalue)
            : base(rawvalue)
        { }

        /// <summary/>
        public override string Name
        {
            // Name is also the key used to read this item's value from XML during construction.
            get { return "Int Element"; }
        }

        /// <summary/>
        public static implicit operator IntItem(Int32 value)
        {
            return new IntItem(value);
        }

        /// <summary>
        /// To xml -method
        /// </summary>
        /// <param name="node"></param>
        public override void ToXml(XmlNode node)
        {
            // Replaces the node's existing children with the formatted value.
            node.InnerXml = FormattedValue;
        }
    }
}

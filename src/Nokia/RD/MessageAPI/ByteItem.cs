/*
 * Unsigned byte array item that converts implicitly from Byte and Int32 values, reports a fixed
 * element name and writes its formatted value as the content of an XML node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Unsigned byte item
    /// </summary>
    [Serializable]
    public class ByteItem : NumberByte<ByteItem>, IToXml
    {
        /// <summary/>
        public ByteItem()
        { }

        /// <summary/>
        public ByteItem(Byte rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            get { return "Byte Element"; }
        }

        /// <summary/>
        public static implicit operator ByteItem(Byte value)
        {
            return new ByteItem(value);
        }

        /// <summary/>
        public static implicit operator ByteItem(Int32 value)
        {
            // In the default unchecked context the cast keeps only the low eight bits, so 300
            // becomes 44.
            return new ByteItem((Byte)value);
        }

        /// <summary>
        /// To xml -method
        /// </summary>
        /// <param name="node"></param>
        public override void ToXml(XmlNode node)
        {
            // Assigning InnerXml replaces any existing children of the node and parses the string
            // as markup.
            node.InnerXml = FormattedValue;
        }
    }
}

/*
 * Signed 16-bit array item that converts implicitly from Int16 and Int32, reports a fixed element
 * name and writes its formatted value into an XML node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Signed short item
    /// </summary>
    [Serializable]
    public class ShortItem : NumberInt16<ShortItem>, IToXml
    {
        /// <summary/>
        public ShortItem()
        { }

        /// <summary/>
        public ShortItem(Int16 rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            get { return "Short Element"; }
        }

        /// <summary/>
        public static implicit operator ShortItem(Int16 value)
        {
            return new ShortItem(value);
        }

        /// <summary/>
        public static implicit operator ShortItem(Int32 value)
        {
            // In the default unchecked context this keeps the low sixteen bits, so 40000 becomes
            // -25536.
            return new ShortItem((Int16)value);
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

/*
 * Signed byte array item that converts implicitly from SByte and Int32, reports a fixed element
 * name and writes its formatted value into an XML node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Signed byte item
    /// </summary>
    [Serializable]
    public class SByteItem : NumberSByte<SByteItem>, IToXml
    {
        /// <summary/>
        public SByteItem()
        { }

        /// <summary/>
        public SByteItem(SByte rawvalue)
            : base(rawvalue)
        { }


        /// <summary/>
        public override string Name
        {
            get { return "SByte Element"; }
        }

        /// <summary/>
        public static implicit operator SByteItem(SByte value)
        {
            return new SByteItem(value);
        }

        /// <summary/>
        public static implicit operator SByteItem(Int32 value)
        {
            // In the default unchecked context this keeps the low eight bits, so 200 becomes -56.
            return new SByteItem((SByte)value);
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

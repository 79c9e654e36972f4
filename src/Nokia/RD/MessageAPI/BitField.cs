using System;
using System.Xml;
using System.Collections.Generic;
using Nokia.RD.MessageAPI.Base.BinaryCodec;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    [Serializable]
    public abstract class BitField<NUMBER, TYPE, FLAG> : Number<NUMBER, TYPE> 
        where NUMBER : BitField<NUMBER, TYPE, FLAG>, new()
        where TYPE : struct /* numeric type */
        where FLAG : struct /* enum type */
    {
        /// <summary>
        /// Flags and the raw value are exclusive: setting one clears the other's assigned mark.
        /// </summary>
        private bool isFlagsAssigned = false;
        private Dictionary<FLAG, bool> flags = new Dictionary<FLAG, bool>();

        protected BitField()
            : base()
        {
        }

        protected BitField(TYPE value)
            : base(value)
        {
            // A raw value replaces any flags.
            isFlagsAssigned = false;
            flags.Clear();
        }

        protected BitField(FLAG flag)
            : base()
        {
            Set(flag, true);
        }

        protected BitField(FLAG[] flags)
            : base()
        {
            Set(flags, true);
        }

        /// <summary>
        /// Sets the flag state to the bit field structure
        /// </summary>
        /// <param name="flag">
        /// The flag to set
        /// </param>
        /// <param name="value">
        /// The flag's state to set
        /// </param>
        protected void Set(FLAG flag, bool value)
        {
            if (flags.ContainsKey(flag))
            {
                flags[flag] = value;
            }
            else
            {
                flags.Add(flag, value);
            }
            isFlagsAssigned = true;
            // Once a flag is set the raw value is no longer written to XML.
            isValueAssigned = false;
        }

        /// <summary>
        /// Set the value of a ValueType/BitField structure
        /// </summary>
        /// <param name="xml">
        /// A MessageXML/XmlContainer object based on XmlElement or XmlNode class.
        /// It should correspond to the definition</param>
        /// <param name="fieldName">
        /// The name of the member which will be set
        /// </param>
        /// <remarks>
        /// fieldName should be overriden in inherited classes for structures, 
        /// arrays, messages or if necessary</remarks>
        public override void SetValue(MessageXmlContainer xml, string fieldName)
        {
            foreach (String elem in xml.Flags(fieldName))
            {
                Set(elem);
            }
        }

        private void Set(String flagString)
        {
            // Enum.Parse is case-sensitive here and throws for a name not in FLAG.
            FLAG flag = (FLAG)Enum.Parse(typeof(FLAG), flagString);

            Set(flag, true);
        }

        protected void Set(FLAG[] flags, bool value)
        {
            foreach (FLAG flag in flags)
            {
                Set(flag, value);
            }
        }

        /// <summary>
        /// Checks whether a flag is set or not
        /// </summary>
        /// <param name="flag">The flag to check</param>
        /// <returns>The flag's set state</returns>
        protected bool IsSet(FLAG flag, bool value)
        {
            if (!isFlagsAssigned)
            {
                // With no flags assigned every check is false, even asking for a cleared flag.
                return false;
            }
            else if (flags.ContainsKey(flag))
            {
                
                return (flags[flag] == value);
            }
            // A flag never mentioned counts as cleared, so checking for false returns true.
            return !value;
        }

        protected bool IsSet(FLAG[] flags, bool value)
        {
            foreach (FLAG flag in flags)
            {
                if (!IsSet(flag, value))
                {
                    return false;
                }
            }
            // An empty array returns true.
            return true;
        }

        /// <summary>
        /// Sets the raw value of the bit field
        /// </summary>
        /// <param name="value">The new raw value</param>
        public override void SetValue(TYPE value)
        {
            base.SetValue(value);
            isFlagsAssigned = false;
        }

        /// <summary>
        /// Sets the flag of the bit field
        /// </summary>
        /// <param name="flag">The new flag</param>
        public void SetValue(FLAG flag)
        {
            // Clears the earlier flags so only the given flag stays set.
            flags.Clear();
            Set(flag, true);
        }

        /// <summary>
        /// Sets the flags of the bit field
        /// </summary>
        /// <param name="flags">The new flags</param>
        public void SetValue(FLAG[] flags)
        {
            this.flags.Clear();
            Set(flags, true);
        }

        /// <summary>
        /// Returns a string representation of the bit field value
        /// </summary>
        /// <returns>The string representing the value of this bit field</returns>
        public override string ToString()
        {
            if (isFlagsAssigned)
            {
                String val = "";
                // Dictionary order decides the order of names, e.g. "A | B"; cleared flags are
                // left out.
                foreach (KeyValuePair<FLAG, bool> flag in flags)
                {
                    if (flag.Value == true)
                    {
                        if (val.Length != 0)
                        {
                            val += " | ";
                        }
                        val += flag.Key.ToString();
                    }
                }
                return val;
            }
            return base.ToString();
        }



        /// <summary>
        /// Checks that the Value is correct, and then convert the value
        /// to XML presentation.
        /// </summary>
        /// <remarks>
        /// If isValueAssigned is false, then the value is empty and nothing
        /// nothing is added to the document.
        /// </remarks>
        /// <param name="node">The XML node to which this value is added</param>
        /// <param name="tagName">The XML node is named using this parameter</param>
        protected internal override void ToXml(XmlNode node, string tagName, bool addRawValue)
        {
            if (isValueAssigned || isFlagsAssigned)
            {
                XmlElement newXmlNode = this.CreateFieldXmlElement(node, tagName);

                // The raw value wins when both are marked; flags are only written when no raw
                // value is set.
                if (isValueAssigned)
                {
                    // append to xGramValue as a calculated value (no raw values)
                    newXmlNode.AppendChild(node.OwnerDocument.CreateTextNode(ToHexadecimal()));
                }
                else if(isFlagsAssigned)
                {
                    // append all flags listed in flags
                    foreach (KeyValuePair<FLAG, bool> flag in flags)
                    {
                        // Only flags set to true become Flag child elements.
                        if (flag.Value == true)
                        {
                            XmlElement xFlagElem = node.OwnerDocument.CreateElement("Flag");
                            newXmlNode.AppendChild(xFlagElem);
                            xFlagElem.AppendChild(node.OwnerDocument.CreateTextNode(flag.Key.ToString()));
                        }
                    }

                }
            }
        }

    }
}

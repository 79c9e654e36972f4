/*
 * Base for string-valued message fields that remembers whether a value was ever assigned and
 * writes an XML element only in that case. STRING is the concrete subclass, which lets the
 * implicit conversion from string create the right type.
 */
using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    [Serializable]
    public abstract class String<STRING> : IString, IField<string>, INamedElement
        where STRING : String<STRING>, new()
    {
        string value = null;
        /// <summary>
        /// Kept separate from value so that an explicitly assigned null or empty string still
        /// counts; ToXml skips only a field that was never set.
        /// </summary>
        bool isValueAssigned = false;

        protected String()
        {
        }

        protected String(string value)
        {
            SetValue(value);
        }

        public string Value
        {
            get
            {
                return value;
            }

            set
            {
                SetValue(value);
            }
        }

        public virtual void SetValue(MessageXmlContainer xml, string fieldName)
        {
            // Reads the named field from the container; whatever comes back, including null, marks
            // the field as assigned.
            string xmlValue = xml.Field(fieldName);
            SetValue(xmlValue);
        }

        public void SetValue(string value)
        {
            this.value = value;
            isValueAssigned = true;
        }

        public virtual void SetItemValue(MessageXmlContainer xml)
        {
            string value = xml.ItemText;
            SetValue(value);
        }

        /// <summary>
        /// Builds a STRING through its parameterless constructor, so "x" converts to, say, a
        /// ReceiverDeviceField holding "x".
        /// </summary>
        public static implicit operator String<STRING>(string value)
        {
            STRING instance = new STRING();
            instance.Value = value;
            return instance;
        }

        public static bool operator ==(String<STRING> left, string right)
        {
            return left.Value == right;
        }

        public static bool operator !=(String<STRING> left, string right)
        {
            return left.Value != right;
        }

        public abstract string Name{get;}

        protected XmlElement CreateXmlElement(XmlNode node, string tagName)
        {
            XmlElement element = null;
            if (tagName == null)
            {
                element = node.OwnerDocument.CreateElement("Field");
                XmlAttribute name = node.OwnerDocument.CreateAttribute("Name");
                name.Value = Name;
                element.Attributes.Append(name);
            }
            else
            {
                element = node.OwnerDocument.CreateElement(tagName);
            }
            node.AppendChild(element);
            return element;
        }

        public void ToXml(XmlNode node)
        {
            ToXml(node, null);
        }

        /// <summary>
        /// A null tagName writes &lt;Field Name="..."&gt;value&lt;/Field&gt; via CreateXmlElement,
        /// while a given tag writes &lt;tag&gt;value&lt;/tag&gt;.
        /// </summary>
        internal virtual void ToXml(XmlNode node, string tagName)
        {
            if (isValueAssigned)
            {
                CreateXmlElement(node, tagName).AppendChild(node.OwnerDocument.CreateTextNode(value));
            }
        }

    }
}

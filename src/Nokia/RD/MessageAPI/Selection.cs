/*
 * Abstract base for a field whose content is one of several alternatives. Subclasses choose an
 * IStructure, store it in SelectValue and render the choice through ChoiceXml. CreateXmlFields and
 * IsStructure forward to the chosen value, so SelectValue must be set before either is called.
 */
using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    [Serializable]
    public abstract class Selection : IStructure
    {
        private IStructure selectValue = null;

        #region Abstract methods
        public abstract void SetValue(MessageXmlContainer xml, IsiVersion version);

        public abstract string Name
        {
            get;
        }

        public abstract string ChoiceName
        {
            get;
        }

        protected abstract string CaseName
        {
            get;
        }

        public abstract void ChoiceXml(XmlNode node);

        #endregion

        protected IStructure SelectValue
        {
            get { return selectValue; }
            set { selectValue = value; }
        }

        #region IStructure Members

        /// <summary>
        /// Does nothing by default; subclasses that read item text override it.
        /// </summary>
        public virtual void SetItemValue(MessageXmlContainer xml)
        {
        }

        public virtual void CreateXmlFields(XmlNode node)
        {
            selectValue.CreateXmlFields(node);
        }

        /// <summary>
        /// Delegates to ChoiceXml rather than to the selected value.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            ChoiceXml(node);
        }

        public bool IsStructure
        {
            get { return selectValue.IsStructure; }
        }

        #endregion

        /// <summary>
        /// A null tag creates &lt;Field Name="..."&gt; from Name; otherwise the element is named by
        /// tagName. Either way it is appended to node, whose OwnerDocument must be non-null, so
        /// node cannot be an XmlDocument itself.
        /// </summary>
        protected XmlElement CreateFieldXmlElement(XmlNode node, string tagName)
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
    }
}

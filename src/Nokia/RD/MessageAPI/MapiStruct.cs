using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Generic structure container
    /// </summary>
    [Serializable]
    public abstract class MapiStruct<T> : INamedElement
        where T : IStructure,IToXml, new()
    {
        /// <summary>
        /// Created by the constructor, but the setter accepts null, and ToXml would then throw
        /// NullReferenceException.
        /// </summary>
        private T value;

        /// <summary>
        /// This needs to be overriden with a name for this structure
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Value
        /// </summary>
        public T Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Constructor, creates a default value
        /// </summary>
        protected MapiStruct()
        {
            // new T() guarantees a non-null value from the start.
            value = new T();
        }

        #region INamedElement Members

        /// <summary>
        /// Set value
        /// </summary>
        /// <param name="xml"></param>
        public virtual void SetValue(MessageXmlContainer xml)
        { }

        #endregion

        #region IToXml -method

        /// <summary>
        /// ToXml -method
        /// </summary>
        /// <param name="node"></param>

        public virtual void ToXml(XmlNode node)
        {
            // node must belong to a document. An XmlDocument passed itself has a null
            // OwnerDocument, so this line would throw.
            XmlElement structure = node.OwnerDocument.CreateElement("Structure");
            
            XmlAttribute nameAttribute = node.OwnerDocument.CreateAttribute("Name");
            // Set from the abstract Name, so every subclass must return a value.
            nameAttribute.Value = Name;
            structure.Attributes.Append(nameAttribute);

            // The fields are written before the element is attached. The element is appended last,
            // after it is complete.
            value.ToXml(structure);
            node.AppendChild(structure);
        }

        #endregion


        #region StructRef -method

        /// <summary>
        /// ToXml -method
        /// </summary>
        /// <param name="node"></param>

        protected void StructRefToXml(XmlNode node)
        {
            // Produces the same wrapper as ToXml, but fills it through CreateXmlFields on Value.
            XmlElement structure = node.OwnerDocument.CreateElement("Structure");

            XmlAttribute nameAttribute = node.OwnerDocument.CreateAttribute("Name");
            nameAttribute.Value = Name;
            structure.Attributes.Append(nameAttribute);

            // Goes through Value, so this has the same null hazard as ToXml.
            Value.CreateXmlFields(structure);
            node.AppendChild(structure);
        }

        #endregion


    }

}

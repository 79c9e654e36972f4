using System;
using System.Xml;
using Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Generic structure
    /// </summary>
    [Serializable]
    public abstract class Structure: IStructure, IToXml, IArrayStructure
    {
        /// <summary>
        /// Name of the structure
        /// </summary>        
        public abstract string StructureName { get; }

        /// <summary/>
        public abstract void CreateXmlFields(XmlNode node);

        /// <summary>
        /// Constructor
        /// </summary>
        public Structure()
        { }

        /// <summary>
        /// Constructor that takes a <see cref="MessageXmlContainer"/> to store metadata information.
        /// </summary>
        /// <param name="xml"></param>
        public Structure(MessageXmlContainer xml)
        { }

        #region IStructure Members

        /// <summary>
        /// Return true since structures are by default structures.
        /// </summary>
        public virtual bool IsStructure { get { return true; } }

        /// <summary>
        /// Set item value from xml container.
        /// </summary>
        /// <param name="xml"></param>
        public virtual void SetItemValue(MessageXmlContainer xml)
        { }

        /// <summary>
        /// Set value from xml container.
        /// </summary>
        /// <param name="xml"></param>
        public virtual void SetValue(StructXml xml)
        {
            // Uses default(IsiVersion) when the caller gives no version.
            SetValue(xml, default(IsiVersion));
        }

        /// <summary>
        /// Set value from message container, and use revision number to pick correct fields.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="version"></param>
        public virtual void SetValue(StructXml xml, IsiVersion version)
        { }

        #endregion


        #region IToXml -methods

        /// <summary>
        /// ToXml -method
        /// </summary>
        /// <param name="node"></param>
        public void ToXml(XmlNode node)
        {
            // The node passed in is filled directly. No wrapper element is created here, unlike
            // MapiStruct.ToXml.
            CreateXmlFields(node);
        }

        #endregion
    }
}

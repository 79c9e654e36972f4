using System;
using System.Linq;

namespace Nokia.RD.MessageAPI {
    /// <summary>
    /// Default to be used with messages that don't have submessages.
    /// </summary>
    [Serializable]
    public enum EmptySubmessageIds
    {
        /// <summary>
        /// Used for the messages that don't have test cases.
        /// </summary>
        None
    }

    /// <summary>
    /// COLD is 0 and WARM 1 through implicit numbering, so inserting or reordering members changes
    /// their numeric values.
    /// </summary>
    public enum ColdWarm
    {
        COLD = 0,
        WARM
    }

    /// <summary>
    /// ENABLED is 0 and DISABLED 1 through implicit numbering, so reordering the members swaps
    /// their numeric values.
    /// </summary>
    public enum EnabledDisabled
    {
        ENABLED = 0,
        DISABLED
    }

    /// <summary>
    /// Message to be implemented when structures are easier to decode when embedded into another message.
    /// The item uses the information in the given Xml and does not search from a class.
    /// </summary>
    public interface IArrayStructure
    {
        /// <summary>
        /// Set value to the embedded structure from MessageXmlContainer.
        /// </summary>
        /// <param name="xml"></param>
        void SetItemValue(MessageXml.MessageXmlContainer xml);

        /// <summary>
        /// Set value to the embedded structure from MessageXmlContainer.
        /// </summary>
        /// <param name="xml"></param>
        void SetValue(MessageXml.StructXml xml);

        /// <summary>
        /// Set value to the embedded structure from MessageXmlContainer.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="version">ISI-resource version</param>
        void SetValue(MessageXml.StructXml xml, IsiVersion version);
    }

    /// <summary>
    /// Definition of ISI message field.
    /// </summary>
    /// <typeparam name="TYPE"></typeparam>
    public interface IField<TYPE> :INamedElement
    {
        /// <summary>
        /// Value of the field.
        /// </summary>
        TYPE Value { get; set; }

        /// <summary>
        /// Sets the given value as the value for the field as a part of construction.
        /// </summary>
        /// <param name="value"></param>
        void SetValue(TYPE value);
    }

    /// <summary>
    /// An element with name.
    /// </summary>
    public interface INamedElement
    {
        /// <summary>
        /// Name of the element.
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// An interface that defines properties that an ISI message in general.
    /// </summary>
    internal interface IMessage
    {
        /// <summary>
        /// Returns xml document which represent this Isimessage.
        /// </summary>
        System.Xml.XmlDocument Xml { get;}
    }
}

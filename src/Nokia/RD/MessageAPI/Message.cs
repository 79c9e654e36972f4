using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Generic message
    /// </summary>
    [Serializable]
    public abstract class Message : IMessage
    {
        /// <summary>
        /// Xml representation of the object
        /// </summary>
        public abstract XmlDocument Xml { get; }

        /// <summary/>
        protected virtual void CreateXmlFields(XmlNode node)
        { }
    }

    /// <summary>
    /// Generic message with subblock fields
    /// </summary>
    [Serializable]
    public abstract class MessageWithSubblocks<SUBBLOCKS> : Message, ISubblockContainer<SUBBLOCKS>
        where SUBBLOCKS : ISubblocks, new()
    {
        /// <summary>
        /// Field to read and write subblocks in the message
        /// </summary>
        public SUBBLOCKS Subblocks { get { return subblocks.Subblocks; } }

        /// <summary>
        /// Every message instance owns its own container, which is created once per instance.
        /// Subblocks returns the contents of that container.
        /// </summary>
        private SubblockContainer<SUBBLOCKS> subblocks = new SubblockContainer<SUBBLOCKS>();

    }
}

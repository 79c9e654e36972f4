using System;
using System.Xml;
using Nokia.RD.MessageAPI;

namespace Nokia.RD.MessageAPI.MessageXml
{
    /// <summary>
    /// ISI message level message
    /// </summary>
    [Serializable]
    public class MessageXmlIsiMessage : MessageXmlContainer
    {
        /// <summary>
        /// Internal constructor, so only this assembly builds these from an XmlElement.
        /// </summary>
        internal MessageXmlIsiMessage(XmlElement xmlElement)
            : base(xmlElement)
        { }


        /// <summary>
        /// Function, i.e. Function.REQ...
        /// </summary>
        public string Function
        {
            get
            {
                // Function is read as an attribute of the message, while every other property here
                // is read as a special field.
                return GetMessageAttribute("Function");
            }
        }

        /// <summary>
        /// Media
        /// </summary>
        public string Media
        {
            get
            {
                // Every property below returns the raw text of the named special field. None of
                // them converts it to a number.
                return GetSpecialField("Media");
            }
        }

        /// <summary>
        /// Receiver device, specified in
        /// <see cref="ReceiverDevice"/>.
        /// </summary>
        public string ReceiverDevice
        {
            get
            {
                return GetSpecialField("ReceiverDevice");
            }
        }

        /// <summary>
        /// Sender device, specified in
        /// <see cref="SenderDevice"/>.
        /// </summary>
        public string SenderDevice
        {
            get
            {
                return GetSpecialField("SenderDevice");
            }
        }

        /// <summary>
        /// Resource i.e. Resource.MTC, specified in
        /// <see cref="Resource"/>.
        /// </summary>
        public string Resource
        {
            get
            {
                return GetSpecialField("Resource");
            }
        }

        /// <summary>
        /// Length (redundant since all formatting is done with ToXml that will check the length itself)
        /// </summary>
        public string Length
        {
            get
            {
                // Only the raw text is returned. The length is not checked against the message
                // contents here.
                return GetSpecialField("Length");
            }
        }

        /// <summary>
        /// ReceiverObject, specified in
        /// <see cref="ReceiverObject"/>.
        /// </summary>
        public string ReceiverObject
        {
            get
            {
                return GetSpecialField("ReceiverObject");
            }
        }

        /// <summary>
        /// SenderObject, specified in
        /// <see cref="SenderObject"/>.
        /// </summary>
        public string SenderObject
        {
            get
            {
                return GetSpecialField("SenderObject");
            }
        }

        /// <summary>
        /// Transaction ID, specified in
        /// <see cref="TransactionId"/>.
        /// </summary>
        public string TransactionId
        {
            get
            {
                return GetSpecialField("TransactionId");
            }
        }



        /// <summary>
        /// Message ID, specified in
        /// <see cref="MessageId"/>.
        /// </summary>
        public string MessageId
        {
            get
            {
                return GetSpecialField("MessageId");
            }
        }

        /// <summary>
        /// Resource ID, specified in
        /// <see cref="ResourceId"/>.
        /// </summary>
        public string ResourceId
        {
            get
            {
                // PhonetMessage checks this together with PrivateId, and skips its resource
                // comparison when either is non-empty.
                return GetSpecialField("ResourceId");
            }
        }

        /// <summary>
        /// Submessage ID, specified in
        /// <see cref="SubmessageId"/>.
        /// </summary>
        public string SubmessageId
        {
            get
            {
                return GetSpecialField("SubmessageId");
            }
        }

        /// <summary>
        /// Private ID, specified in
        /// <see cref="PrivateId"/>.
        /// </summary>
        public string PrivateId
        {
            get
            {
                return GetSpecialField("PrivateId");
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using MessageXml = Nokia.RD.MessageAPI.MessageXml;

namespace Nokia.RD.MessageAPI {

    /// <summary>
    /// Message holding only the XML data.
	/// This allows examination of the XML data in ISIMessage if it is not implemented
	/// by message API or if there has been a error.
    /// </summary>
    [Serializable()]
    public class XmlOnlyMessage : Message, ISerializable
    {
        /// <summary>
        /// Neither field is serialized. GetObjectData writes only the document text, and the
        /// serialization constructor rebuilds both fields from it.
        /// </summary>
        [NonSerialized()]
        private MessageXml.MessageXmlIsiMessage msgXml;
        [NonSerialized()]
        private XmlDocument xmlDoc;
        /// <summary>
        /// Returns the held document itself, not a copy.
        /// </summary>
        public override XmlDocument Xml
        {
            get
            {
                return xmlDoc;
            }
        }

        /// <summary>
        /// Unlike XmlMessage.String2XmlDoc, XmlException is not caught here, so malformed text
        /// makes the constructor throw.
        /// </summary>
        private XmlDocument String2XmlDoc(string xmlString) {
            XmlReaderSettings settings = new XmlReaderSettings();

            settings.CheckCharacters = true;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.ValidationFlags = XmlSchemaValidationFlags.None; //since .net 4.0 this must be explicitly disabled. Don't use XsdValidationFlags
            settings.ValidationType = System.Xml.ValidationType.None;

            XmlReader reader = XmlReader.Create(new StringReader(xmlString), settings);

            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            return doc;
        }

        /// <summary>
        /// Basic constructor..
        /// </summary>
        /// <param name="xmlString"></param>
        public XmlOnlyMessage(string xmlString)
        {
            // Leaves msgXml null. The properties that read msgXml are only usable on instances
            // made by the overload taking a MessageXmlIsiMessage or by deserialization.
            xmlDoc = String2XmlDoc(xmlString);
        }

        /// <summary>
        /// Protected constructor. Invoked by deserializator.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected XmlOnlyMessage(SerializationInfo info, StreamingContext context)
        {
            string xmlString = info.GetString("xmlString");
            xmlDoc = String2XmlDoc(xmlString);
            // Decoded with ignoreDecodeErrors false, so a message that first decoded only with
            // errors ignored may throw while being deserialized.
            msgXml = MessageXml.Loader.MessageXmlIsiMessageFactory(xmlString, false);
        }

        /// <summary>
        /// Basic private constructor
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="xmlMessage"></param>
        internal XmlOnlyMessage(MessageXml.MessageXmlIsiMessage xml, string xmlMessage)
            : this(xmlMessage)
        {
            // Set after the chained constructor has parsed the string into xmlDoc.
            msgXml = xml;
        }

        /// <summary>
        /// Function code of the received message.
        /// </summary>
        public string Function
        {
            get { return msgXml.Function; }
        }

        /// <summary>
        /// Phonet media of the sender of the message.
        /// </summary>
        public string Media
        {
            get { return msgXml.Media; }
        }

        /// <summary>
        /// Phonet device id of the receiver of the message.
        /// </summary>
        public string ReceiverDevice
        {
            get { return msgXml.ReceiverDevice; }
        }

        /// <summary>
        /// Phonet device id of the sender of the message.
        /// </summary>
        public string SenderDevice
        {
            get { return msgXml.SenderDevice; }
        }

        /// <summary>
        /// Phonet resource of the sender of the message.
        /// </summary>
        public string Resource
        {
            get { return msgXml.Resource; }
        }

        /// <summary>
        /// Length of the received message.
        /// </summary>
        public string Length
        {
            get { return msgXml.Length; }
        }

        /// <summary>
        /// Phonet object id of the receiver of the message.
        /// </summary>
        public string ReceiverObject
        {
            get { return msgXml.ReceiverObject; }
        }

        /// <summary>
        /// Phonet object id of the sender of the message.
        /// </summary>
        public string SenderObject
        {
            get { return msgXml.SenderObject; }
        }

        /// <summary>
        /// Transaction identifier of the received message.
        /// </summary>
        public string TransactionId
        {
            get { return msgXml.TransactionId; }
        }

        /// <summary>
        /// Identifies the message to be received.
        /// </summary>
        public string MessageId
        {
            get { return msgXml.MessageId; }
        }

        /// <summary>
        /// Name of the resource field.
        /// </summary>
        public string ResourceId
        {
            get
            {
                return msgXml.ResourceId;
            }
        }

        /// <summary>
        /// Name of the submessage Id field.
        /// </summary>
        public string SubmessageId
        {
            get { return msgXml.SubmessageId; }
        }

        /// <summary>
        /// Contains possibly API-level error in the construction of this message.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Contains possible API-level exception caught during the construction of this message.
        /// </summary>
        public Exception Ex { get; set; }

        /// <summary>
        /// Fields with a given field name.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public List<string> Fields(string fieldName)
        {
            return msgXml.Fields(fieldName);
        }

        /// <summary>
        /// Defines how to serialize this class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The whole document text, parsed again by the protected constructor.
            info.AddValue("xmlString", xmlDoc.OuterXml);
        }
    }
}

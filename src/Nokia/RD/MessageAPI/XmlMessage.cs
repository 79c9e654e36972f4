using System;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;
using System.Xml.Schema;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Wrapper for XmlMessage. Defines an interface to read particular fields from XmlMessage.
    /// </summary>
    [Serializable()]
    public class XmlMessage : ISerializable
    {
        /// <summary>
        /// Never null after construction. Every constructor either assigns it or throws.
        /// </summary>
        private XmlDocument messageXml;

        /// <summary>
        /// Protected constructor. Invoked by deserializator.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public XmlMessage(SerializationInfo info, StreamingContext context)
            : this(info.GetString("Message"))
        {
        }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="msg"></param>
        public XmlMessage(XmlOnlyMessage msg)
        {
            if (msg == null) throw new ArgumentNullException("msg");
            // Shares the document that msg.Xml returns rather than copying it, so edits through
            // Message are visible in msg.
            messageXml = msg.Xml;
        }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="doc"></param>
        public XmlMessage(XmlDocument doc)
        {
            if (doc == null) throw new ArgumentNullException("doc");
            messageXml = doc;
        }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="xml"></param>
        public XmlMessage(string xml)
        {
            // An empty string is also reported as ArgumentNullException.
            if (string.IsNullOrEmpty(xml)) throw new ArgumentNullException("xml");
            messageXml = String2XmlDoc(xml);
            // String2XmlDoc returns null instead of throwing for malformed XML, and that null
            // becomes ArgumentException here.
            if (messageXml == null) throw new ArgumentException("Wrong xml string");
        }

        private XmlDocument String2XmlDoc(string xmlString)
        {
            try
            {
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
            catch (XmlException)
            { //if the xml string can't be turned into XML document then null is returned
                return null;
            }
        }


        /// <summary>
        /// Defines equivalent to the following xpath expression.
        /// //ISIMessage/Attribute[@Name='attributeName']
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public XmlNode GetMessageAttribute(string attributeName)
        {
            // Reads an XML attribute of the root element, not an Attribute child element. Returns
            // null when it is absent.
            return messageXml.DocumentElement.Attributes[attributeName];
        }

        /// <summary>
        /// Defines equivalent to the following xpath expression.
        /// //ISIMessage/tagName
        /// </summary>
        /// <param name="tagName"></param>
        public XmlNode GetSpecialField(string tagName)
        {
            // tagName goes into the XPath unescaped and must be a valid node test. Returns the
            // first match in document order at any depth.
            return messageXml.SelectSingleNode("descendant::" + tagName);
        }

        /// <summary>
        /// Defines equivalent to the following xpath expression.
        /// //ISIMessage/Field[@Name='fieldName']
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public XmlNode Field(string fieldName)
        {
            // fieldName is inserted between apostrophes unescaped, so a name containing one makes
            // the expression invalid and SelectSingleNode throws. The first match at any depth
            // wins, including inside structures and subblocks.
            return messageXml.SelectSingleNode("descendant::Field[@Name='" + fieldName + "']");
        }

        /// <summary>
        /// This function provides raw values of fields that need to have a special encoding that is not defined
        /// in ISI-messagedefs or where values bigger than certain limit cannot be saved to Xml as values.
        /// </summary>
        /// <param name="fieldName"></param>
        public string FieldRawValue(string fieldName)
        {
            XmlNode field = messageXml.SelectSingleNode("descendant::Field[@Name='" + fieldName + "']");
            if (field != null)
            {
                // Precedence: a RawValue descendant, then a leading text node, then the field's
                // whole InnerText with all child text joined.
                XmlNode rawValueNode = field.SelectSingleNode("descendant::RawValue");

                if (rawValueNode != null)
                {
                    return rawValueNode.InnerText;
                }
                else if (field.FirstChild != null && field.FirstChild.NodeType == XmlNodeType.Text)
                {
                    return field.FirstChild.Value;
                }
                else
                    return field.InnerText;
            }
            // Null when no field has that name.
            return null;
        }

        /// <summary>
        /// Defines equivalent to the following xpath expression.
        /// //ISIMessage/Structure[@Name=structName]
        /// </summary>
        /// <param name="structName"></param>
        /// <returns></returns>
        public XmlNode StructItem(string structName)
        {
            return messageXml.SelectSingleNode("descendant::Structure[@Name='" + structName + "']");
        }


        /// <summary>
        /// Defines equivalent to the following xpath expression.
        /// //ISIMessage/Subblock[@Name=subblockName]
        /// </summary>
        /// <param name="subblockName"></param>
        /// <returns></returns>
        public XmlNode SubblockItem(string subblockName)
        {
            return messageXml.SelectSingleNode("descendant::Subblock[@Name='" + subblockName + "']");
        }

        /// <summary>
        /// Defines equivalent to the following xpath expression.
        /// //ISIMessage/Array[@Name=arrayName]
        /// </summary>
        /// <param name="arrayName"></param>
        /// <returns></returns>
        public XmlNode ArrayItem(string arrayName)
        {
            return messageXml.SelectSingleNode("descendant::Array[@Name='" + arrayName + "']");
        }

        /// <summary>
        /// Xml document representation.
        /// </summary>
        public XmlDocument Message
        {
            get { return messageXml; }
        }

        /// <summary>
        /// Converts XmlMessage to XmlOnlyMessage
        /// </summary>
        public XmlOnlyMessage XmlOnlyMessage
        {
            get
            {
                // Builds a separate message from the current text. Later edits to either side are
                // not shared.
                return new XmlOnlyMessage(messageXml.OuterXml);
            }
        }

        /// <summary>
        /// Defines how to serializate this class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Written under the key "Message", which the serialization constructor reads and
            // re-parses.
            info.AddValue("Message", messageXml.InnerXml);
        }
    }
}

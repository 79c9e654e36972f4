/*
 * Wraps a message given as XML text. The constructor parses the string once into an XmlDocument
 * that Xml then returns, dropping whitespace and comments and doing no schema validation.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace Nokia.RD.MessageAPI.Phonet
{
    /// <summary>
    /// Message to be constructed from a XML string.
    /// </summary>
    public class TraceMessage : Message
    {
        private XmlDocument xmlDoc;
        public TraceMessage(String xmlString)
        {
            xmlDoc = String2XmlDoc(xmlString);
        }

        public override XmlDocument Xml
        {
            get { return xmlDoc; }
        }

        private XmlDocument String2XmlDoc(String xmlString)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CheckCharacters = true;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.ValidationFlags = XmlSchemaValidationFlags.None;
            settings.ValidationType = ValidationType.None;

            // Malformed input makes XmlDocument.Load throw an XmlException, so the constructor
            // fails instead of keeping a partly loaded document.
            XmlReader xmlRead = XmlReader.Create(new StringReader(xmlString), settings);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlRead);

            return xmlDoc;
        }

        /// <summary>
        /// Returns this same instance rather than any nested message.
        /// </summary>
        public Message InnerMessage
        {
            get { return (this); }
        }
    }
}

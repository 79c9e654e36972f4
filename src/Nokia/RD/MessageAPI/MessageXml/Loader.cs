/*
 * Parses MessageXml strings into MessageXml objects and checks them against an XSD embedded in the
 * assembly. A single lazily created Loader holds XmlReaderSettings, built once in its constructor
 * from that schema, and every static factory method goes through it. The fragment factories wrap
 * their input in a MessageXml root before parsing and return its XmlIsiMessage part.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;

namespace Nokia.RD.MessageAPI.MessageXml
{
    /// <summary>
    /// Loader which uses a singleton pattern to provide static like interface 
    /// to fetch Message PHONET xml strings.
    /// </summary>
    public class Loader
    {
        private static Loader Singleton
        {
            get
            {
                // The Loader is created on first use, which is also when the embedded schema is
                // loaded, so a missing resource makes this first call throw.
                if (singleton == null)
                {
                    singleton = new Loader();
                }

                return singleton;
            }
        }

        XmlReaderSettings readerSettings = null;

        private Loader() // Don't let instantiation
        {
            InitXmlReaderSettings();
        }

        #region Loading Message xml methods
        private MessageXml LoadXmlString(string xmlString, bool ignoreErrors)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the string are not
            // fetched.
            xmlDocument.XmlResolver = null;

            ignoreErrors = true;

            if (ignoreErrors)
            {
                // Parses with XmlDocument's defaults, without the schema reader settings.
                xmlDocument.Load(new StringReader(xmlString));
            }
            else
            {
                XmlReader reader = XmlReader.Create(new StringReader(xmlString), readerSettings);
                xmlDocument.Load(reader);
            }

            MessageXml messageXml = new MessageXml(xmlDocument);

            return messageXml;
        }

        /// <summary>
        /// Runs a validating reader over the whole string; the loop body is empty because reading
        /// to the end is what triggers the schema checks. Any failure, including malformed XML,
        /// becomes an XmlException that carries only the original message.
        /// </summary>
        public void ValidateString(string xmlString)
        {
            XmlReader reader = null;

            try
            {
                reader = XmlReader.Create(new StringReader(xmlString), readerSettings);

                while (reader.Read()) ;

                reader.Close();
            }
            catch (Exception e)
            {
                throw new XmlException("Xml does not follow the MessageXml schema: " + e.Message);
            }
            finally
            {
                reader = null;
            }
        }

        public static MessageXml MessageXmlFactory(string xmlString, bool ignoreErrors)
        {
            return Singleton.LoadXmlString(xmlString, ignoreErrors);
        }

        /// <summary>
        /// Normal MessageXml factory without ignore sync problems false
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static MessageXml MessageXmlFactory(string xmlString)
        {
            return Singleton.LoadXmlString(xmlString, false);
        }

        public static MessageXmlIsiMessage MessageXmlIsiMessageFactory(string xmlString)
        {
            return MessageXmlIsiMessageFactory(xmlString, false);
        }

        public static MessageXmlIsiMessage MessageXmlIsiMessageFactory(string xmlString, bool ignoreErrors)
        {
            // For example, "<IsiMessage .../>" is parsed as "<MessageXml><IsiMessage
            // .../></MessageXml>", so the input must be a fragment without an XML declaration.
            MessageXml xml = MessageXmlFactory(AddRootElement(xmlString), ignoreErrors);
            return xml.XmlIsiMessage;
        }

        private static string AddRootElement(string xmlString)
        {
            return "<MessageXml>" + xmlString + "</MessageXml>";
        }
        #endregion

        #region Help methods
        private static Stream CreateStreamFromEmbeddedResource(string embeddedResourceName)
        {
            // Looks in the assembly of the method that called this one, so the named resource must
            // be embedded there.
            Assembly callerAssembly = Assembly.GetCallingAssembly();

            if (callerAssembly == null)
            {
                throw new ApplicationException("Failed to get the calling assembly");
            }

            if (embeddedResourceName == null)
            {
                throw new ArgumentNullException("embeddedResourceName");
            }

            System.IO.Stream stream = callerAssembly.GetManifestResourceStream(embeddedResourceName);

            // GetManifestResourceStream returns null for an unknown name; that case becomes an
            // ApplicationException naming the resource and the assembly.
            if (stream == null)
            {
                throw new ApplicationException("Failed to retrieve the " + embeddedResourceName + " embedded resource.  Please verify this embedded resource exists in the " + callerAssembly.FullName + " assembly.");
            }

            return stream;
        }

        #endregion

        #region Private methods
        private void InitXmlReaderSettings()
        {
            /*
             * Available since .NET Framework version 2.0
             */
            readerSettings = new XmlReaderSettings();
            readerSettings.CheckCharacters = true;
            readerSettings.IgnoreWhitespace = true;
            readerSettings.IgnoreComments = true;
            // Schema warnings are reported as well as errors.
            readerSettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
            readerSettings.ValidationType = ValidationType.Schema;

            /*
             * Get the XmlSchema from the embedded resource
             */
            using (XmlReader reader = XmlReader.Create(CreateStreamFromEmbeddedResource("Nokia.RD.MessageAPI.MessageXml.MessageXml.xsd")))
            {
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                // An empty target namespace makes the schema apply to elements that have no
                // namespace.
                schemaSet.Add("", reader);
                readerSettings.Schemas = schemaSet;
            }
        }
        #endregion

        static Loader singleton = null;
    }
}

/*
 * Locates the ISI message element inside an XML document and wraps it as a MessageXmlIsiMessage.
 * The constructor tries trace layouts first, then the MessageXml container layouts, and throws
 * ArgumentException if neither finds a node.
 */
using System;
using System.Xml;

namespace Nokia.RD.MessageAPI.MessageXml {
	public class MessageXml {

		MessageXmlIsiMessage xmlIsiMessage;

		internal MessageXml(XmlDocument document) {
			
			if (document == null)
				throw new ArgumentNullException("document");

			// Trace paths start with // and so match anywhere in the document. Because they are
			// tried before the rooted MessageXml paths, a trace node wins when both are present.
			XmlNode isiMessage = IsiNodeInTrace(document);
			if (isiMessage == null)
			{
				isiMessage = IsiMsgNode(document);
			}

			if (isiMessage == null)
				throw new ArgumentException("The specified document does not have (Private)IsiMessage node.", "document");
			
			xmlIsiMessage = new MessageXmlIsiMessage(isiMessage as XmlElement);

		}

	    private XmlNode IsiNodeInTrace(XmlDocument doc)
	    {
	        {
	            // Paths are tried in order and the first match wins; at each location a plain
	            // IsiMessage is preferred over a PrivateIsiMessage.
	            XmlNode node = doc.SelectSingleNode("//MasterTrace/McuTrace/IsiMessage");
	            if (node != null) return node;
	        }
	        {
	            XmlNode node = doc.SelectSingleNode("//MasterTrace/McuTrace/PrivateIsiMessage");
	            if (node != null) return node;
	        }
	        {
	            XmlNode node = doc.SelectSingleNode("//Subblock/McuTrace/IsiMessage");
	            if (node != null) return node;
	        }
	        {
	            XmlNode node = doc.SelectSingleNode("//Subblock/McuTrace/PrivateIsiMessage");
	            if (node != null) return node;
	        }
	        return null;
	    }
        private XmlNode IsiMsgNode(XmlDocument document)
        {
            {
                // The nested MasterTrace forms are checked first, because /MessageXml/IsiMessage
                // would also match the outer wrapper of a nested form.
                XmlNode node = document.SelectSingleNode("/MessageXml/IsiMessage/MasterTrace/IsiMessage");
                if (node != null) return node;
            }
            {
                XmlNode node = document.SelectSingleNode("/MessageXml/IsiMessage/MasterTrace/PrivateIsiMessage");
                if (node != null) return node;
            }
            {
                XmlNode node = document.SelectSingleNode("/MessageXml/IsiMessage");
                if (node != null) return node;
            }
            {
                XmlNode node = document.SelectSingleNode("/MessageXml/PrivateIsiMessage");
                if (node != null) return node;
            }
            return null;
        }


		public MessageXmlIsiMessage XmlIsiMessage {

			get { return xmlIsiMessage; }
		}
	}
}

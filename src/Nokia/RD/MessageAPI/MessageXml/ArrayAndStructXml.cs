/*
 * Thin wrappers over message XML elements. ArrayXml builds its item list once, in its constructor,
 * from the container's Items, so Count and Elements describe the element as it was then.
 */
using System.Xml;
using System.Collections.Generic;
using Nokia.RD.MessageAPI.Base;

namespace Nokia.RD.MessageAPI.MessageXml
{
    public class ArrayItemXml : MessageXmlContainer
    {
        public ArrayItemXml(XmlElement xmlElement)
            : base(xmlElement)
        {
        }
    }

	public class ArrayXml : MessageXmlContainer
	{
        private readonly List<ArrayItemXml> arrayItems;

        internal ArrayXml(XmlElement xmlElement)
            : base(xmlElement)
        {
            arrayItems = new List<ArrayItemXml>();

            foreach (XmlNode node in Items)
            {
                XmlElement element = node as XmlElement;
                // Child nodes that are not elements, such as text or comments, are skipped, so
                // Count can be lower than the number of child nodes.
                if (element != null)
                {
                    arrayItems.Add(new ArrayItemXml(element));
                }
            }
        }

        public int Count
        {
            get { return arrayItems.Count; }
        }

        public List<ArrayItemXml> Elements
        {
            get { return arrayItems; }
        }
	}

	public class StructXml : MessageXmlContainer
	{
		internal StructXml(XmlElement xmlElement)
			: base(xmlElement)
		{
		}
	}
}

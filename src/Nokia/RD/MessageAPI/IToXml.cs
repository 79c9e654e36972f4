using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Interface for getting the xml from an object and subobjects based on the current values.
    /// </summary>
    public interface IToXml
    {
        /// <summary>
        /// Generates an xml node for the object.
        /// </summary>
        /// <param name="node">Xml node to contain the object.</param>
        void ToXml(XmlNode node);
    }
}

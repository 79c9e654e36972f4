using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Interface for structures that are subblocks
    /// </summary>
    public interface ISubblock
    {
        /// <summary>
        /// Print out the contents of the subblock as xml.
        /// </summary>
        /// <param name="xml">Parent xml node for the fields.</param>
        void ToSubblockXml(XmlNode xml);
    }
}

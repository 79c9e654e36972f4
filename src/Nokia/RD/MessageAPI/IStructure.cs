using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Interface for checking whether or not an object is (a descendant of e.g.) a structure.
    /// And for creating xml fields.
    /// </summary>
    public interface IStructure
    {
        /// <summary>
        /// Gets whether or not the object is or is derived from a structure.
        /// </summary>
        /// <value>True if the object is on the inheritance tree for a structure.</value>
        bool IsStructure { get; }


        /// <summary>
        /// Creates the child fields.  This allows generic algorithms to create the child fields
        /// independently of specific messages or structure types.
        /// </summary>
        /// <param name="node">Parent node to add the child nodes to.</param>
        void CreateXmlFields(XmlNode node);
   }
}

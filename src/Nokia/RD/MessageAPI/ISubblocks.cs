using System;
using System.Collections.Generic;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Interface for accessing the contents of a collection of subblock objects in a message.
    /// </summary>
    public interface ISubblocks : IEnumerable<ISubblock>
    {
        /// <summary>
        /// Counts only the subblocks of the given type, so a type with no entries gives zero.
        /// </summary>
        int GetCount(Type type);

        /// <summary>
        /// Index counts within the subblocks of that type only, not across the whole collection.
        /// </summary>
        ISubblock Get(Type type, int index);

        void ToXml(XmlNode node);
    }
}

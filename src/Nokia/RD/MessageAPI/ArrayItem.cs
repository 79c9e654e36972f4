using System;
using System.Xml;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Generic item in a variable length array &lt;array extensibilityMode="none" name="Test Array" size="unlimited"&gt;&lt;item size="8"&gt;&lt;ref type="byte"/&gt;&lt;/item&gt;&lt;/array&gt;
    /// </summary>
    [Serializable]
    public abstract class ArrayItem : IArrayItem
    {
        /// <summary/>
        internal abstract void ToXml(XmlNode node);
    }
}

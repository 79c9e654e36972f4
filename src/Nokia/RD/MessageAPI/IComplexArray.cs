using System.Collections.Generic;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// A named, variable length array of complex items.
    /// </summary>
    public interface IComplexArray<ITEM> : IList<ITEM>, INamedElement
        where ITEM : IArrayItem, new()
    {
    }
}

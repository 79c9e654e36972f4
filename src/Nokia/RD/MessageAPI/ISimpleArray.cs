using System.Collections.Generic;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// A named, variable length array of fields of the basic type TYPE.
    /// </summary>
    public interface ISimpleArray<FIELD, TYPE> : IList<FIELD>, INamedElement
        where FIELD : IField<TYPE>, new()
    {
    }
}

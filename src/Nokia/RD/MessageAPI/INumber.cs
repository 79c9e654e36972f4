namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// A number field of a message: a named field holding a value of the basic type TYPE.
    /// </summary>
    public interface INumber<TYPE> : IField<TYPE>
        where TYPE : struct
    {
    }
}

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Marks a string field of a message.
    /// </summary>
    public interface IString : IField<string>
    {
    }
}

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Marks an item of a complex array.
    /// </summary>
    public interface IArrayItem
    {
    }
}

namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// A connection to one device; the Chi classes keep one shared instance per connection id.
    /// </summary>
    public interface IChiConnection
    {
        /// <summary>
        /// Gets the id that tells this connection apart from the others.
        /// </summary>
        string GetConnectionId();
    }
}

namespace Nokia.Murzim.Connectivity
{
    /// <summary>
    /// A connection to one Murzim device; the libraries share their resources per connection id.
    /// </summary>
    public interface IMurzimConnection
    {
        /// <summary>
        /// Gives the id that tells this connection apart from the others.
        /// </summary>
        /// <returns>The connection id.</returns>
        string GetConnectionId();
    }
}

namespace Nokia.CareSuite.PlugIns.Policy
{
    /// <summary>
    /// Decides what the product views may show.
    /// </summary>
    public interface IDisplayPolicy
    {
        /// <summary>
        /// Tells whether the product info views show the warning column and the rows whose read
        /// failed.
        /// </summary>
        /// <returns>True when failed rows and their warning column are shown.</returns>
        bool CanProductInfoShowsWarningColumn();
    }
}

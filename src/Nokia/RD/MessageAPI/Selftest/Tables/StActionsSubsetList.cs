using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Defines how the received Selftest Ids are to be interpret.
    /// </summary>
    [Serializable]
    public enum StActionsSubsetList
    {
        /// <summary>
        /// Subset of StActionsList without ST_CARE_TESTS; values must keep matching it.
        /// </summary>
        ST_LISTED_TESTS = 0x00,
        ST_ALL_POSSIBLE_TESTS = 0x03
    }
}
#pragma warning restore 1591

using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Defines how the received Selftest Ids are to be interpret.
    /// </summary>
    [Serializable]
    public enum StTestTypes
    {
        /// <summary>
        /// 0x00 means only the supplied ids are used; the other values select a whole group
        /// instead.
        /// </summary>
        ST_LISTED_TESTS = 0x00,
        ST_STARTUP_TESTS = 0x01,
        ST_RUNTIME_TESTS = 0x02,
        ST_ALL_POSSIBLE_TESTS = 0x03,
        ST_BACKGROUND_TESTS = 0x04,
        ST_CARE_TESTS = 0x80
    }
}
#pragma warning restore 1591

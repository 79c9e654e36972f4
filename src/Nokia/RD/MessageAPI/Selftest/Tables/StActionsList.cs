using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Defines how the received Selftest Ids are to be interpret.
    /// </summary>
    [Serializable]
    public enum StActionsList
    {
        ST_LISTED_TESTS = 0x00,
        /// <summary>
        /// 0x01 and 0x02 are skipped so values stay equal to StTestTypes.
        /// </summary>
        ST_ALL_POSSIBLE_TESTS = 0x03,
        /// <summary>
        /// Same value as StTestTypes.ST_CARE_TESTS.
        /// </summary>
        ST_CARE_TESTS = 0x80
    }
}
#pragma warning restore 1591

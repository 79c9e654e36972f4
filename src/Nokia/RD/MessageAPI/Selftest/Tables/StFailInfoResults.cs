using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Fail infos of the self-test result.
    /// </summary>
    [Serializable]
    public enum StFailInfoResults
    {
        /// <summary>
        /// Subset of StFailInfo; members are out of order but values must match it.
        /// </summary>
        ST_OK = 0x00,
        ST_MINOR = 0x0A,
        ST_SEVERE = 0x0B,
        ST_FATAL = 0x0C,
        ST_FAIL = 0x01,
        ST_BUSY = 0x02
    }
}
#pragma warning restore 1591

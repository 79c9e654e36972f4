/*
 * Codes self-test fail infos from 0x00 to 0x0D with no gaps. StResults repeats every value here
 * and adds 0x0E, while StFailInfoResults keeps only six of them.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Fail infos of the self-test result.
    /// </summary>
    [Serializable]
    public enum StFailInfo
    {
        ST_OK = 0x00,
        ST_FAIL = 0x01,
        ST_BUSY = 0x02,
        ST_NOT_EXECUTED = 0x03,
        ST_NOT_SUPPORTED = 0x04,
        ST_SHORT_CIRCUIT = 0x05,
        ST_NO_SIGNAL = 0x06,
        ST_NO_POWER = 0x07,
        ST_WRONG_OR_MISSING_ID = 0x08,
        ST_NO_SIM = 0x09,
        ST_MINOR = 0x0A,
        ST_SEVERE = 0x0B,
        ST_FATAL = 0x0C,
        ST_TIMEOUT = 0x0D
    }
}
#pragma warning restore 1591

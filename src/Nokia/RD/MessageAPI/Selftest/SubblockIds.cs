/*
 * Numbers the subblock types carried in self-test messages. Values are declared out of order and
 * skip some numbers: 0x07 comes after 0x08, and 0x04 to 0x06 and 0x09 are absent.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest
{
    [Serializable]
    public enum SubblockIds
    {
        ST_SB_SELFTEST_LIST = 0x00,
        ST_SB_SELFTEST_RESULT = 0x01,
        ST_SB_SELFTEST_NAME = 0x02,
        ST_SB_SELFTEST_DETAILED_RESULTS = 0x03,
        ST_SB_DETAILED_RESULT = 0x08,
        ST_SB_SELFTEST_EXTENDED_RESULTS = 0x07,
        ST_SB_SELFTEST_FRIENDLY_NAME = 0x0A,
        ST_SB_SELFTEST_DEFINITION_DESCRIPTION = 0x0B,
        ST_SB_SELFTEST_METHOD_DESCRIPTION = 0x0C,
        ST_SB_SELFTEST_DETAILED_RESPONSE_DESCRIPTION = 0x0D
    }
}
#pragma warning restore 1591

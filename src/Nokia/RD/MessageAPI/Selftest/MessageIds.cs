/*
 * Numbers the self-test message identifiers. Each request has an even value and its response the
 * next odd value, for example ST_RUN_REQ 0x00 with ST_RUN_RESP 0x01, and the extended pairs use
 * 0xA0 to 0xA3.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest
{
    [Serializable]
    public enum MessageIds
    {
        ST_RUN_REQ = 0x00,
        ST_RUN_RESP = 0x01,
        ST_RESULTS_GET_REQ = 0x02,
        ST_RESULTS_GET_RESP = 0x03,
        ST_SELFTEST_LIST_GET_REQ = 0x04,
        ST_SELFTEST_LIST_GET_RESP = 0x05,
        ST_SELFTEST_NAMES_GET_REQ = 0x06,
        ST_SELFTEST_NAMES_GET_RESP = 0x07,
        ST_DETAILED_RESULTS_GET_REQ = 0x08,
        ST_DETAILED_RESULTS_GET_RESP = 0x09,
        ST_SELFTEST_EXTENDED_REQ = 0xA0,
        ST_SELFTEST_EXTENDED_RESP = 0xA1,
        ST_SELFTEST_EXTENDED_NAMES_GET_REQ = 0xA2,
        ST_SELFTEST_EXTENDED_NAMES_GET_RESP = 0xA3,
        /// <summary>
        /// Same 0xF0 value as Constants.COMMON_MESSAGE.
        /// </summary>
        COMMON_MESSAGE = 0xF0
    }
}
#pragma warning restore 1591

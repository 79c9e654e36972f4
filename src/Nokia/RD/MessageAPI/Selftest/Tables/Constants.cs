/*
 * Collects numeric limits and markers as enum members, so they need a cast to use:
 * (int)Constants.COMM_MAX_FTD_DATA_LENGTH gives 248.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    [Serializable]
    public enum Constants
    {
        ST_ANY_SIZE = 0x01,
        COMMON_MESSAGE = 0xF0,
        COMM_MAX_FTD_STRING_LENGTH = 0x7C,
        COMM_MAX_FTD_DATA_LENGTH = 0xF8,
        COMM_MAX_FTD_DATA_ITEMS = 0xFF,
        COMM_MAX_VERSION_COMMENTS_LENGTH = 0x7F
    }
}
#pragma warning restore 1591

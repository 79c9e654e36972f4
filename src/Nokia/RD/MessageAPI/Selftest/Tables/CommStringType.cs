using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// string formats. Used by all Self-Test servers.
    /// </summary>
    [Serializable]
    public enum CommStringType
    {
        /// <summary>
        /// Selects how the bytes of a string field are decoded.
        /// </summary>
        COMM_STRING_ASCII = 0x00,
        COMM_STRING_UNICODE = 0x01
    }
}
#pragma warning restore 1591

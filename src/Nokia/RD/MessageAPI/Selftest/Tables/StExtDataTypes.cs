/*
 * Codes the type of extended data.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Type of extended data
    /// </summary>
    [Serializable]
    public enum StExtDataTypes
    {
        ST_DATA_TYPE_BYTE = 0x00,
        ST_DATA_TYPE_CHAR = 0x01,
        ST_DATA_TYPE_INT = 0x02,
        ST_DATA_TYPE_DWORD = 0x03,
        ST_DATA_TYPE_STRUCT = 0x04,
        /// <summary>
        /// Marks an unused slot with 0xFF rather than the next number after 0x04.
        /// </summary>
        ST_DATA_TYPE_NOT_USED = 0xFF
    }
}
#pragma warning restore 1591

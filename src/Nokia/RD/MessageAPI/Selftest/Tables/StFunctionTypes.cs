/*
 * Codes two function types: 0x00 for reading data and 0x01 for running tests.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Type of functions
    /// </summary>
    [Serializable]
    public enum StFunctionTypes
    {
        ST_READ_DATA = 0x00,
        ST_EXECUTE_TESTS = 0x01
    }
}
#pragma warning restore 1591

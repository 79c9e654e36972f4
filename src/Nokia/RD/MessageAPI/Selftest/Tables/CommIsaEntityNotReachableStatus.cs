/*
 * Gives two status values, 0x00 for an unavailable entity and 0x01 for a nonexistent one.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    [Serializable]
    public enum CommIsaEntityNotReachableStatus
    {
        COMM_ISA_ENTITY_NOT_AVAILABLE = 0x00,
        COMM_ISA_ENTITY_NOT_EXISTING = 0x01
    }
}
#pragma warning restore 1591

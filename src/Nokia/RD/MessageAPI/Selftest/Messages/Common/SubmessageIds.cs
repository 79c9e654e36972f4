/*
 * Numbers the common submessage identifiers, declared out of numeric order. Each GET request pairs
 * with the next value as its response, for example 2 with 3 and 18 with 19.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Messages.Common
{
    [Serializable]
    public enum SubmessageIds
    {
        COMM_ISA_ENTITY_NOT_REACHABLE_RESP = 20,
        COMM_SERVICE_NOT_IDENTIFIED_RESP = 1,
        COMM_SERVER_VERSION_GET_REQ = 2,
        COMM_SERVER_VERSION_GET_RESP = 3,
        COMM_ISI_VERSION_GET_REQ = 18,
        COMM_ISI_VERSION_GET_RESP = 19,
        COMM_SERVICE_NOT_AUTHENTICATED_RESP = 23
    }
}
#pragma warning restore 1591

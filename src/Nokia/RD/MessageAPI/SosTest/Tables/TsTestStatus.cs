/*
 * Names the test protocol's status codes as enum members so that a received status number can be
 * cast to a readable code. No two members share a value, and the largest value is 100.
 */
namespace Nokia.RD.MessageAPI.SosTest.Tables
{

    /// <summary>
    ///  List of TestError values which are unsigned char integers.
    /// </summary>
    /// <remarks>
    /// See document 0370-715-2084A, "SOS UI Test Application and Cluster Protocol between Control HW and R&amp;D Engine"
    /// </remarks>
    [System.Serializable]
    public enum TsTestStatus
    {

        TEST_OK = 0,
        TEST_ILLEGAL_ADDRESS = 1,
        TEST_ILLEGAL_PARAMETER = 2,
        TEST_ANOTHER_TEST_ON = 3,
        TEST_ILLEGAL_SB_ID = 4,
        TEST_NO_TEST_DATA = 5,
        /// <summary>
        /// The value 15 is listed out of numeric order, between 5 and 6. Casting a number that has
        /// no member, such as 10, still gives a TsTestStatus value, but that value has no name.
        /// </summary>
        TEST_END_OF_DATA = 15,
        TEST_MISSING_AD_CONV = 6,
        TEST_READ_FAIL = 7,
        TEST_WRITE_FAIL = 8,
        TEST_RUNNING_STATE = 9,
        TEST_NOT_RUNNING_STATE = 16,
        TEST_IS_WRONG_STATE = 20,
        TEST_ILLEGAL_DEVICE = 22,
        TEST_ILLEGAL_ACCESS_LENGTH = 23,
        TEST_ILLEGAL_MASK = 24,
        TEST_NO_ACCESS = 25,
        TEST_FEATURE_NOT_CONFIGURED = 26,
        /// <summary>
        /// The hex value 0x40 is 64, and the failure codes that follow continue from 65.
        /// </summary>
        TEST_FAIL = 0x40,
        TEST_IR_SELFTEST_FAIL = 65,
        TEST_INVALID_SWITCH_ID = 66,
        TEST_NOT_READY = 67,
        TEST_INVALID_COMMAND = 68,
        TEST_INVALID_AUDIO_ROUTE = 69,
        TEST_NOT_FOUND = 70,
        TEST_PATH_NOT_FOUND = 71,
        TEST_INVALID_DRIVE = 72,
        TEST_PERMISSION_DENIED = 73,
        TEST_MEMORY_FULL = 80,
        TEST_FILE_TRANSFER_ALREADY_ACTIVE = 81,
        TEST_DRIVE_NOT_FOUND = 82,
        TEST_INVALID_MODE = 83,
        /// <summary>
        /// The values 14 and 21 sit away from their numeric neighbours, so a member's position in
        /// the list says nothing about its value.
        /// </summary>
        TEST_CONTINUES = 14,
        TEST_IS_NOT_ACTIVE = 21,
        TEST_NOT_SUPPORTED = 94,
        TEST_STARTED = 95,
        TEST_CANCELLED = 96,
        TEST_FAIL_USB_OR_VOUT = 84,
        TEST_FAIL_DIGITAL_USB = 85,
        TEST_TIMEOUTED = 86,
        TEST_ITEM_EXISTS = 87,
        TEST_INVALID_BUS_ERROR = 88,
        TEST_INVALID_PATTERN = 89,
        TEST_INVALID_STATE = 90,
        TEST_INVALID_SYSTEM = 91,
        TEST_FAIL_VBUS = 92,
        TEST_FAIL_ENUMERATION = 93,
        TEST_WRONG_ACTION = 97,
        TEST_NOT_STARTED = 98,
        TEST_ALREADY_STARTED = 99,
        TEST_BUFFER_OVERFLOW = 100,
    }
}

namespace Nokia.RD.MessageAPI.SosTest.Tables
{
    

    /// <summary>
    ///  List of TsTouchpadTestCtrlStatus values which are signed 32-bit integers.
    /// </summary>
    /// <remarks>
    /// Define Touch pad test control
    /// </remarks>
    [System.Serializable]
    public enum TsTouchpadTestCtrlStatus
    {
        TEST_OK = 0,
        TEST_FAIL = 64,
        /// <summary>
        /// Codes 1 to 4 mean something else in TsTestStatus, so a touchpad reply must be read with
        /// this enum, not the general one.
        /// </summary>
        TEST_TOUCHPAD_TEST_WRONG_ACTION = 1,
        TEST_TOUCHPAD_TEST_NOT_STARTED = 2,
        TEST_TOUCHPAD_TEST_ALREADY_STARTED = 3,
        TEST_TOUCHPAD_TEST_BUFFER_OVERFLOW = 4,
    }
}

namespace Nokia.RD.MessageAPI.SosTest.Tables
{
    

    /// <summary>
    ///  List of TsTouchpadTestCtrlAction values which are unsigned char integers.
    /// </summary>
    /// <remarks>
    /// Define Touch pad test control
    /// </remarks>    
    [System.Serializable]
    public enum TsTouchpadTestCtrlAction
    {
        TEST_TOUCHPAD_TEST_START = 0,
        TEST_TOUCHPAD_TEST_RESULT_GET = 1,
        /// <summary>
        /// This has no explicit value, so it takes 2 from the member before it. Inserting a member
        /// above it would shift that value. Values 3 and 4 are not listed.
        /// </summary>
        TEST_TOUCHPAD_TEST_STOP,
        TEST_TOUCHPAD_TEST_CONFIGURATION_GET = 5,
    }
}

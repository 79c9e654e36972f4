namespace Nokia.RD.MessageAPI.SosTest.Tables
{
    

    /// <summary>
    /// List of device IDs which value you can read with the value read test command.
    /// </summary>
    [System.Serializable]
    public enum TsValueReadDeviceId
    {        
        /// <summary>
        /// 0x71 is 113, the id sent with the value read command.
        /// </summary>
        TEST_AV_PLUG = 0x71,
    }
}

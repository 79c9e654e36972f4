namespace Nokia.RD.MessageAPI.SosTest.Tables
{
    
    /// <summary>
    /// List of TsVibraCtrl values which are signed 32-bit integers.
    /// </summary>
    /// <remarks>    
    /// VIBRA on/off timing with the VIBRA motor calibration values used
    /// </remarks>
    [System.Serializable]
    public enum TsVibraCtrl
    {
        /// Vibra Normal ctrl  
        VIBRA_NORMAL_CTRL = 0x00,
        /// <summary>
        /// This value must match the control mode number the device expects. 0x01 selects loader
        /// control.
        /// </summary>
        VIBRA_LOADER_CTRL = 0x01,
    }
}

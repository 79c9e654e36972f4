/*
 * Maps each of 38 self-tests to a distinct one-byte id between 0x02 and 0xF0. Members are listed
 * by name rather than by value, so finding a test from its id needs a cast: (StSelftestId)0x31
 * gives ST_VIBRA_TEST.
 */
using System;

#pragma warning disable 1591
namespace Nokia.RD.MessageAPI.Selftest.Tables
{
    /// <summary>
    /// Self-test IDs
    /// </summary>
    [Serializable]
    public enum StSelftestId
    {
        ST_ACCEL_IF_TEST = 0x68,
        ST_ADC_IF_TEST = 0x0A,
        ST_APE_DAC_CTRL_IF_TEST = 0x3F,
        ST_BAROMETER_TEST = 0x8C,
        ST_BT_IF_TEST = 0x15,
        ST_BTEMP_TEST = 0x65,
        ST_CAMERA_FLASH_IF_TEST = 0xE5,
        /// <summary>
        /// Related tests need not have nearby ids: this one is 0x79, while the flash interface test
        /// is 0xE5.
        /// </summary>
        ST_CAMERA_FLASH_TEST = 0x79,
        ST_CAMERA_FLASH_GSM_TX_POWER_TEST = 0x70,
        ST_CAMERA_FLASH_STROBE_TEST = 0xED,
        ST_CAMERA_IF_TEST = 0x16,
        ST_CAMERA_OIS_TEST = 0x8B,
        ST_CAMERA_TORCH_LINE_TEST = 0x06,
        ST_CURRENT_CONS_TEST = 0x02,
        ST_DIGIMIC_TEST = 0x75,
        ST_DISPLAY_IF_TEST = 0x2B,
        /// <summary>
        /// 0xF0 is also COMMON_MESSAGE in MessageIds and Constants, but the enums are separate
        /// types, so the shared number does not clash.
        /// </summary>
        ST_GYROSCOPE_TEST = 0xF0,
        ST_HOOKINT_TEST = 0x60,
        ST_IHF_AMPLIFIER_TEST = 0xD0,
        ST_KEYBOARD_STUCK_TEST = 0x07,
        ST_MAGNETOMETER_TEST = 0xC9,
        ST_NFC_ANTENNA_TEST = 0xE7,
        ST_NFC_TEST = 0xE6,
        ST_MOBILE_TV_TEST = 0x6A,
        ST_OSC_TEMP_TEST = 0x88,
        ST_PA_TEMP_TEST = 0x33,
        ST_PROXIMITY_TEST = 0x63,
        ST_PWB_TEMP_TEST = 0xE4,
        ST_QWERTY_STUCK_TEST = 0x3E,
        ST_RADIO_TEST = 0x2A,
        ST_SEC_CAMERA_IF_TEST = 0x25,
        ST_SECURITY_TEST = 0x5D,
        ST_SIM_LOCK_TEST = 0x21,
        ST_TOUCH_IF_TEST = 0x67,
        ST_TOUCH_TEST = 0x40,
        ST_VIBRA_TEST = 0x31,
        ST_WLAN_ANTENNA_TEST = 0x8A,
        ST_WLAN_TEST = 0x48
    }
}
#pragma warning restore 1591

/*
 * Holds the fixed numbers for one message resource: a resource number exposed through
 * SosTestResource, the message, common submessage and subblock identifiers, and value tables for
 * message fields. Almost everything is an int-backed enum, so callers convert with casts and no
 * member carries behaviour. The only shared state is two statics. One is the resource number held
 * by ThisResource, which SosTestResource.ResourceId reads on every access. The other is a flag
 * toggled through SosTestResource.CanThrowValueOutOfRangeException. No call order is required; the
 * types only supply numbers, and a value read from a wire or file is not checked against any of
 * these tables here.
 */
#region Using directives

using System;
using Nokia.RD.MessageAPI;

#endregion

namespace Nokia.RD.MessageAPI.SosTest
{
    /// <summary>
    /// Class to interact with this resource.
    /// </summary>
    internal class ThisResource
    {
        #region Constructor
       
        /// <summary>
        /// Constructor.
        /// </summary>
        public ThisResource()
        {
        }
        #endregion
        /// <summary>
        /// Resource ID.
        /// </summary>
        internal static byte resourceId = 0x58;
             
        /// <summary>
        /// Version ID.
        /// </summary>
        static string versionId = "003.003";        
    }

    /// <summary>
    /// Resource class.
    /// </summary>
    public class SosTestResource
    {
        /// <summary>
        /// Backing field for the property below. Being static, it holds one value for the whole
        /// AppDomain and starts as false, and a change made by any caller is seen by every other
        /// caller.
        /// </summary>
        private static bool canThrowValueOutOfRangeException = false;
		/// <summary>
		/// Plain get and set with no locking or validation. A value set here stays in force until
		/// someone sets it again, so code that changes it only for a while has to put the old value
		/// back itself.
		/// </summary>
		public static bool CanThrowValueOutOfRangeException 
		{
			// Returns the stored flag unchanged; it reads false until some caller has set it.
			get { return canThrowValueOutOfRangeException; }
			// Stores the given value with no check; every later read in the same AppDomain sees
			// the new setting.
			set { canThrowValueOutOfRangeException = value; }
		}
       
        /// <summary>
		/// Read only properties (static)
		/// Resource ID.
		/// </summary>
		public static byte ResourceId { get { return ThisResource.resourceId; } }

    }
    /// <summary>
    /// Message identifiers.
    /// </summary>
    [Serializable]
    public enum MessageIds : int
    {
        /// <summary>
        /// In every REQ/RESP pair of this enum the response is one above the request, e.g. 0x4a and
        /// 0x4b here. All values are at most 0xf0, so casting a member to byte loses nothing:
        /// (byte)MessageIds.TS_NFC_TEST_REQ is 0x70.
        /// </summary>
        TS_MEMORY_CARD_IF_TEST_REQ              = 0x4a,
        TS_MEMORY_CARD_IF_TEST_RESP             = 0x4b,
        TS_HCI_COMMAND_REQ                      = 0x30,
        TS_HCI_COMMAND_RESP                     = 0x31,
        TS_SWITCH_STATE_GET_REQ                 = 0x44,
        TS_SWITCH_STATE_GET_RESP                = 0x45,
        /// <summary>
        /// Members are not listed in numeric order, and the listing order carries no meaning.
        /// Enum.GetValues returns them sorted by value, so the camera pair at 0x13/0x14 comes after
        /// the display pair at 0x02/0x03.
        /// </summary>
        TS_CAMERA_TEST_REQ                      = 0x13,
        TS_CAMERA_TEST_RESP                     = 0x14,
        /// <summary>
        /// This is the zero member, so default(MessageIds) equals TS_KEYPAD_TEST_REQ. An unassigned
        /// field or a zero byte cast to MessageIds therefore reads as this request rather than as
        /// "no message".
        /// </summary>
        TS_KEYPAD_TEST_REQ                      = 0x00,
        TS_KEYPAD_TEST_RESP                     = 0x01,
        TS_DISPLAY_TEST_REQ                     = 0x02,
        TS_DISPLAY_TEST_RESP                    = 0x03,
        /// <summary>
        /// The touchpad pair 0x09/0x0a keeps the plus-one rule across the hex digit boundary: 0x09
        /// + 1 is 0x0a, not 0x10.
        /// </summary>
        TS_TOUCHPAD_TEST_CTRL_REQ               = 0x09,
        TS_TOUCHPAD_TEST_CTRL_RESP              = 0x0a,
        TS_VALUE_READ_REQ                       = 0x4e,
        TS_VALUE_READ_RESP                      = 0x4f,
        TS_LIGHT_CONTROL_REQ                    = 0x64,
        TS_LIGHT_CONTROL_RESP                   = 0x65,
        TS_LIGHT_CONF_READ_REQ                  = 0x66,
        TS_LIGHT_CONF_READ_RESP                 = 0x67,
        TS_NFC_TEST_REQ                         = 0x70,
        TS_NFC_TEST_RESP                        = 0x71,
        TS_GPS_TEST_REQ                         = 0x6c,
        TS_GPS_TEST_RESP                        = 0x6d,
        /// <summary>
        /// The EM control write pair (0x80/0x81) and read pair (0x88/0x89) are not adjacent. Values
        /// such as 0x84 have no member, so a byte cast to MessageIds can hold an unnamed value;
        /// Enum.IsDefined tells named values from others.
        /// </summary>
        TS_EM_CONTROL_WRITE_REQ                 = 0x80,
        TS_EM_CONTROL_WRITE_RESP                = 0x81,
        TS_EM_CONTROL_READ_REQ                  = 0x88,
        TS_EM_CONTROL_READ_RESP                 = 0x89,
        /// <summary>
        /// The SIM pair 0x86/0x87 sits numerically between the EM write and read pairs even though
        /// it is listed after both.
        /// </summary>
        TS_SIM_TEST_RUN_REQ                     = 0x86,
        TS_SIM_TEST_RUN_RESP                    = 0x87,
        TS_VIBRA_CONTROL_REQ                    = 0x8a,
        TS_VIBRA_CONTROL_RESP                   = 0x8b,
        TS_CALL_TEST_REQ                        = 0x04,
        TS_CALL_TEST_RESP                       = 0x05,
        /// <summary>
        /// Has no REQ/RESP partner in this enum. Constants.COMMON_MESSAGE also has the value 0xf0,
        /// but the two are different enum types, so comparing them needs a cast:
        /// (int)MessageIds.COMMON_MESSAGE == (int)Constants.COMMON_MESSAGE is true.
        /// </summary>
        COMMON_MESSAGE                          = 0xf0,
        /// <summary>
        /// Listed last, yet 0x82/0x83 falls between the EM write pair (0x80/0x81) and the SIM pair
        /// (0x86/0x87).
        /// </summary>
        TS_NTA_SEQ_CONTROL_REQ                  = 0x82,
        TS_NTA_SEQ_CONTROL_RESP                 = 0x83
    }
}

namespace Nokia.RD.MessageAPI.SosTest.Messages.Common
{
    /// <summary>
    /// Submessage identifiers.
    /// </summary>
    [Serializable]
    public enum SubmessageIds : int
    {
        /// <summary>
        /// Values here are decimal and unordered, and zero is not a member, so
        /// default(SubmessageIds) is an unnamed value. The pairs 2/3 and 18/19 are request plus
        /// one. The RESP members 1, 20 and 23 have no matching REQ member in this enum.
        /// </summary>
        COMM_ISA_ENTITY_NOT_REACHABLE_RESP              = 20,
        COMM_SERVICE_NOT_IDENTIFIED_RESP                = 1,
        /// <summary>
        /// Request and response differ by one here, as with the pair at 18/19 below; any new pair
        /// added alongside would need a value that does not clash with 1, 20 or 23.
        /// </summary>
        COMM_SERVER_VERSION_GET_REQ                     = 2,
        COMM_SERVER_VERSION_GET_RESP                    = 3,
        COMM_ISI_VERSION_GET_REQ                        = 18,
        COMM_ISI_VERSION_GET_RESP                       = 19,
        COMM_SERVICE_NOT_AUTHENTICATED_RESP             = 23
    }

}

namespace Nokia.RD.MessageAPI.SosTest
{
    /// <summary>
    /// Subblock identifiers.
    /// </summary>
    [Serializable]
    public enum SubblockIds : int
    {
        /// <summary>
        /// Unlike MessageIds, these values reach 0x2208 and do not fit a byte. An unchecked cast
        /// drops the high byte: (byte)SubblockIds.TS_SB_NTA_RF_INIT_REQ is 0x01, the same as
        /// TS_SB_KEYPAD_TEST_RESULTS, so keep them at int width when comparing.
        /// </summary>
        TS_SB_HCI_COMMAND                               = 24,
        TS_SB_HCI_EVENT                                 = 25,
        /// <summary>
        /// Decimal and hex literals are mixed in one enum, so compare entries by value, not by how
        /// they are written: 247 here is 0xf7.
        /// </summary>
        TS_SB_CAMERAFLASH                               = 247,
        TS_SB_CAMERA_TEST_RESULT_BAYER                  = 19,
        TS_SB_CAMERA_TEST_RESULT_BAYER_ND_SHUTTER       = 36,
        TS_SB_CAMERA_TEST_RESULT_BAYER_AF_BRIGHTNESS    = 37,
        TS_SB_CAMERA_TEST_RESULT_BAYER_IRIS             = 38,
        TS_SB_CAMERA_TEST_RESULT_BAYER_BLEMISH          = 40,
        TS_SB_CAMERA_TEST_RESULT                        = 13,
        TS_SB_FILE_DATA                                 = 4,
        TS_SB_CAMERA                                    = 250,
        TS_SB_CAMERA_TEST_CONFIG                        = 103,
        TS_SB_KEYPAD_TEST_RESULTS                       = 1,
        TS_SB_TOUCHPAD_TEST_RESULT_INFO                 = 244,
        TS_SB_TOUCHPAD_INFO                             = 134,
        TS_SB_DEVICE_STATE                              = 130,
        TS_SB_LIGHT_CONF                                = 105,
        /// <summary>
        /// These two are decimal literals; in hex they are 0x0a08 and 0x1300, which places them
        /// outside the 0x1000–0x22ff span used by the NTA REQ/RESP entries.
        /// </summary>
        TS_SB_ME_CONF_TEST_SIGNAL_SNR                   = 2568,
        TS_SB_ME_TEST_INPUT_SIGNAL_SNR                  = 4864,
        TS_SB_EM_CONTROL                                = 152,
        TS_SB_EM_CONTROL_BATTERY_READ_DATA              = 161,
        TS_SB_SIM_STATUS                                = 133,
        TS_SB_CALL_NETWORK_INFO                         = 178,
        TS_SB_CALL_CALL_STATUS                          = 179,
        TS_SB_CALL_PREFERENCES                          = 180,
        /// <summary>
        /// The event entries take the consecutive decimal values 640–643. TS_SB_NTA_INFO, listed at
        /// the end of the enum, takes 644 right after them.
        /// </summary>
        TS_SB_NTA_EVENT_GENERATE_REQ                    = 640,
        TS_SB_NTA_EVENT_GENERATE_RESP                   = 641,
        TS_SB_NTA_EVENT_WAIT_REQ                        = 642,
        TS_SB_NTA_EVENT_WAIT_RESP                       = 643,
        /// <summary>
        /// Most REQ/RESP pairs in this enum are request plus one, but not every pair is, so find a
        /// response by its name rather than by adding one. The basic RF, RSSI, IQ, wait, DAC, dBm
        /// and align entries of all technologies interleave between 0x1001 and 0x105a.
        /// </summary>
        TS_SB_NTA_RF_INIT_REQ                           = 0x1001,
        TS_SB_NTA_RF_INIT_RESP                          = 0x1002,
        TS_SB_NTA_RF_STOP_REQ                           = 0x1021,
        TS_SB_NTA_RF_STOP_RESP                          = 0x1022,
        TS_SB_NTA_RF_CAL_LOAD_REQ                       = 0x1025,
        TS_SB_NTA_RF_CAL_LOAD_RESP                      = 0x1026,
        TS_SB_NTA_RF_CAL_STORE_REQ                      = 0x1027,
        TS_SB_NTA_RF_CAL_STORE_RESP                     = 0x1028,
        TS_SB_NTA_RFIC_READ_REQ                         = 0x1029,
        TS_SB_NTA_RFIC_READ_RESP                        = 0x102a,
        TS_SB_NTA_RFIC_WRITE_REQ                        = 0x102b,
        TS_SB_NTA_RFIC_WRITE_RESP                       = 0x102c,
        TS_SB_NTA_RF_INFORM_REQ                         = 0x102d,
        TS_SB_NTA_RF_INFORM_RESP                        = 0x102e,
        /// <summary>
        /// Listing order again differs from value order: this wait pair is 0x1005/0x1006, while the
        /// RSSI pair listed after it is 0x1003/0x1004.
        /// </summary>
        TS_SB_NTA_GSM_RX_WAIT_REQ                       = 0x1005,
        TS_SB_NTA_GSM_RX_WAIT_RESP                      = 0x1006,
        /// <summary>
        /// Sync, calibration and SNR entries group per technology in their own block of sixteen:
        /// GSM 0x1082–0x108b, TDSCDMA 0x1094–0x109d, WCDMA 0x10a0–0x10a9, LTE 0x10b0–0x10b5 and
        /// CDMA2K 0x10c0–0x10c5.
        /// </summary>
        TS_SB_NTA_GSM_RX_SYNC_REQ                       = 0x1082,
        TS_SB_NTA_GSM_RX_SYNC_RESP                      = 0x1083,
        TS_SB_NTA_GSM_RX_AFC_CALIB_REQ                  = 0x1084,
        TS_SB_NTA_GSM_RX_AFC_CALIB_RESP                 = 0x1085,
        TS_SB_NTA_GSM_RX_GAIN_CALIB_REQ                 = 0x1086,
        TS_SB_NTA_GSM_RX_GAIN_CALIB_RESP                = 0x1087,
        TS_SB_NTA_GSM_RX_FREQCOMP_CALIB_REQ             = 0x1088,
        TS_SB_NTA_GSM_RX_FREQCOMP_CALIB_RESP            = 0x1089,
        TS_SB_NTA_GSM_RX_SNR_MEAS_REQ                   = 0x108a,
        TS_SB_NTA_GSM_RX_SNR_MEAS_RESP                  = 0x108b,
        TS_SB_NTA_GSM_RX_RSSI_REQ                       = 0x1003,
        TS_SB_NTA_GSM_RX_RSSI_RESP                      = 0x1004,
        TS_SB_NTA_GSM_RX_IQ_REQ                         = 0x1007,
        TS_SB_NTA_GSM_RX_IQ_RESP                        = 0x1008,
        TS_SB_NTA_GSM_TX_PCL_REQ                        = 0x1009,
        TS_SB_NTA_GSM_TX_PCL_RESP                       = 0x100a,
        TS_SB_NTA_GSM_TX_DAC_REQ                        = 0x100b,
        TS_SB_NTA_GSM_TX_DAC_RESP                       = 0x100c,
        TS_SB_NTA_TDSCDMA_RX_WAIT_REQ                   = 0x1019,
        TS_SB_NTA_TDSCDMA_RX_WAIT_RESP                  = 0x101a,
        TS_SB_NTA_TDSCDMA_RX_SYNC_REQ                   = 0x1094,
        TS_SB_NTA_TDSCDMA_RX_SYNC_RESP                  = 0x1095,
        TS_SB_NTA_TDSCDMA_RX_AFC_CALIB_REQ              = 0x1096,
        TS_SB_NTA_TDSCDMA_RX_AFC_CALIB_RESP             = 0x1097,
        TS_SB_NTA_TDSCDMA_RX_GAIN_CALIB_REQ             = 0x1098,
        TS_SB_NTA_TDSCDMA_RX_GAIN_CALIB_RESP            = 0x1099,
        TS_SB_NTA_TDSCDMA_RX_FREQCOMP_CALIB_REQ         = 0x109a,
        TS_SB_NTA_TDSCDMA_RX_FREQCOMP_CALIB_RESP        = 0x109b,
        TS_SB_NTA_TDSCDMA_RX_SNR_MEAS_REQ               = 0x109c,
        TS_SB_NTA_TDSCDMA_RX_SNR_MEAS_RESP              = 0x109d,
        TS_SB_NTA_TDSCDMA_RX_RSSI_REQ                   = 0x1017,
        TS_SB_NTA_TDSCDMA_RX_RSSI_RESP                  = 0x1018,
        TS_SB_NTA_TDSCDMA_RX_IQ_REQ                     = 0x101b,
        TS_SB_NTA_TDSCDMA_RX_IQ_RESP                    = 0x101c,
        TS_SB_NTA_TDSCDMA_TX_DBM_REQ                    = 0x101d,
        TS_SB_NTA_TDSCDMA_TX_DBM_RESP                   = 0x101e,
        TS_SB_NTA_TDSCDMA_TX_DAC_REQ                    = 0x101f,
        TS_SB_NTA_TDSCDMA_TX_DAC_RESP                   = 0x1020,
        TS_SB_NTA_WCDMA_RX_WAIT_REQ                     = 0x100f,
        TS_SB_NTA_WCDMA_RX_WAIT_RESP                    = 0x1010,
        TS_SB_NTA_WCDMA_RX_SYNC_REQ                     = 0x10a0,
        TS_SB_NTA_WCDMA_RX_SYNC_RESP                    = 0x10a1,
        TS_SB_NTA_WCDMA_RX_AFC_CALIB_REQ                = 0x10a2,
        TS_SB_NTA_WCDMA_RX_AFC_CALIB_RESP               = 0x10a3,
        TS_SB_NTA_WCDMA_RX_GAIN_CALIB_REQ               = 0x10a4,
        TS_SB_NTA_WCDMA_RX_GAIN_CALIB_RESP              = 0x10a5,
        TS_SB_NTA_WCDMA_RX_FREQCOMP_CALIB_REQ           = 0x10a6,
        TS_SB_NTA_WCDMA_RX_FREQCOMP_CALIB_RESP          = 0x10a7,
        TS_SB_NTA_WCDMA_RX_SNR_MEAS_REQ                 = 0x10a8,
        TS_SB_NTA_WCDMA_RX_SNR_MEAS_RESP                = 0x10a9,
        TS_SB_NTA_WCDMA_RX_RSSI_REQ                     = 0x100d,
        TS_SB_NTA_WCDMA_RX_RSSI_RESP                    = 0x100e,
        TS_SB_NTA_WCDMA_RX_IQ_REQ                       = 0x1011,
        TS_SB_NTA_WCDMA_RX_IQ_RESP                      = 0x1012,
        TS_SB_NTA_WCDMA_TX_DBM_REQ                      = 0x1013,
        TS_SB_NTA_WCDMA_TX_DBM_RESP                     = 0x1014,
        TS_SB_NTA_WCDMA_TX_DAC_REQ                      = 0x1015,
        TS_SB_NTA_WCDMA_TX_DAC_RESP                     = 0x1016,
        TS_SB_NTA_RF_FTC_ADJUST_REQ                     = 0x1023,
        TS_SB_NTA_RF_FTC_ADJUST_RESP                    = 0x1024,
        /// <summary>
        /// The align entries run from 0x102f through 0x104c across technologies, and the CDMA2K
        /// basic entries continue after them up to 0x105a.
        /// </summary>
        TS_SB_NTA_RF_ALIGN_REQ                          = 0x102f,
        TS_SB_NTA_RF_ALIGN_RESP                         = 0x1030,
        TS_SB_NTA_RF_ARB_TX_REQ                         = 0x103b,
        TS_SB_NTA_RF_ARB_TX_RESP                        = 0x103c,
        TS_SB_NTA_GSM_TX_ALIGN_REQ                      = 0x103f,
        TS_SB_NTA_GSM_TX_ALIGN_RESP                     = 0x1040,
        TS_SB_NTA_GSM_RX_ALIGN_REQ                      = 0x103d,
        TS_SB_NTA_GSM_RX_ALIGN_RESP                     = 0x103e,
        TS_SB_NTA_TDSCDMA_RX_ALIGN_REQ                  = 0x1045,
        TS_SB_NTA_TDSCDMA_RX_ALIGN_RESP                 = 0x1046,
        TS_SB_NTA_TDSCDMA_TX_ALIGN_REQ                  = 0x1047,
        TS_SB_NTA_TDSCDMA_TX_ALIGN_RESP                 = 0x1048,
        TS_SB_NTA_WCDMA_RX_ALIGN_REQ                    = 0x1041,
        TS_SB_NTA_WCDMA_RX_ALIGN_RESP                   = 0x1042,
        TS_SB_NTA_WCDMA_TX_ALIGN_REQ                    = 0x1043,
        TS_SB_NTA_WCDMA_TX_ALIGN_RESP                   = 0x1044,
        TS_SB_NTA_LTE_RX_WAIT_REQ                       = 0x1033,
        TS_SB_NTA_LTE_RX_WAIT_RESP                      = 0x1034,
        TS_SB_NTA_LTE_RX_ALIGN_REQ                      = 0x1049,
        TS_SB_NTA_LTE_RX_ALIGN_RESP                     = 0x104a,
        TS_SB_NTA_LTE_RX_RSSI_REQ                       = 0x1031,
        TS_SB_NTA_LTE_RX_RSSI_RESP                      = 0x1032,
        TS_SB_NTA_LTE_RX_IQ_REQ                         = 0x1035,
        TS_SB_NTA_LTE_RX_IQ_RESP                        = 0x1036,
        TS_SB_NTA_LTE_TX_ALIGN_REQ                      = 0x104b,
        TS_SB_NTA_LTE_TX_ALIGN_RESP                     = 0x104c,
        TS_SB_NTA_LTE_TX_DBM_REQ                        = 0x1037,
        TS_SB_NTA_LTE_TX_DBM_RESP                       = 0x1038,
        TS_SB_NTA_LTE_TX_DAC_REQ                        = 0x1039,
        TS_SB_NTA_LTE_TX_DAC_RESP                       = 0x103a,
        TS_SB_NTA_CDMA2K_RX_WAIT_REQ                    = 0x104f,
        TS_SB_NTA_CDMA2K_RX_WAIT_RESP                   = 0x1050,
        TS_SB_NTA_CDMA2K_RX_ALIGN_REQ                   = 0x1057,
        TS_SB_NTA_CDMA2K_RX_ALIGN_RESP                  = 0x1058,
        TS_SB_NTA_CDMA2K_RX_RSSI_REQ                    = 0x104d,
        TS_SB_NTA_CDMA2K_RX_RSSI_RESP                   = 0x104e,
        TS_SB_NTA_CDMA2K_RX_IQ_REQ                      = 0x1051,
        TS_SB_NTA_CDMA2K_RX_IQ_RESP                     = 0x1052,
        TS_SB_NTA_CDMA2K_TX_ALIGN_REQ                   = 0x1059,
        TS_SB_NTA_CDMA2K_TX_ALIGN_RESP                  = 0x105a,
        TS_SB_NTA_CDMA2K_TX_DBM_REQ                     = 0x1053,
        TS_SB_NTA_CDMA2K_TX_DBM_RESP                    = 0x1054,
        TS_SB_NTA_CDMA2K_TX_DAC_REQ                     = 0x1055,
        TS_SB_NTA_CDMA2K_TX_DAC_RESP                    = 0x1056,
        TS_SB_NTA_LTE_RX_SYNC_REQ                       = 0x10b0,
        TS_SB_NTA_LTE_RX_SYNC_RESP                      = 0x10b1,
        TS_SB_NTA_LTE_RX_GAIN_CALIB_REQ                 = 0x10b2,
        TS_SB_NTA_LTE_RX_GAIN_CALIB_RESP                = 0x10b3,
        TS_SB_NTA_LTE_RX_SNR_MEAS_REQ                   = 0x10b4,
        TS_SB_NTA_LTE_RX_SNR_MEAS_RESP                  = 0x10b5,
        TS_SB_NTA_CDMA2K_RX_SYNC_REQ                    = 0x10c0,
        TS_SB_NTA_CDMA2K_RX_SYNC_RESP                   = 0x10c1,
        TS_SB_NTA_CDMA2K_RX_GAIN_CALIB_REQ              = 0x10c2,
        TS_SB_NTA_CDMA2K_RX_GAIN_CALIB_RESP             = 0x10c3,
        TS_SB_NTA_CDMA2K_RX_SNR_MEAS_REQ                = 0x10c4,
        TS_SB_NTA_CDMA2K_RX_SNR_MEAS_RESP               = 0x10c5,
        /// <summary>
        /// Every LTEFDD entry lies in 0x10d0–0x10e3. That block holds twenty values, and each is
        /// used by exactly one of the twenty LTEFDD members, so a new LTEFDD entry cannot go inside
        /// it without a clash.
        /// </summary>
        TS_SB_NTA_LTEFDD_RX_RSSI_REQ                    = 0x10d1,
        TS_SB_NTA_LTEFDD_RX_RSSI_RESP                   = 0x10d2,
        TS_SB_NTA_LTEFDD_RX_WAIT_REQ                    = 0x10d3,
        TS_SB_NTA_LTEFDD_RX_WAIT_RESP                   = 0x10d4,
        TS_SB_NTA_LTEFDD_RX_IQ_REQ                      = 0x10d5,
        TS_SB_NTA_LTEFDD_RX_IQ_RESP                     = 0x10d6,
        TS_SB_NTA_LTEFDD_RX_ALIGN_REQ                   = 0x10d7,
        TS_SB_NTA_LTEFDD_RX_ALIGN_RESP                  = 0x10d8,
        TS_SB_NTA_LTEFDD_TX_DBM_REQ                     = 0x10d9,
        TS_SB_NTA_LTEFDD_TX_DBM_RESP                    = 0x10d0,
        TS_SB_NTA_LTEFDD_TX_DAC_REQ                     = 0x10da,
        TS_SB_NTA_LTEFDD_TX_DAC_RESP                    = 0x10db,
        TS_SB_NTA_LTEFDD_TX_ALIGN_REQ                   = 0x10dc,
        TS_SB_NTA_LTEFDD_TX_ALIGN_RESP                  = 0x10dd,
        TS_SB_NTA_LTEFDD_RX_SYNC_REQ                    = 0x10de,
        TS_SB_NTA_LTEFDD_RX_SYNC_RESP                   = 0x10df,
        TS_SB_NTA_LTEFDD_RX_GAIN_CALIB_REQ              = 0x10e0,
        TS_SB_NTA_LTEFDD_RX_GAIN_CALIB_RESP             = 0x10e1,
        TS_SB_NTA_LTEFDD_RX_SNR_MEAS_REQ                = 0x10e2,
        TS_SB_NTA_LTEFDD_RX_SNR_MEAS_RESP               = 0x10e3,
        /// <summary>
        /// Non-radio groups each use their own high byte: EM 0x14, audio 0x16, FM radio receive
        /// 0x18 and transmit 0x19, WLAN 0x1a, GPS 0x1c, BT 0x1d, ALS 0x1e, proximity 0x1f,
        /// accelerometer 0x20, mobile TV 0x21, barometer 0x22. So value &gt;&gt; 8 names the group,
        /// e.g. 0x1e05 &gt;&gt; 8 is 0x1e.
        /// </summary>
        TS_SB_NTA_EM_ADC_WAIT_REQ                       = 0x1401,
        TS_SB_NTA_EM_ADC_WAIT_RESP                      = 0x1402,
        TS_SB_NTA_EM_ADC_RAW_MEASUREMENT_REQ            = 0x1403,
        TS_SB_NTA_EM_ADC_RAW_MEASUREMENT_RESP           = 0x1404,
        TS_SB_NTA_EM_BACKUP_BATTERY_CHARGE_TEST_REQ     = 0x1405,
        TS_SB_NTA_EM_BACKUP_BATTERY_CHARGE_TEST_RESP    = 0x1406,
        TS_SB_NTA_EM_BACKUP_BATTERY_DISCHARGE_TEST_REQ  = 0x1407,
        TS_SB_NTA_EM_BACKUP_BATTERY_DISCHARGE_TEST_RESP = 0x1408,
        TS_SB_NTA_AUDIO_WAIT_REQ                        = 0x1601,
        TS_SB_NTA_AUDIO_WAIT_RESP                       = 0x1602,
        TS_SB_NTA_AUDIO_SIGNAL_GENERATE_REQ             = 0x1603,
        TS_SB_NTA_AUDIO_SIGNAL_GENERATE_RESP            = 0x1604,
        TS_SB_NTA_AUDIO_SIGNAL_MEASURE_REQ              = 0x1605,
        TS_SB_NTA_AUDIO_SIGNAL_MEASURE_RESP             = 0x1606,
        TS_SB_NTA_AUDIO_SIGNAL_LOOP_REQ                 = 0x1607,
        TS_SB_NTA_AUDIO_SIGNAL_LOOP_RESP                = 0x1608,
        /// <summary>
        /// The record pair is listed before the play pair even though its values are higher.
        /// </summary>
        TS_SB_NTA_AUDIO_RECORD_REQ                      = 0x1611,
        TS_SB_NTA_AUDIO_RECORD_RESP                     = 0x1612,
        TS_SB_NTA_AUDIO_PLAY_REQ                        = 0x1609,
        TS_SB_NTA_AUDIO_PLAY_RESP                       = 0x1610,
        TS_SB_NTA_FMRADIO_RX_TRIGGER_REQ                = 0x1801,
        TS_SB_NTA_FMRADIO_RX_TRIGGER_RESP               = 0x1802,
        TS_SB_NTA_FMRADIO_RX_RSSI_REQ                   = 0x1803,
        TS_SB_NTA_FMRADIO_RX_RSSI_RESP                  = 0x1804,
        TS_SB_NTA_FMRADIO_RX_AUDIO_LOOP_REQ             = 0x1805,
        TS_SB_NTA_FMRADIO_RX_AUDIO_LOOP_RESP            = 0x1806,
        TS_SB_NTA_FMRADIO_RX_AUDIO_MEASURE_REQ          = 0x1807,
        TS_SB_NTA_FMRADIO_RX_AUDIO_MEASURE_RESP         = 0x1808,
        TS_SB_NTA_FMRADIO_TX_DAC_REQ                    = 0x1901,
        TS_SB_NTA_FMRADIO_TX_DAC_RESP                   = 0x1902,
        TS_SB_NTA_WLAN_RX_TRIGGER_REQ                   = 0x1a01,
        TS_SB_NTA_WLAN_RX_TRIGGER_RESP                  = 0x1a02,
        TS_SB_NTA_WLAN_RX_RSSI_REQ                      = 0x1a03,
        TS_SB_NTA_WLAN_RX_RSSI_RESP                     = 0x1a04,
        TS_SB_NTA_WLAN_TX_POWER_REQ                     = 0x1a09,
        TS_SB_NTA_WLAN_TX_POWER_RESP                    = 0x1a0a,
        TS_SB_NTA_WLAN_READ_REQ                         = 0x1a05,
        TS_SB_NTA_WLAN_READ_RESP                        = 0x1a06,
        TS_SB_NTA_WLAN_WRITE_REQ                        = 0x1a07,
        TS_SB_NTA_WLAN_WRITE_RESP                       = 0x1a08,
        TS_SB_NTA_BT_TX_DAC_REQ                         = 0x1d01,
        TS_SB_NTA_BT_TX_DAC_RESP                        = 0x1d02,
        TS_SB_NTA_GPS_RX_TRIGGER_REQ                    = 0x1c01,
        TS_SB_NTA_GPS_RX_TRIGGER_RESP                   = 0x1c02,
        TS_SB_NTA_GPS_RX_CNO_REQ                        = 0x1c03,
        TS_SB_NTA_GPS_RX_CNO_RESP                       = 0x1c04,
        /// <summary>
        /// Sensor groups share one low-byte pattern: 03/04 unit measurement, 05/06 raw measurement
        /// and 07/08 calibrate. ALS alone adds 01/02 for wait. So ALS raw is 0x1e05 and the
        /// proximity raw entry is 0x1f05.
        /// </summary>
        TS_SB_NTA_SENSOR_ALS_WAIT_REQ                   = 0x1e01,
        TS_SB_NTA_SENSOR_ALS_WAIT_RESP                  = 0x1e02,
        TS_SB_NTA_SENSOR_ALS_UNIT_MEASUREMENT_REQ       = 0x1e03,
        TS_SB_NTA_SENSOR_ALS_UNIT_MEASUREMENT_RESP      = 0x1e04,
        TS_SB_NTA_SENSOR_ALS_RAW_MEASUREMENT_REQ        = 0x1e05,
        TS_SB_NTA_SENSOR_ALS_RAW_MEASUREMENT_RESP       = 0x1e06,
        TS_SB_NTA_SENSOR_ALS_CALIBRATE_REQ              = 0x1e07,
        TS_SB_NTA_SENSOR_ALS_CALIBRATE_RESP             = 0x1e08,
        TS_SB_NTA_SENSOR_PROXIMITY_UNIT_MEASUREMENT_REQ = 0x1f03,
        TS_SB_NTA_SENSOR_PROXIMITY_UNIT_MEASUREMENT_RESP = 0x1f04,
        TS_SB_NTA_SENSOR_PROXIMITY_RAW_MEASUREMENT_REQ  = 0x1f05,
        TS_SB_NTA_SENSOR_PROXIMITY_RAW_MEASUREMENT_RESP = 0x1f06,
        TS_SB_NTA_SENSOR_PROXIMITY_CALIBRATE_REQ        = 0x1f07,
        TS_SB_NTA_SENSOR_PROXIMITY_CALIBRATE_RESP       = 0x1f08,
        TS_SB_NTA_SENSOR_ACCELEROMETER_UNIT_MEASUREMENT_REQ = 0x2003,
        TS_SB_NTA_SENSOR_ACCELEROMETER_UNIT_MEASUREMENT_RESP = 0x2004,
        TS_SB_NTA_SENSOR_ACCELEROMETER_RAW_MEASUREMENT_REQ = 0x2005,
        TS_SB_NTA_SENSOR_ACCELEROMETER_RAW_MEASUREMENT_RESP = 0x2006,
        TS_SB_NTA_SENSOR_ACCELEROMETER_CALIBRATE_REQ    = 0x2007,
        TS_SB_NTA_SENSOR_ACCELEROMETER_CALIBRATE_RESP   = 0x2008,
        /// <summary>
        /// Mobile TV follows the trigger-first layout also used by FM radio, WLAN and GPS: 01/02
        /// trigger, then 03/04 and 05/06 for the measurements.
        /// </summary>
        TS_SB_NTA_MOBILE_TV_RX_TRIGGER_REQ              = 0x2101,
        TS_SB_NTA_MOBILE_TV_RX_TRIGGER_RESP             = 0x2102,
        TS_SB_NTA_MOBILE_TV_RX_RSSI_REQ                 = 0x2103,
        TS_SB_NTA_MOBILE_TV_RX_RSSI_RESP                = 0x2104,
        TS_SB_NTA_MOBILE_TV_RX_BER_REQ                  = 0x2105,
        TS_SB_NTA_MOBILE_TV_RX_BER_RESP                 = 0x2106,
        TS_SB_NTA_SENSOR_BAROMETER_UNIT_MEASUREMENT_REQ = 0x2203,
        TS_SB_NTA_SENSOR_BAROMETER_UNIT_MEASUREMENT_RESP = 0x2204,
        TS_SB_NTA_SENSOR_BAROMETER_RAW_MEASUREMENT_REQ  = 0x2205,
        TS_SB_NTA_SENSOR_BAROMETER_RAW_MEASUREMENT_RESP = 0x2206,
        TS_SB_NTA_SENSOR_BAROMETER_CALIBRATE_REQ        = 0x2207,
        TS_SB_NTA_SENSOR_BAROMETER_CALIBRATE_RESP       = 0x2208,
        /// <summary>
        /// Decimal 644 continues the 640–643 event range. It has no REQ or RESP suffix and no
        /// partner entry.
        /// </summary>
        TS_SB_NTA_INFO                                  = 644
    }

}

namespace Nokia.RD.MessageAPI.SosTest.Tables
{
    /// <summary>
    /// Table: Constants
    /// </summary>
    [Serializable]
    public enum Constants : int
    {
        /// <summary>
        /// C# allows duplicate enum values, and both ANY_SIZE members equal 1. Parsing either name
        /// yields 1, but Enum.GetName or ToString on 1 returns one of the two names with no
        /// guaranteed choice. Limits here are enum members, so using one as a number needs a cast:
        /// (int)Constants.COMM_MAX_FTD_STRING_LENGTH is 124.
        /// </summary>
        TEST_SERVER_ANY_SIZE                                                             = 1,
        TEST_SERVER_NTA_ANY_SIZE                                                         = 1,
        /// <summary>
        /// Same value as MessageIds.COMMON_MESSAGE, but a separate type, so the two compare only
        /// after casting both to int.
        /// </summary>
        COMMON_MESSAGE                                                                   = 0xf0,
        COMM_MAX_FTD_STRING_LENGTH                                                       = 124,
        /// <summary>
        /// These are plain numbers and nothing in this file enforces them; a buffer sized with
        /// (int)COMM_MAX_FTD_DATA_LENGTH holds 248 elements, indexed 0–247.
        /// </summary>
        COMM_MAX_FTD_DATA_LENGTH                                                         = 248,
        /// <summary>
        /// 255 equals byte.MaxValue, so a counter running from 0 up to this limit fits a byte
        /// without overflow.
        /// </summary>
        COMM_MAX_FTD_DATA_ITEMS                                                          = 255,
        COMM_MAX_VERSION_COMMENTS_LENGTH                                                 = 127
    }
    /// <summary>
    /// Table: CommIsaEntityNotReachableStatus
    /// </summary>
    [Serializable]
    public enum CommIsaEntityNotReachableStatus : int
    {
        /// <summary>
        /// Zero is a member, so default(CommIsaEntityNotReachableStatus) reads as
        /// COMM_ISA_ENTITY_NOT_AVAILABLE; an unset field cannot be told apart from a real value of
        /// that member.
        /// </summary>
        COMM_ISA_ENTITY_NOT_AVAILABLE                                                    = 0x00,
        COMM_ISA_ENTITY_NOT_EXISTING                                                     = 0x01
    }
    

    /// <summary>
    /// Table: CommStringType
    /// </summary>
    [Serializable]
    public enum CommStringType : int
    {
        /// <summary>
        /// The two members take 0 and 1, so a default or zeroed field selects COMM_STRING_ASCII;
        /// any other number cast to this type is unnamed.
        /// </summary>
        COMM_STRING_ASCII                                                                = 0x00,
        COMM_STRING_UNICODE                                                              = 0x01
    }
    
    /// <summary>
    /// Table: KeyTableState
    /// </summary>
    [Serializable]
    public enum KeyTableState : int
    {
        /// <summary>
        /// No member is zero, so default(KeyTableState) is an unnamed value:
        /// Enum.IsDefined(typeof(KeyTableState), 0) is false and ToString gives "0". Checking a
        /// parsed value against the two members catches this.
        /// </summary>
        TEST_KEY_PRESSED                                                                 = 0x01,
        TEST_KEY_RELEASED                                                                = 0x02
    }
    
    /// <summary>
    /// Table: TestModemRfBandGsm
    /// </summary>
    [Serializable]
    public enum TestModemRfBandGsm : int
    {
        /// <summary>
        /// The named bands are contiguous from 0 to 3 plus 255, so a range check of 0–3 together
        /// with 255 accepts exactly the named values. default(TestModemRfBandGsm) is
        /// TEST_MODEM_RF_BAND_GSM850.
        /// </summary>
        TEST_MODEM_RF_BAND_GSM850                                                        = 0,
        TEST_MODEM_RF_BAND_GSM900                                                        = 1,
        TEST_MODEM_RF_BAND_GSM1800                                                       = 2,
        TEST_MODEM_RF_BAND_GSM1900                                                       = 3,
        /// <summary>
        /// Each of the three band tables uses 255, byte.MaxValue, for its UNDEFINED member. The
        /// tables are still distinct types, so values compare across them only after a cast.
        /// </summary>
        TEST_MODEM_RF_BAND_GSM_UNDEFINED                                                 = 255
    }
    
    /// <summary>
    /// Table: TestModemRfBandCdmA2K
    /// </summary>
    [Serializable]
    public enum TestModemRfBandCdmA2K : int
    {
        /// <summary>
        /// The suffix equals the value only for CDMA2K_0 through CDMA2K_10. From there the value
        /// jumps: CDMA2K_11 is 17, CDMA2K_19 is 25, CDMA2K_20 is 32 and CDMA2K_21 is 33.
        /// </summary>
        TEST_MODEM_RF_BAND_CDMA2K_0                                                      = 0,
        TEST_MODEM_RF_BAND_CDMA2K_1                                                      = 1,
        TEST_MODEM_RF_BAND_CDMA2K_2                                                      = 2,
        TEST_MODEM_RF_BAND_CDMA2K_3                                                      = 3,
        TEST_MODEM_RF_BAND_CDMA2K_4                                                      = 4,
        TEST_MODEM_RF_BAND_CDMA2K_5                                                      = 5,
        TEST_MODEM_RF_BAND_CDMA2K_6                                                      = 6,
        TEST_MODEM_RF_BAND_CDMA2K_7                                                      = 7,
        TEST_MODEM_RF_BAND_CDMA2K_8                                                      = 8,
        TEST_MODEM_RF_BAND_CDMA2K_9                                                      = 9,
        TEST_MODEM_RF_BAND_CDMA2K_10                                                     = 10,
        /// <summary>
        /// Values 11–16 and 26–31 have no member here, so (TestModemRfBandCdmA2K)11 is unnamed even
        /// though a CDMA2K_11 name exists. Deriving a value from the suffix by arithmetic gives the
        /// wrong member.
        /// </summary>
        TEST_MODEM_RF_BAND_CDMA2K_11                                                     = 17,
        TEST_MODEM_RF_BAND_CDMA2K_12                                                     = 18,
        TEST_MODEM_RF_BAND_CDMA2K_13                                                     = 19,
        TEST_MODEM_RF_BAND_CDMA2K_14                                                     = 20,
        TEST_MODEM_RF_BAND_CDMA2K_15                                                     = 21,
        TEST_MODEM_RF_BAND_CDMA2K_16                                                     = 22,
        TEST_MODEM_RF_BAND_CDMA2K_17                                                     = 23,
        TEST_MODEM_RF_BAND_CDMA2K_18                                                     = 24,
        TEST_MODEM_RF_BAND_CDMA2K_19                                                     = 25,
        TEST_MODEM_RF_BAND_CDMA2K_20                                                     = 32,
        TEST_MODEM_RF_BAND_CDMA2K_21                                                     = 33,
        TEST_MODEM_RF_BAND_CDMA2K_UNDEFINED                                              = 255
    }
    
    /// <summary>
    /// Table: TestModemRfBandLte
    /// </summary>
    [Serializable]
    public enum TestModemRfBandLte : int
    {
        /// <summary>
        /// Each value is the band number in the name minus one: LTE_1 is 0, LTE_14 is 13, LTE_17 is
        /// 16, LTE_33 is 32 and LTE_40 is 39. default(TestModemRfBandLte) is therefore
        /// TEST_MODEM_RF_BAND_LTE_1.
        /// </summary>
        TEST_MODEM_RF_BAND_LTE_1                                                         = 0,
        TEST_MODEM_RF_BAND_LTE_2                                                         = 1,
        TEST_MODEM_RF_BAND_LTE_3                                                         = 2,
        TEST_MODEM_RF_BAND_LTE_4                                                         = 3,
        TEST_MODEM_RF_BAND_LTE_5                                                         = 4,
        TEST_MODEM_RF_BAND_LTE_6                                                         = 5,
        TEST_MODEM_RF_BAND_LTE_7                                                         = 6,
        TEST_MODEM_RF_BAND_LTE_8                                                         = 7,
        TEST_MODEM_RF_BAND_LTE_9                                                         = 8,
        TEST_MODEM_RF_BAND_LTE_10                                                        = 9,
        TEST_MODEM_RF_BAND_LTE_11                                                        = 10,
        TEST_MODEM_RF_BAND_LTE_12                                                        = 11,
        TEST_MODEM_RF_BAND_LTE_13                                                        = 12,
        TEST_MODEM_RF_BAND_LTE_14                                                        = 13,
        /// <summary>
        /// Bands 15, 16 and 22–32 have no member, so values 14, 15 and 21–31 cast to this type are
        /// unnamed; only the UNDEFINED member lies above 39.
        /// </summary>
        TEST_MODEM_RF_BAND_LTE_17                                                        = 16,
        TEST_MODEM_RF_BAND_LTE_18                                                        = 17,
        TEST_MODEM_RF_BAND_LTE_19                                                        = 18,
        TEST_MODEM_RF_BAND_LTE_20                                                        = 19,
        TEST_MODEM_RF_BAND_LTE_21                                                        = 20,
        TEST_MODEM_RF_BAND_LTE_33                                                        = 32,
        TEST_MODEM_RF_BAND_LTE_34                                                        = 33,
        TEST_MODEM_RF_BAND_LTE_35                                                        = 34,
        TEST_MODEM_RF_BAND_LTE_36                                                        = 35,
        TEST_MODEM_RF_BAND_LTE_37                                                        = 36,
        TEST_MODEM_RF_BAND_LTE_38                                                        = 37,
        TEST_MODEM_RF_BAND_LTE_39                                                        = 38,
        TEST_MODEM_RF_BAND_LTE_40                                                        = 39,
        TEST_MODEM_RF_BAND_LTE_UNDEFINED                                                 = 255
    }
    
    /// <summary>
    /// Table: CameraTestIds
    /// </summary>
    [Serializable]
    public enum CameraTestIds : int
    {
        /// <summary>
        /// Only the value 1 is named; zero and every other value cast to this type are unnamed.
        /// </summary>
        TEST_CAMERA_SENSOR                                                               = 1
    }

    /// <summary>
    /// Table: TestCameraSensorConf
    /// </summary>
    [Serializable]
    public enum TestCameraSensorConf : int
    {
        /// <summary>
        /// Each member is a single bit from 0x0001 up to 0x8000, so several tests combine into one
        /// 16-bit mask with |: DEFECTIVE_PIX_TEST | BRIGHTNESS_TEST is 0x0005. Test a bit with
        /// (mask &amp; VIGNETTING_TEST) != 0. Without a [Flags] attribute, ToString on 0x0005
        /// prints "5", not member names.
        /// </summary>
        DEFECTIVE_PIX_TEST                                                               = 0x0001,
        COUPLET_TEST                                                                     = 0x0002,
        BRIGHTNESS_TEST                                                                  = 0x0004,
        VIGNETTING_TEST                                                                  = 0x0008,
        SHUTTER_TEST                                                                     = 0x0010,
        ND_FILTER_TEST                                                                   = 0x0020,
        AF_BRIGHTNESS_TEST                                                               = 0x0040,
        IRIS_TEST                                                                        = 0x0080,
        /// <summary>
        /// The nine named tests take bits 0–8, so all of them together form the mask 0x01FF.
        /// </summary>
        BLEMISH_TEST                                                                     = 0x0100,
        /// <summary>
        /// The reserved members take bits 9–15, and the suffix is the bit index: RESERVED_9 is 1
        /// &lt;&lt; 9, i.e. 0x0200, and RESERVED_15 is 1 &lt;&lt; 15, i.e. 0x8000.
        /// </summary>
        RESERVED_9                                                                       = 0x0200,
        RESERVED_10                                                                      = 0x0400,
        RESERVED_11                                                                      = 0x0800,
        RESERVED_12                                                                      = 0x1000,
        RESERVED_13                                                                      = 0x2000,
        RESERVED_14                                                                      = 0x4000,
        RESERVED_15                                                                      = 0x8000
    }

    /// <summary>
    /// Table: CameraFlashLightTypes
    /// </summary>
    [Serializable]
    public enum CameraFlashLightTypes : int
    {
        /// <summary>
        /// Only 1 is named; a zero or any other value cast to this type is unnamed.
        /// </summary>
        TEST_FLASH                                                                       = 0x1
    }

    /// <summary>
    /// Table: EmControlTarget
    /// </summary>
    [Serializable]
    public enum EmControlTarget : int
    {
        /// <summary>
        /// The only member is 3, so 0, 1 and 2 are unnamed, and default(EmControlTarget) is not a
        /// defined member.
        /// </summary>
        EM_CONTROL_BATTERY                                                               = 3
    }

    /// <summary>
    /// Table: EmControlAction
    /// </summary>
    [Serializable]
    public enum EmControlAction : int
    {
        /// <summary>
        /// Values 0, 2, 3 and 4 are named but 1 is not, so (EmControlAction)1 is unnamed and
        /// Enum.IsDefined returns false for it. default(EmControlAction) reads as
        /// EM_CONTROL_INPUT_CURRENT.
        /// </summary>
        EM_CONTROL_INPUT_CURRENT                                                         = 0,
        EM_CONTROL_CHARGING                                                              = 2,
        EM_CONTROL_CHARGING_VOLTAGE                                                      = 3,
        EM_BATTERY_CONDITION_RESET                                                       = 4
    }
}

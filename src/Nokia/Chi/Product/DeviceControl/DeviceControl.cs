/*
 * Declares the value types and the contract for controlling a device: its modes and state, status
 * data, network band codes, network info, RF mode and operator choices, test-call status, and the
 * IChiDeviceControl interface that uses them. There is no logic here. IChiDeviceControl members
 * return DeviceState, DeviceMode, NetworkInfo and CallStatus values built from these types. Band
 * codes and RF mode numbers share one numbering, so a band's technology can be read from its high
 * byte.
 */
using System;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;

namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// Device mode. DeviceMode and MCU_OpModeStatus are not same. If change is made that affects MCU
    /// operation mode where MCU_OpModeStatus defines MCU operation modes, also DeviceMode machine states should reflect this change.
    /// </summary>
    public enum DeviceMode
    {
        /// <summary>
        /// The explicit values leave a gap: PowerOff is 0, Normal 1, Test 4, Local 5,
        /// TestServerShutDown 6, FinuiReadiness 7 and RfInactive 8, so no member has 2 or 3.
        /// </summary>
        PowerOff,
        Normal,
        Test = 4,
        Local,
        TestServerShutDown,
        FinuiReadiness,
        RfInactive,
        /// <summary>
        /// Set to 0xFF (255), well apart from the other modes.
        /// </summary>
        ModeTransitionOngoing = 0xFF,
    }

    /// <summary>
    /// Pairs the mode the device is in with the mode it is moving to, as ReadDeviceState returns
    /// it.
    /// </summary>
    public struct DeviceState
    {
        public DeviceMode CurrentState;
        public DeviceMode TargetState;
    }

    public struct DeviceStatus
    {
        public DeviceMode DeviceMode;
        public int ConnectionStatus;
        public string Psn;
        public string TestServerVersion;
        public DateTime ReleaseDate;
        public string TestServerVersionComment;
    }

    #region CSCL networkinfo command definitions
    ///<summary>
    /// Bands 
    /// </summary>
    public enum NetworkBandInfo
    {
        //GSM Enumerations
        Gsm850 = 0x100,
        /// <summary>
        /// The high byte names the technology and matches NetworkRfMode: 0x1xx is GSM, 0x2xx WCDMA,
        /// 0x3xx TD-SCDMA, 0x4xx LTE and 0x5xx CDMA2K. A low byte of 0xFF marks an undefined band.
        /// </summary>
        Gsm900 = 0x101,
        Gsm1800 = 0x102,
        Gsm1900 = 0x103,
        GsmUndefined = 0x1FF,

        //TD_SCDMA
        Tdscdma1 = 0x300,
        Tdscdma2 = 0x301,
        Tdscdma3 = 0x302,
        Tdscdma4 = 0x303,
        Tdscdma5 = 0x304,
        Tdscdma6 = 0x305,
        TdscdmaUndefined = 0x3FF,

        //WCDMA
        Wcdma1 = 0x200,
        Wcdma2 = 0x201,
        Wcdma3 = 0x202,
        Wcdma4 = 0x203,
        Wcdma5 = 0x204,
        Wcdma6 = 0x205,
        Wcdma7 = 0x206,
        Wcdma8 = 0x207,
        Wcdma9 = 0x208,
        Wcdma10 = 0x209,
        Wcdma11 = 0x20A,
        Wcdma12 = 0x20B,
        Wcdma13 = 0x20C,
        Wcdma14 = 0x20D,
        Wcdma15 = 0x20E,
        Wcdma16 = 0x20F,
        Wcdma17 = 0x210,
        Wcdma18 = 0x211,
        Wcdma19 = 0x212,
        Wcdma20 = 0x213,
        Wcdma21 = 0x214,
        Wcdma22 = 0x215,
        /// <summary>
        /// For WCDMA the low byte is the band number minus one, so Wcdma25 is 0x218, which is 24.
        /// </summary>
        Wcdma25 = 0x218,
        WcdmaUndefined = 0x2FF,

        //2K0
        Cdma2K0 = 0x500,
        Cdma2K1 = 0x501,
        Cdma2K2 = 0x502,
        Cdma2K3 = 0x503,
        Cdma2K4 = 0x504,
        Cdma2K5 = 0x505,
        Cdma2K6 = 0x506,
        Cdma2K7 = 0x507,
        Cdma2K8 = 0x508,
        Cdma2K9 = 0x509,
        Cdma2K10 = 0x50A,
        Cdma2K11 = 0x511,
        Cdma2K12 = 0x512,
        Cdma2K13 = 0x513,
        Cdma2K14 = 0x514,
        Cdma2K15 = 0x515,
        Cdma2K16 = 0x516,
        Cdma2K17 = 0x517,
        Cdma2K18 = 0x518,
        Cdma2K19 = 0x519,
        Cdma2K20 = 0x520,
        Cdma2K21 = 0x521,
        Cdma2KUndefined = 0x5FF,

        // Long Term Evolution (LTE)
        Lte1 = 0x400,
        Lte2 = 0x401,
        Lte3 = 0x402,
        Lte4 = 0x403,
        Lte5 = 0x404,
        Lte6 = 0x405,
        Lte7 = 0x406,
        Lte8 = 0x407,
        Lte9 = 0x408,
        Lte10 = 0x409,
        Lte11 = 0x40A,
        Lte12 = 0x40B,
        Lte13 = 0x40C,
        Lte14 = 0x40D,
        /// <summary>
        /// LTE follows the same rule: Lte17 is 0x410 (16) and Lte33 is 0x420 (32). Also 0x410
        /// &gt;&gt; 8 gives 4, which is NetworkRfMode.Lte.
        /// </summary>
        Lte17 = 0x410,
        Lte18 = 0x411,
        Lte19 = 0x412,
        Lte20 = 0x413,
        Lte21 = 0x414,
        Lte33 = 0x420,
        Lte34 = 0x421,
        Lte35 = 0x422,
        Lte36 = 0x423,
        Lte37 = 0x424,
        Lte38 = 0x425,
        Lte39 = 0x426,
        Lte40 = 0x427,
        LteUndefined = 0x4FF
    }
    #endregion

    #region CSCL networkinfo command structure definition
    /// <summary>
    /// Holds one network info reply for a modem, as CallGetNetworkState returns it. NetBandInfo
    /// carries a NetworkBandInfo code, and the other fields are plain integers.
    /// </summary>
    public struct NetworkInfo
    {
        public int ResponseStatus;
        public int ModemId;
        public int InfoMnc;
        public int InfoMcc;
        public NetworkBandInfo NetBandInfo;
        public int SignalStrenght;
        public int SnrsStrenght;
    }
    #endregion

    #region CSCL networkinfo command enumerations
    /// <summary>
    /// The values 1 to 5 equal the high byte of the matching NetworkBandInfo codes; for example,
    /// Cdma2K is 5 and its bands run from 0x500 to 0x5FF.
    /// </summary>
    public enum NetworkRfMode
    {
        Gsm = 1,
        Wcdman = 2,
        Tdscdma = 3,
        Lte = 4,
        Cdma2K = 5
    }

    public enum Operator
    {
        ProductionTester = 1,
        NokiaTestNetwork = 2, 
        SimCardSelection = 15
    }

    #endregion

    #region CSCL test call command enumerations
    /// <summary>
    /// TestCallUnknown is 0, so a default CallStatus reads as unknown.
    /// </summary>
    public enum CallStatus
    {
        TestCallUnknown,
        TestCallInactive,
        TestCallIncoming,
        TestCallConnecting,
        TestCallActive
    }
    #endregion

    /// <summary>
    /// The Interface to device control functionality and its states.
    /// </summary>
    public interface IChiDeviceControl : IInitializable, IReleasable
    {
        #region Methods

        TimeSpan ConfigureTimeout { get; set; }
        bool PowerOff();
        int SleepTest(int sleeptime, bool reset);

        /// <summary>
        /// Gets crent device mode and taget device mode (if action is ongoing).
        /// </summary>
        /// <returns> Device state object. </returns>
        DeviceState ReadDeviceState();

        /// <summary>
        /// Changes device mode via Eno/Sw MCU API.
        /// </summary>
        /// <param name="state"> one of the device modes </param>
        int ChangeDeviceEnoswState(int state);
        /// <summary>
        /// DeviceMode is int-backed, so a mode can also go to the int overload by cast; for
        /// example, (int)DeviceMode.Test is 4.
        /// </summary>
        int ChangeDeviceEnoswState(DeviceMode state);
        DeviceMode GetDeviceEnoswState();
        int CallSetAutoanswerModeOff(int modem);
        /// <summary>
        /// Takes the RF technology and an Operator choice, whose values are 1, 2 and 15.
        /// </summary>
        int CallSetAutoanswerModeOn(int modem, NetworkRfMode rfMode, Operator oper);
        NetworkInfo CallGetNetworkState(int modem);
        CallStatus CallGetCallState(int modem);
        #endregion

    }
}

/*
 * Defines shared enums for messages: four two-valued flag types and three Phonet lists naming
 * media, devices and resources. None of them sets explicit values, so each member's number is its
 * zero-based position in declaration order, and Enum.ToString returns the member's name, such as
 * "PN_MEDIA_USB". Reordering, inserting or removing a member therefore changes the number of every
 * member after it.
 */
namespace Nokia.RD.MessageAPI
{
    #region Enums

    /// <summary>
    /// YES is 0 and NO is 1, so default(YesNo), the value of an unset field of this type, is YES.
    /// </summary>
    public enum YesNo
    {
        YES,
        NO
    }

    /// <summary>
    /// TRUE is 0 and FALSE is 1, so (TrueFalse)1 is FALSE; converting a bool through its usual 1/0
    /// number lands on the opposite member.
    /// </summary>
    public enum TrueFalse
    {
        TRUE,
        FALSE
    }

    /// <summary>
    /// OK is 0 and FAIL is 1, so an unset field of this type reads as OK.
    /// </summary>
    public enum OkFail
    {
        OK,
        FAIL
    }

    /// <summary>
    /// ON is 0 and OFF is 1, so default(OnOff) is ON.
    /// </summary>
    public enum OnOff
    {
        ON,
        OFF
    }
  
    /// <summary>
    /// Holds 26 members numbered 0 to 25: PN_MEDIA_ROUTING_REQ is 0 and the default value,
    /// PN_MEDIA_DEFAULT is 25. The comma after the last member is legal and adds no member.
    /// </summary>
    public enum PhonetMedia
    {
        PN_MEDIA_ROUTING_REQ,
        PN_MEDIA_RESERVED,
        PN_MEDIA_OS,
        PN_MEDIA_TRUST,
        PN_MEDIA_RS232,
        PN_MEDIA_JBUS,
        PN_MEDIA_STI,
        PN_MEDIA_MDI,
        PN_MEDIA_UDP,
        PN_MEDIA_IRDA,
        PN_MEDIA_ENOS,
        PN_MEDIA_INDUCTIVE,
        PN_MEDIA_RF,
        PN_MEDIA_BT,
        PN_MEDIA_IR,
        PN_MEDIA_USB,
        PN_MEDIA_FBUSIR,
        PN_MEDIA_TCPIP,
        PN_MEDIA_FBUS,
        PN_MEDIA_MBUS,
        PN_MEDIA_MADI,
        PN_MEDIA_DADI,
        PN_MEDIA_SM,
        PN_MEDIA_RTDX,
        PN_MEDIA_I2C,
        PN_MEDIA_DEFAULT,
    }

    /// <summary>
    /// Holds 25 members numbered 0 to 24, from PN_DEV_TRACE at 0 to PN_DEV_DYNAMIC_5 at 24. The
    /// five dynamic entries take 20 through 24.
    /// </summary>
    public enum PhonetDevice
    {
      PN_DEV_TRACE,
      PN_DEV_HOST,
      PN_DEV_TRACEBOX,
      PN_DEV_PC,
      PN_DEV_DSP_TESTER,
      PN_DEV_COMBOX,
      PN_DEV_SECBOX,
      PN_DEV_SIM_READER,
      PN_DEV_BTHF,
      PN_DEV_SERVICE_TOOL,
      PN_DEV_TA,
      PN_DEV_FASTTRACE,
      PN_DEV_MODEM_HOST_1,
      PN_DEV_MODEM_HOST_2,
      PN_DEV_MODEM_HOST_3,
      PN_DEV_MODEM_HOST_4,
      PN_DEV_SOS,
      PN_DEV_REMOTE_HOST,
      PN_DEV_DSP_AUX,
      PN_DEV_DSP_MAIN,
      PN_DEV_DYNAMIC_1,
      PN_DEV_DYNAMIC_2,
      PN_DEV_DYNAMIC_3,
      PN_DEV_DYNAMIC_4,
      PN_DEV_DYNAMIC_5,
    }

    /// <summary>
    /// Holds 205 members numbered 0 to 204, with PN_TRACE as 0 and the default value. For example,
    /// PN_MESSAGE_API_TEST is the 55th member, so its value is 54.
    /// </summary>
    public enum PhonetResource
    {
        PN_TRACE,
        PN_CALL,
        PN_SMS,
        PN_PHONEBOOK,
        PN_SETTINGS,
        PN_SS,
        PN_CUSTOM_IDLE,
        PN_SECURITY,
        PN_SIM,
        PN_NETWORK,
        PN_AUDIO,
        PN_KEY,
        PN_BLACKBERRY_EMAIL,
        PN_PANEL,
        PN_COMMGR,
        PN_JAVA,
        PN_LOCAL_CONNECTIVITY,
        PN_CLDR,
        PN_SMS_MEMORY,
        PN_MTC,
        PN_CSD,
        PN_ENERGY,
        PN_MENU,
        PN_TIME,
        PN_DATA_TEST,
        PN_PHONE_INFO,
        PN_ACCESSORY,
        PN_UTS,
        PN_THEME,
        PN_TONE,
        PN_SOS_ADL,
        PN_PROVISIONING,
        PN_PERMANENT_DATA,
        PN_NAM,
        PN_FUNC_COVER,
        PN_WDP,
        PN_DAMPS_CS_L1,
        PN_SOCKET,
        PN_HELP,
        PN_CALLING_CARD,
        PN_GPDS,
        PN_GSS,
        PN_MSTI,
        PN_SELFTEST,
        PN_OBEX,
        PN_MEDIA_TRANSFER,
        PN_MON,
        PN_UPF,
        PN_LIGHT,
        PN_GSM_CS_PH,
        PN_DSS,
        PN_FM_RADIO,
        PN_WAP_CONN,
        PN_TEST,
        PN_MESSAGE_API_TEST,
        PN_WALLET_SECURITY,
        PN_WARRANTY,
        PN_NVD,
        PN_RTSP,
        PN_SENSOR,
        PN_APDU,
        PN_CONTENT_DISPATCH,
        PN_VOICE,
        PN_SIMLOCK,
        PN_LOCATION,
        PN_TODO,
        PN_SMC,
        PN_VRR,
        PN_SOS_TEST,
        PN_SOS_SELFTEST,
        PN_ATK,
        PN_WCDMA_CS_PH,
        PN_SYNCML,
        PN_VERSIT,
        PN_SOS_MON,
        PN_BEARERCTRL,
        PN_CAMERA,
        PN_EPOC_INFO,
        PN_WALLET,
        PN_LCIF,
        PN_IMPS_CONTACTS,
        PN_MESSAGING,
        PN_POC,
        PN_HTTPSRV,
        PN_IMODE_MAIL,
        PN_IMODE_PAGE_LOADER,
        PN_HTTP,
        PN_SSL,
        PN_FILE,
        PN_BLUETOOTH,
        PN_ADL,
        PN_TOUCHPAD,
        PN_WIM,
        PN_CONCIERGE,
        PN_SIP,
        PN_RTP,
        PN_MUSIC,
        PN_TUNEPLAYER,
        PN_ACC,
        PN_GARBAGE,
        PN_TRACEBOX,
        PN_LOCATION_STORAGE,
        PN_CORESW_DSP,
        PN_BLUETOOTH_CORE,
        PN_I2C,
        PN_PRJ_RESOURCE_A,
        PN_PRJ_RESOURCE_B,
        PN_PRJ_RESOURCE_C,
        PN_PRJ_RESOURCE_D,
        PN_PRJ_RESOURCE_E,
        PN_PRJ_RESOURCE_F,
        PN_PRJ_RESOURCE_G,
        PN_PRJ_RESOURCE_H,
        PN_PRJ_RESOURCE_I,
        PN_PRJ_RESOURCE_J,
        PN_UICC,
        PN_AT_MODEM,
        PN_ODIN,
        PN_WTA,
        PN_PRI,
        PN_VAM,
        PN_WWAN,
        PN_INTELLIGENT_ACC,
        PN_IMS,
        PN_SOS_PERM,
        PN_POC_UI,
        PN_PRESENCE,
        PN_XCAP,
        PN_POC_GROUP,
        PN_ISA_SETTINGS,
        PN_MCL_ENGINE,
        PN_TRACFONE,
        PN_MESSAGE_STORAGE,
        PN_MESSAGE_PROTOCOL,
        PN_VTBTEST,
        PN_DP2DL,
        PN_HARDCORE,
        PN_SOS_UMA,
        PN_VIDEO_PROTOCOL,
        PN_WLAN,
        PN_NEWS_DELIVERY,
        PN_WRAN,
        PN_EUTRAN_L2,
        PN_EUTRAN_L1,
        PN_RF_HAL,
        PN_IM,
        PN_NATT,
        PN_BACKUP,
        PN_FIM,
        PN_MODEM_CALL,
        PN_EAP_AUTH,
        PN_MY5,
        PN_REGISTRATION,
        PN_RPC_REQ,
        PN_RPC_RESP,
        PN_MEDIA_CONTROL,
        PN_PIPE,
        PN_ALIVE,
        PN_ERROR_INFO,
        PN_NAMESERVICE,
        PN_MEDIA_REQUEST,
        PN_ROUTER,
        PN_PREFIX,
        PN_PRIVATE,
        PN_SOS_AUDIO,

        /// <summary>
        /// The gap in the list does not restart or skip numbering: PN_SOS_AUDIO above is 164, so
        /// this member is 165.
        /// </summary>
        PN_UI_STARTUP_CTRL,
        PN_KODIAK,
        PN_DSP_CORE,
        PN_DSP_VIDEO,
        PN_DSP_VOICE,
        PN_DSP_MIDI,
        PN_ADSP_CORE,
        PN_DSP_SELF_TEST,
        PN_DSP_COMMON_TEST,
        PN_WCDMA_DSP_CS,
        PN_WCDMA_DSP_TEST,
        PN_GSM_DSP_CS,
        PN_GSM_DSP_TEST,
        PN_GSM_DSP,
        PN_DSP_AUDIO,
        PN_DAMPS_DSP_CS,
        PN_DAMPS_DSP_TEST,
        PN_DAMPS_DSP,
        PN_TETRA_DSP,
        PN_TETRA_DSP_TEST,
        PN_TETRA_DSP_CS,
        PN_AMPS_DSP_L1,
        PN_DSP_GPRS,
        PN_DSP_MUSIC,
        PN_NO_ROUTING,
        PN_DYNAMIC_LOADER,
        PN_LANDMARK,
        PN_PRINT,
        PN_SIM_ATK,
        PN_FEATURE_CONTROL,
        PN_MODEM_NETWORK,
        PN_IMPS,
        PN_MOB_POLICY,
        PN_MODEM_LCS,
        PN_MULTI_SIM,
        PN_MAPS_EXTENDED,
        PN_SM_ROUTER_EXTENDED,
        PN_PRIVATE_GOBLIN,
        PN_PRIVATE_ART,
        /// <summary>
        /// PN_KEYGUARD is 204, the highest value; a member added after it leaves every existing
        /// number unchanged, while one added earlier shifts all later members by one.
        /// </summary>
        PN_KEYGUARD,
    }
    #endregion
}

#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum Constants
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_ANY_SIZE = 1,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_HW_VERSION_STR_LEN = 5,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_PRODUCTION_SN_STR_LEN = 10,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_LONG_PRODUCTION_SN_STR_LEN = 16,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_PRODUCT_CODE_STR_LEN = 8,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_BASIC_PRODUCT_CODE_STR_LEN = 8,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_MODULE_CODE_STR_LEN = 8,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		COMMON_MESSAGE = 240,
		
		/// <summary>
		///<para>
		/// Maximum length of FTD strings used in FTD messages (must be even because of the
		/// use of UTF16).
		/// </para>
		/// </summary>
		COMM_MAX_FTD_STRING_LENGTH = 124,
		
		/// <summary>
		///<para>
		/// Maximum length of FTD data.
		/// Used in constructing Modem AT request and response.
		/// </para>
		/// </summary>
		COMM_MAX_FTD_DATA_LENGTH = 248,
		
		/// <summary>
		///<para>
		/// Maximum length of FTD data items and AT commands.
		/// Used in constructing Modem AT request and response.
		/// </para>
		/// </summary>
		COMM_MAX_FTD_DATA_ITEMS = 255,
		
		/// <summary>
		///<para>
		/// Maximum length of version comments.
		/// Used in constructing get controller supplementary version request and
		/// response.
		/// </para>
		/// </summary>
		COMM_MAX_VERSION_COMMENTS_LENGTH = 127,
	}
}

#pragma warning restore 1591

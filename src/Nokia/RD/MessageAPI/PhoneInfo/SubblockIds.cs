#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo
{
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum SubblockIds
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_MCUSW_VERSION = 72,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_HW_VERSION = 73,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_MODEM_VERSION = 85,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_PRODUCTION_SN = 77,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_LONG_PRODUCTION_SN = 89,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_PRODUCT_CODE = 78,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_BASIC_PRODUCT_CODE = 79,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_MODULE_CODE = 80,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_PRODUCT_INFO_DEV_NAME = 4,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_ENOSW_VER = 107,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_DETAILS = 6,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_SB_COMPONENT_INFO = 5,
	}
}

#pragma warning restore 1591

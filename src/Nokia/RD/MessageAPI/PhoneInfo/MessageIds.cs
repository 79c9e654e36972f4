#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo {
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum MessageIds
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_VERSION_READ_REQ = 7,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_VERSION_READ_RESP = 8,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_VERSION_WRITE_REQ = 9,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_VERSION_WRITE_RESP = 10,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PROD_INFO_READ_REQ = 11,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PROD_INFO_READ_RESP = 12,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PROD_INFO_WRITE_REQ = 13,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PROD_INFO_WRITE_RESP = 14,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PRODUCT_INFO_READ_REQ = 21,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PRODUCT_INFO_READ_RESP = 22,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_INFO_READ_REQ = 23,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_COMPONENT_INFO_READ_RESP = 24,
		
		/// <summary>
		///<para>Common message for version communication.</para>
		/// </summary>
		COMMON_MESSAGE = 240,
	}
}

#pragma warning restore 1591

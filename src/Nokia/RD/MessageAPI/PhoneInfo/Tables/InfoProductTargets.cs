#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum InfoProductTargets
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PRODUCTION_SN = 1,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_PRODUCT_CODE = 2,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_MODULE_CODE = 4,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_BASIC_PRODUCT_CODE = 8,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_LONG_PRODUCTION_SN = 128,
	}
}

#pragma warning restore 1591

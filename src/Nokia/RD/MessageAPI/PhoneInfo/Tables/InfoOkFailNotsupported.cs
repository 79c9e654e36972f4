#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>This is auto-generated.</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum InfoOkFailNotsupported
	{
		
    	/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_OK = 0,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_FAIL = 1,
		
		/// <summary>
		///<para>This is auto-generated.</para>
		/// </summary>
		INFO_NOT_SUPPORTED = 3,
	}
}

#pragma warning restore 1591

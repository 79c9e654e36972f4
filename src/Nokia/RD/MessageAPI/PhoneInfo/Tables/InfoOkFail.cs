#pragma warning disable 1591

namespace Nokia.RD.MessageAPI.PhoneInfo.Tables
{
	
	
	/// <summary>
	/// <para>Response status</para>
	/// </summary>
	[System.SerializableAttribute()]
	public enum InfoOkFail
	{
		
    	/// <summary>
		///<para>Operation successful.</para>
		/// </summary>
		INFO_OK = 0,
		
		/// <summary>
		///<para>Operation unsuccessful.</para>
		/// </summary>
		INFO_FAIL = 1,
	}
}

#pragma warning restore 1591
